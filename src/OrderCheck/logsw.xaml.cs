/*
 * Code-behind for a log page: it shows the shared VM._dataContext, empties its uLogs text on a
 * button click, and keeps the log scrolled to the end.
 */
using System.Windows;
using System.Windows.Controls;

namespace OrderCheck {
    /// <summary>
    /// Interaction logic for LogsW.xaml
    /// </summary>
    public partial class LogsW : Page {
        public LogsW() {
            InitializeComponent();
            this.DataContext = VM._dataContext;
        }
        private void Button_Click(object sender, RoutedEventArgs e) {
            VM._dataContext.uLogs = "";
        }

        private void TextBox_TextChanged(object sender, TextChangedEventArgs e) {
            // Both controls are scrolled, so the newest text stays visible whichever one holds the
            // scrollbar.
            logsBox.ScrollToEnd();
            scroll.ScrollToEnd();
        }
    }
}
