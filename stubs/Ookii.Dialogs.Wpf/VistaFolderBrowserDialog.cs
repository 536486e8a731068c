// Stand-in for Ookii.Dialogs.Wpf's folder picker, which no registry serves here. It hands on to
// Windows Forms' FolderBrowserDialog. Only the members that OrderCheck calls are here.
using System.Windows.Forms;

namespace Ookii.Dialogs.Wpf
{
    public class VistaFolderBrowserDialog
    {
        public string Description { get; set; }
        /// <summary>Windows Forms' dialog has no title of its own; its description line carries the text either way.</summary>
        public bool UseDescriptionForTitle { get; set; }
        public string SelectedPath { get; set; }

        public bool? ShowDialog()
        {
            using (var dialog = new FolderBrowserDialog { Description = Description, SelectedPath = SelectedPath ?? "" })
            {
                if (dialog.ShowDialog() != DialogResult.OK) return false;
                SelectedPath = dialog.SelectedPath;
                return true;
            }
        }
    }
}
