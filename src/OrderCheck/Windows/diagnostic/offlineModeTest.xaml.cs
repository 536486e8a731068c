using System;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;

namespace OrderCheck.Windows.diagnostic
{
    /// <summary>
    /// The marking local module: its address, port, login and password, the tokens to choose from,
    /// and a diagnostics box that messageUI writes the module's answers into.
    /// </summary>
    public partial class offlineModeTest : Page
    {
        public class dataLM
        {
            public string url { get; set; }
            public string port { get; set; }
            public string login { get; set; }
            public string password { get; set; }
        }

        public offlineModeTest()
        {
            InitializeComponent();
        }

        public static string Base64Encode(string plainText)
        {
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(plainText));
        }

        /// <summary>type 0 initialises the module, type 1 checks a mark; with no tokens listed the token is entered by hand.</summary>
        private void open(int type)
        {
            var tokens = tokensBox.Text.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(t => t.Trim()).Where(t => t.Length > 0).Distinct().ToDictionary(t => t);
            var data = new dataLM { url = urlBox.Text, port = portBox.Text, login = loginBox.Text, password = passwordBox.Text };
            new messageUI(type, diagBox, tokens, data, tokens.Count == 0) { Owner = Window.GetWindow(this) }.ShowDialog();
        }

        private void init_Click(object sender, RoutedEventArgs e)
        {
            open(0);
        }

        private void markCheck_Click(object sender, RoutedEventArgs e)
        {
            open(1);
        }
    }
}
