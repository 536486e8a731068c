/*
 * Performs a bulk find-and-replace over one column of a database table. Four text boxes (column,
 * table, search text and extra SQL) are composed into the static searchText query, which is
 * previewed in exampleLabel and rebuilt on every edit. Find runs the query and shows the rows.
 * Start asks for confirmation, makes a backup through helper, runs the same query, then issues one
 * UPDATE per row, replacing the search text with afterBox's text. Progress is appended to the
 * static view model's uLogs, so _vm must be set before logs is called.
 */
using OrderCheck.Methods;
using System;
using System.Data;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;

namespace OrderCheck.Windows.Search
{
    public partial class findAndChange : Page
    {
        /// <summary>
        /// Static, so it is shared by all instances and replaced whenever a new page is
        /// constructed; logs writes into it.
        /// </summary>
        public static findAndChangeVM _vm { get; set; }

        public static string searchText { get; set; }

        public findAndChange()
        {
            InitializeComponent();

            // With column Name, table Items, search abc and extra AND Active = 1 this gives SELECT
            // id,Name FROM Items WHERE Name LIKE '%abc%' AND Active = 1;.
            searchText = string.Format("SELECT id,{0} FROM {1} WHERE {0} LIKE '%{2}%' {3};",
                columnBox.Text, tableBox.Text, beforeBox.Text, addParmsBox.Text);

            exampleLabel.Content = "Пример запроса: " + searchText;
            _vm = new findAndChangeVM();
            DataContext = _vm;
        }

        public void updateSearchText()
        {
            // TextChanged can fire while InitializeComponent is still creating the boxes, so the
            // rebuild is skipped until all four exist.
            if (columnBox == null || tableBox == null || beforeBox == null || addParmsBox == null)
            {
                return;
            }

            if (string.IsNullOrEmpty(columnBox.Text))
            {
                columnBox.Text = "";
            }

            if (string.IsNullOrEmpty(tableBox.Text))
            {
                tableBox.Text = "";
            }

            if (string.IsNullOrEmpty(beforeBox.Text))
            {
                beforeBox.Text = "";
            }

            if (string.IsNullOrEmpty(addParmsBox.Text))
            {
                addParmsBox.Text = "";
            }


            searchText = string.Format("SELECT id,{0} FROM {1} WHERE {0} LIKE '%{2}%' {3};",
                columnBox.Text, tableBox.Text, beforeBox.Text, addParmsBox.Text);

            exampleLabel.Content = "Пример запроса: " + searchText;
        }

        public bool checkErrors()
        {
            // Returns true when input is invalid. Column and table must be non-empty and free of
            // "*", and the search text must be non-empty; all messages are shown together in one
            // box.
            bool result = false;
            string text = "";
            if (string.IsNullOrEmpty(columnBox.Text) || columnBox.Text.Contains("*"))
            {
                text += "Столбец не может быть пустым.\r";
                result = true;
            }

            if (string.IsNullOrEmpty(tableBox.Text) || tableBox.Text.Contains("*"))
            {
                text += "Таблица не может быть пустым.\r";
                result = true;
            }

            if (string.IsNullOrEmpty(beforeBox.Text))
            {
                text += "До не может быть пустым.\r";
                result = true;
            }

            if (result)
            {
                MainWindow.msgBox(text);
            }
            return result;
        }

        public async Task<DataView> getItems()
        {
            // Runs the current searchText, so it reflects the last text-box edit. Returns the
            // table's DefaultView, or null when PullData returns null.
            logs("SQL: " + searchText);
            DataTable data = await SQLUsage.PullData(searchText, MainWindow.SQLConnectionClass);
            if (data != null)
            {
                logs("Founded " + data.DefaultView.Count + " rows");
                return data.DefaultView;
            }
            else
            {
                logs("Error");
                return null;
            }
        }

        public void logs(string text)
        {
            // Each entry ends with "\r", and the text box is scrolled so the latest line stays
            // visible.
            _vm.uLogs += text + "\r";
            logsBox.ScrollToEnd();
        }

        private async void startScripts_Click(object sender, RoutedEventArgs e)
        {
            if (!checkErrors())
            {
                if (MainWindow.msgBox("Вы действительно хотите продолжить?\rБудет создан бекап.", "WARN", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                {
                    logs("==============================\rScript Started\r==============================");
                    // The backup is made only while helper.isBackUp is false; runs made while that
                    // flag is true skip it.
                    if (!helper.isBackUp)
                    {
                        logs(helper.makeBackup());
                    }
                    // Column and table are read once here and used for every UPDATE in the loop.
                    string column = columnBox.Text;
                    string table = tableBox.Text;
                    tabs.SelectedIndex = 0;
                    DataView data = await getItems();
                    int done = 0;
                    int failed = 0;
                    if (data != null)
                    {
                        resultGrid.ItemsSource = data;
                        for (int y = 0; y < data.Count; y++)
                        {
                            // Column 0 is id and column 1 is the searched column, following the
                            // SELECT id,{column} order of searchText.
                            string itemGuid = data[y][0].ToString();
                            // string.Replace swaps every case-sensitive occurrence. Quotes are
                            // then doubled for the SQL literal, so "it's abc" with abc replaced by
                            // x becomes "it''s x".
                            string afterText = data[y][1].ToString().Replace(beforeBox.Text, afterBox.Text);
                            if (afterText.Contains("'"))
                            {
                                afterText = afterText.Replace("'", "''");
                            }
                            string result = SQLUsage.RunRawAndReturn(string.Format("UPDATE {0} SET {1} = '{2}' WHERE id = '{3}'",
                                table, column, afterText, itemGuid), MainWindow.SQLConnectionClass);
                            if (result != null)
                            {
                                // A result of "1" counts as done and any other non-null result as
                                // failed; a null result is counted in neither.
                                if (result == "1")
                                {
                                    logs("Done: " + itemGuid);
                                    done++;
                                }
                                else
                                {
                                    logs("Failed: " + itemGuid);
                                    failed++;
                                }
                            }
                        }
                    }
                    logs(string.Format("==============================\rComplete! Done - {0}, Failed - {1}\r==============================", done, failed));
                }
            }
        }

        private async void findScripts_Click(object sender, RoutedEventArgs e)
        {
            if (!checkErrors())
            {
                DataView data = await getItems();
                if (data != null)
                {
                    resultGrid.ItemsSource = data;
                    // Tab 1 is selected when rows were found, and tab 0 when the query returned
                    // null.
                    tabs.SelectedIndex = 1;
                }
                else
                {
                    tabs.SelectedIndex = 0;
                }
            }
        }

        private void Box_TextChanged(object sender, TextChangedEventArgs e)
        {
            updateSearchText();
        }
    }
}
