using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Navigation;
using OrderCheck.Methods;
using OrderCheck.Windows.Search.ClassicSearch;

namespace OrderCheck
{
    /// <summary>
    /// The SQL scripts runner: query tabs, each a searchPage, and the scripts saved in the settings.
    /// </summary>
    public partial class ClassicSearch : Page
    {
        public ClassicSearch()
        {
            InitializeComponent();
            DataContext = VM._dataContext;
            config.savedScripts = config.savedScripts ?? new List<sqlSavedScripts>();
            scriptsBox.ItemsSource = config.savedScripts;
            newTab("");
        }

        private searchPage ActivePage => (tabs.SelectedItem as TabItem)?.Tag as searchPage;

        /// <summary>Runs the editor of the tab on view; raw sends its text to the database unsplit.</summary>
        public void RunActiveTab(bool raw)
        {
            ActivePage?.ExecuteQuery(raw);
        }

        private void newTab(string text)
        {
            var page = new searchPage(text, this);
            var tab = new TabItem { Header = VM._dataContext.lang.query, Tag = page, Content = new Frame { Content = page, NavigationUIVisibility = NavigationUIVisibility.Hidden } };
            tabs.Items.Add(tab);
            tabs.SelectedItem = tab;
        }

        private void Run_Click(object sender, RoutedEventArgs e) => RunActiveTab(false);

        private void RunRaw_Click(object sender, RoutedEventArgs e) => RunActiveTab(true);

        private void NewTab_Click(object sender, RoutedEventArgs e) => newTab("");

        private void CloseTab_Click(object sender, RoutedEventArgs e) => tabs.Items.Remove(tabs.SelectedItem);

        private void Page_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.T && Keyboard.Modifiers == ModifierKeys.Control)
            {
                newTab("");
                e.Handled = true;
            }
        }

        /// <summary>A chosen script goes into the tab on view, which takes its name.</summary>
        private void ScriptsBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (scriptsBox.SelectedItem is sqlSavedScripts script)
            {
                if (ActivePage == null) newTab("");
                ActivePage.SetEditorText(script.script);
                ((TabItem)tabs.SelectedItem).Header = script.name;
            }
        }

        private void SaveAsNew_Click(object sender, RoutedEventArgs e)
        {
            var winValue = new ShowDialogWindow();
            if (ActivePage != null && winValue.ShowDialog() == true && !string.IsNullOrWhiteSpace(winValue.ResponseText))
            {
                var script = new sqlSavedScripts { name = winValue.ResponseText.Trim(), script = ActivePage.GetEditorText(), id = Guid.NewGuid().ToString() };
                config.savedScripts.Add(script);
                SaveScripts();
                scriptsBox.SelectedItem = script;
            }
        }

        private void UpdateCurrent_Click(object sender, RoutedEventArgs e)
        {
            if (scriptsBox.SelectedItem is sqlSavedScripts script && ActivePage != null)
            {
                script.script = ActivePage.GetEditorText();
                SaveScripts();
                MainWindow.msgBox(VM._dataContext.lang.scriptUpdated, VM._dataContext.lang.done);
            }
        }

        private void Delete_Click(object sender, RoutedEventArgs e)
        {
            if (scriptsBox.SelectedItem is sqlSavedScripts script)
            {
                config.savedScripts.Remove(script);
                SaveScripts();
            }
        }

        private void SaveScripts()
        {
            scriptsBox.Items.Refresh();
            config.saveConig();
        }

        /// <summary>A header line of the column names, then one line a row; fields are split by ';' and quoted when needed.</summary>
        public static void WriteToCsvFile(DataTable table, string path)
        {
            string field(object value)
            {
                string text = Convert.ToString(value);
                return text.IndexOfAny(new[] { ';', '"', '\r', '\n' }) < 0 ? text : "\"" + text.Replace("\"", "\"\"") + "\"";
            }
            var lines = new List<string> { string.Join(";", table.Columns.Cast<DataColumn>().Select(c => field(c.ColumnName))) };
            lines.AddRange(table.Rows.Cast<DataRow>().Select(row => string.Join(";", row.ItemArray.Select(field))));
            File.WriteAllLines(path, lines, Encoding.UTF8);
        }

        /// <summary>One INSERT INTO table a row, with every column named and each value as an SQL literal.</summary>
        public static void WriteToInsertFile(DataTable table, string tableName, string path)
        {
            string columns = string.Join(", ", table.Columns.Cast<DataColumn>().Select(c => "[" + c.ColumnName + "]"));
            File.WriteAllLines(path, table.Rows.Cast<DataRow>()
                .Select(row => string.Format("INSERT INTO {0} ({1}) VALUES ({2});", tableName, columns, string.Join(", ", row.ItemArray.Select(SqlValue)))), Encoding.UTF8);
        }

        private static string SqlValue(object value)
        {
            switch (value)
            {
                case DBNull _:
                    return "NULL";
                case bool flag:
                    return flag ? "1" : "0";
                case byte[] bytes:
                    string hex = BitConverter.ToString(bytes).Replace("-", "");
                    return MainWindow.SQLCe ? "0x" + hex : "X'" + hex + "'";
                case DateTime date:
                    return "'" + date.ToString("yyyy-MM-ddTHH:mm:ss.fff", CultureInfo.InvariantCulture) + "'";
                case IConvertible number when number.GetTypeCode() >= TypeCode.SByte && number.GetTypeCode() <= TypeCode.Decimal:
                    return number.ToString(CultureInfo.InvariantCulture);
                default:
                    return "'" + Convert.ToString(value, CultureInfo.InvariantCulture).Replace("'", "''") + "'";
            }
        }
    }
}
