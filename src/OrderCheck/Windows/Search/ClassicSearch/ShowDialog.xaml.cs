/*
 * Modal dialog that exposes its text box as ResponseText and reports OK or cancel through
 * DialogResult.
 */
using System.Windows;

namespace OrderCheck.Windows.Search.ClassicSearch
{
    /// <summary>
    /// Interaction logic for ShowDialog.xaml
    /// </summary>
    public partial class ShowDialogWindow : Window
    {
        public ShowDialogWindow()
        {
            InitializeComponent();
            DataContext = VM._dataContext;
        }

        public string ResponseText
        {
            get { return ResponseTextBox.Text; }
            set { ResponseTextBox.Text = value; }
        }

        private void OKButton_Click(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult closes a window opened with ShowDialog, which then returns this
            // value.
            this.DialogResult = true;
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
        }
    }
}
