/*
 * Searches the tables of the connected database for a text fragment and lists the tables that
 * matched. searchBtn_Click clears the detail grid and calls search. search runs startingSerach on
 * a worker thread while reportGrid shows progress, then binds the per-table results to tablesGrid.
 * Selecting a row there shows that table's merged matching rows in itemsGrid. Throughout,
 * MainWindow.SQLCe chooses between SQL Server Compact catalog queries and SQLite ones, and the
 * three copy handlers put grid text from SearchHelpers on the clipboard.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using MessageBox = System.Windows.MessageBox;

namespace OrderCheck {

/// <summary>
/// Interaction logic for UltimateSearchPage.xaml
/// </summary>
public partial class UltimateSearchPage: Page {
    public UltimateSearchPage() {
        InitializeComponent();
        // The progress panel stays hidden until a search is running.
        reportGrid.Visibility = Visibility.Hidden;

        // Captions are read once from the language object on the shared view model and assigned as
        // plain text.
        var lng = VM._dataContext.lang;
        searchLabel.Content = lng.searchText;
        searchBtn.Content = lng.search;
        tableNameGrid.Header = lng.tableName;
        CountGrid.Header = lng.count;
    }

    private void tablesGrid_SelectionChanged(object sender, SelectionChangedEventArgs e) {
        if (sender is DataGrid source) {
            object item = source.SelectedItem;
            try {
                if (item != null) {
                    // A selected item that is not a searchResult gives null here, and the
                    // resulting exception on the next line is written to the console.
                    searchResult model = item as searchResult;
                    // DefaultView gives the grid a bindable view over the merged rows of the
                    // chosen table.
                    itemsGrid.ItemsSource = model.dataTable.DefaultView;
                }
            } catch (Exception exc) {
                Console.WriteLine(exc.Message + "\r" + exc.StackTrace);
            }
        }
    }

    private void searchBtn_Click(object sender, RoutedEventArgs e) {
        try {
            // Clearing first keeps rows from the previous search from showing next to the new
            // table list.
            itemsGrid.ItemsSource = null;
            // search returns at its first await, so this handler finishes while the search is
            // still running.
            search();
        } catch (Exception ex) {
            logs.Write(ex.Message, ""); ;
        }
    }

    public async void search() {
        progressChange progressList = progressChange.Generate(progressLoadProducts, progressTotal);

        // A query of zero or one character is ignored: "a" does nothing, while "ab" starts a
        // search.
        if (SearchText.Text.Count() <= 1) {
            return;
        }

        // The text is captured here on the UI thread, because the worker started by Task.Run must
        // not read the TextBox.
        string search = SearchText.Text;

        reportGrid.Visibility = Visibility.Visible;
        // Task.Run unwraps the async lambda's task, so this await yields the finished list and the
        // UI thread stays free in the meantime.
        List<searchResult> reportRawList = await Task.Run(() => startingSerach(search, progressList));
        // Because this runs after the await, the panel is hidden only once all tables are done.
        reportGrid.Visibility = Visibility.Hidden;
        tablesGrid.ItemsSource = reportRawList;
    }

    /// <summary>
    /// For each table, lists its columns, runs one LIKE query per column and merges the non-empty
    /// results into one DataTable. A searchResult is added only when something matched. Progress is
    /// reported through three sinks: name once per table, max as the column count, and progress
    /// after each finished column.
    /// </summary>
    public async Task<List<searchResult>> startingSerach(string searchText, progressChange progressList) {
        IProgress<int> max = progressList.max;
        IProgress<int> progress = progressList.progress;
        IProgress<string> name = progressList.name;
        // On SQL Server Compact views are excluded; on SQLite only entries whose type is table are
        // taken.
        string sqlCeQuery = "select table_name from information_schema.tables where TABLE_TYPE <> 'VIEW'";
        string sqlLiteQuery = "SELECT name from sqlite_master WHERE type like 'table'";
        string query = null;

        if (MainWindow.SQLCe == true) {
            query = sqlCeQuery;
        } else {
            query = sqlLiteQuery;
        }

        // If GetDataTables returns null, the loop is skipped and an empty list is returned.
        List<string> tableList = SQLUsage.GetDataTables(query, MainWindow.SQLConnectionClass);
        List<searchResult> resultList = new List<searchResult>();

        int tableCount = 0;
        int currentTable = 0;
        if (tableList != null) {
            tableCount = tableList.Count;
            foreach (var TABLE_NAME in tableList) {
                try {
                    // Reports the table name and its position text to the progress label.
                    name.Report("Search in " + TABLE_NAME.ToString() + " | Table - " + currentTable.ToString() + " of " + tableCount.ToString());

                    int count = 0;
                    searchResult tableResult = new searchResult();
                    List<DataTable> listTable = new List<DataTable>();
                    DataTable dataTable = new System.Data.DataTable();

                    string sqlCEColumn = "SELECT COLUMN_NAME FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME like '" + TABLE_NAME + "'";
                    string sqlLiteColumn = "SELECT name FROM PRAGMA_TABLE_INFO('" + TABLE_NAME + "')";
                    string columnQuery = null;

                    if (MainWindow.SQLCe == true) {
                        columnQuery = sqlCEColumn;
                    } else {
                        columnQuery = sqlLiteColumn;
                    }

                    List<string> columnList = SQLUsage.GetDataTables(columnQuery, MainWindow.SQLConnectionClass);

                    // The maximum is reset for every table, so the progress bar restarts per
                    // table.
                    max.Report(columnList.Count);

                    int columnsTotal = 0;

                    if (columnList != null) {
                        foreach (var column in columnList) {
                            // Single quotes in the search text are doubled so they stay inside the
                            // SQL string literal. The % on both sides makes this a substring
                            // match, so "ab" finds "xaby".
                            var PullOrders1 = await SQLUsage.PullData("select * from " + TABLE_NAME + " WHERE " + column + " like \'%" + searchText.Replace("'", "''") + "%\';", MainWindow.SQLConnectionClass);

                            if (PullOrders1 != null) {
                                // Only a column with at least one matching row counts; count and
                                // tableName are set from the first such column onward.
                                if (PullOrders1.Rows.Count >= 1) {
                                    // dataTable ends up holding the last matching column's result,
                                    // and the other results are merged into it below.
                                    dataTable = PullOrders1;
                                    listTable.Add(PullOrders1);
                                    count++;
                                    tableResult.tableName = TABLE_NAME.ToString();
                                }
                            }

                            columnsTotal++;
                            progress.Report(columnsTotal);
                        }
                    }

                    // The fresh DataTable created above has no rows, so a table with no match is
                    // skipped here.
                    if (dataTable.Rows.Count >= 1) {
                        // Merge matches rows only by primary key. Without a key, a row found
                        // through two columns appears twice: if columns A and C match 2 and 3
                        // rows, dataTable holds C's 3 rows and gains A's 2, giving 5.
                        foreach (var item in listTable.Where(t => t != dataTable)) {
                            try {
                                // A failing merge drops only that one column's rows.
                                dataTable.Merge(item);
                            } catch (Exception ex) {
                                Console.WriteLine(ex.Message + "\r" + ex.StackTrace);
                            }
                        }
                        // tableCount is the merged row count, not the number of matching columns
                        // held in count.
                        tableResult.tableCount = dataTable.Rows.Count;
                        tableResult.dataTable = dataTable;
                        resultList.Add(tableResult);
                    }

                    // Any exception inside a table is logged and the loop moves on to the next
                    // table.
                    currentTable++;
                } catch (Exception ex) {
                    logs.Write(ex.Message, "");
                }
            }
        }
        return resultList;
    }

    private void copyDataToClipboard(object sender, RoutedEventArgs e) {
        // The helper builds the text from the event sender.
        string copyString = Windows.Search.ClassicSearch.SearchHelpers.Copy(sender, e);

        try {
            // Clipboard failures are logged rather than raised to the user.
            Clipboard.SetDataObject(copyString);
        } catch (Exception ex) {
            logs.Write(ex.Message, "");
        }
    }
    private void copyHeaderToClipboard(object sender, RoutedEventArgs e) {
        string copyString = Windows.Search.ClassicSearch.SearchHelpers.CopyHeader(sender, e);

        try {
            Clipboard.SetDataObject(copyString);
        } catch (Exception ex) {
            logs.Write(ex.Message, "");
        }
    }
    private void copyWithHeaderToClipboard(object sender, RoutedEventArgs e) {
        string copyHeaderString = Windows.Search.ClassicSearch.SearchHelpers.CopyHeader(sender, e);
        string copyString = Windows.Search.ClassicSearch.SearchHelpers.Copy(sender, e);

        try {
            // The header line is placed above the copied rows, separated by CRLF.
            Clipboard.SetDataObject(copyHeaderString + "\r\n" + copyString);
        } catch (Exception ex) {
            logs.Write(ex.Message, "");
        }
    }
}
}
