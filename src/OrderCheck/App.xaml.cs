using System.Windows;
using OrderCheck.Methods;
using OrderCheck.Res;

namespace OrderCheck
{
    /// <summary>
    /// Starts the program: the view model, then the settings and language, then the resource names,
    /// then MainWindow.
    /// </summary>
    public partial class App : Application
    {
        protected override void OnStartup(StartupEventArgs e)
        {
            VM._dataContext = new MainWindowVM();
            config.readConfig();
            braratroNames.getName();
            base.OnStartup(e);
        }
    }
}
