/*
 * Searches every day session for one order UID and lists the matches. For each session, a
 * background task queries the events database and each transactions database through one shared
 * LogManager. Each file with a nonzero count becomes a SearchResultItem, added to the bound
 * Results collection on the UI thread. The search starts by itself when the page is opened with a
 * non-empty UID, and runs again from the search button with whatever is typed in the box.
 * Progress, status text and the final total are updated on the UI thread through the Dispatcher.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using OrderCheck.Windows.EventsViewer.LogViewerApp;
using OrderCheck.language; // Çoklu dil desteği için eklendi

namespace OrderCheck.Windows.EventsViewer
{
    /// <summary>
    /// One row of the results grid. It holds the session date, the kind of database that matched,
    /// how many rows matched there, and the file or archive entry they came from.
    /// </summary>
    public class SearchResultItem
    {
        public DateTime Date { get; set; }
        public string DbType { get; set; }
        public int FoundCount { get; set; }
        public string FileName { get; set; }
    }

    public partial class UidSearchWindow : Page
    {
        /// <summary>
        /// This field is not readonly: a manual search replaces it with the trimmed text from the
        /// box.
        /// </summary>
        private string _targetUid;
        private readonly List<DaySession> _sessionsToSearch;

        public ObservableCollection<SearchResultItem> Results { get; set; }

        /// <summary>
        /// The page receives the order id and the list of sessions to search. A non-empty id starts
        /// a search as soon as the page is loaded, so the grid fills without a click.
        /// </summary>
        public UidSearchWindow(string targetUid, List<DaySession> sessions)
        {
            InitializeComponent();
            _targetUid = targetUid;
            _sessionsToSearch = sessions;
            Results = new ObservableCollection<SearchResultItem>();
            ResultsGrid.ItemsSource = Results;
            SearchUidTextBox.Text = _targetUid;

            if (!string.IsNullOrEmpty(_targetUid))
            {
                this.Loaded += async (s, e) => await RunSearchAsync();
            }

            // Sayfa yüklendiğinde dil metinlerini ata
            ApplyLocalization();
        }

        // --- DİL DEĞİŞKENLERİNİ ATAYAN METOT ---
        private void ApplyLocalization()
        {
            langModel currentLang = VM._dataContext.lang;
            if (currentLang == null) return;

            this.Title = currentLang.us_WindowTitle;
            BtnBack.Content = currentLang.us_BackBtn;
            StartSearchBtn.Content = currentLang.us_SearchBtn;
            StatusText.Text = currentLang.us_StatusPreparing;

            // DataGrid sütun başlıklarını dile göre güncelle
            ResultsGrid.Columns[0].Header = currentLang.us_ColDate;
            // Headers are set by column position, so the grid must define at least four columns in
            // this order: date, database type, count, file.
            ResultsGrid.Columns[1].Header = currentLang.us_ColDbType;
            ResultsGrid.Columns[2].Header = currentLang.us_ColFound;
            ResultsGrid.Columns[3].Header = currentLang.us_ColFile;
        }

        private async void StartSearchBtn_Click(object sender, RoutedEventArgs e)
        {
            // The typed text, trimmed, replaces the id passed in, so this and later searches use
            // the edited value.
            _targetUid = SearchUidTextBox.Text.Trim();
            if (string.IsNullOrEmpty(_targetUid))
            {
                langModel currentLang = VM._dataContext.lang;
                MessageBox.Show(
                    currentLang?.us_WarnEmptyUid ?? "Введите UID",
                    currentLang?.warning ?? "Внимание",
                    MessageBoxButton.OK,
                    MessageBoxImage.Warning);
                return;
            }

            // Old rows are cleared only here; the automatic first search starts with a new, empty
            // collection.
            Results.Clear();
            await RunSearchAsync();
        }

        private async Task RunSearchAsync()
        {
            // The button stays disabled until the whole run finishes, so a second run cannot be
            // started from it while rows are still being added.
            StartSearchBtn.IsEnabled = false;
            // Progress counts sessions, not files. With 5 sessions the bar steps through 1 to 5 as
            // each session starts, however many transaction files each one holds.
            SearchProgress.Maximum = _sessionsToSearch.Count;
            SearchProgress.Value = 0;
            int totalFound = 0;

            // Database work runs on a worker thread, and UI controls are touched only through the
            // Dispatcher.
            await Task.Run(() =>
            {
                // One LogManager serves every file of the run and is disposed when the loop ends.
                using (var lm = new LogManager())
                {
                    for (int i = 0; i < _sessionsToSearch.Count; i++)
                    {
                        var session = _sessionsToSearch[i];
                        // Invoke blocks until the UI thread has run the update, so the captured i
                        // and session are still the current ones when they are read.
                        this.Dispatcher.Invoke(() =>
                        {
                            SearchProgress.Value = i + 1;
                            langModel currentLang = VM._dataContext.lang;
                            StatusText.Text = currentLang != null
                                ? string.Format(currentLang.us_StatusChecking, session.Date.ToString("dd.MM.yyyy"))
                                : $"Проверка даты {session.Date:dd.MM.yyyy}...";
                        });

                        // A session without an events file skips that query, but its transaction
                        // files are still searched.
                        if (session.EventsFile != null)
                        {
                            int eventsCount = SearchInEvents(lm, session.EventsFile, _targetUid);
                            if (eventsCount > 0)
                            {
                                totalFound += eventsCount;
                                // An archived file is shown by its entry name inside the archive;
                                // otherwise it is shown by the file name of its path.
                                AddResult(session.Date, "Events", eventsCount, session.EventsFile.InternalZipFileName ?? System.IO.Path.GetFileName(session.EventsFile.FullPath));
                            }
                        }

                        foreach (var tFile in session.TransactionFiles)
                        {
                            int transCount = SearchInTransactions(lm, tFile, _targetUid);
                            if (transCount > 0)
                            {
                                totalFound += transCount;
                                AddResult(session.Date, "Transactions", transCount, tFile.InternalZipFileName ?? System.IO.Path.GetFileName(tFile.FullPath));
                            }
                        }
                    }
                }
            });

            // totalFound is written only on the worker thread, and it is read here after the
            // await, once every session has been processed.
            langModel currentLang2 = VM._dataContext.lang;
            StatusText.Text = currentLang2 != null
                ? string.Format(currentLang2.us_StatusDone, totalFound)
                : $"Поиск завершен. Всего найдено: {totalFound}";

            StatusText.Foreground = System.Windows.Media.Brushes.Green;
            StatusText.FontWeight = FontWeights.Bold;
            StartSearchBtn.IsEnabled = true;
        }

        /// <summary>
        /// Counts matching rows in three event tables of one events database and adds the counts.
        /// For example, 1 payment row, 3 item rows and 0 pay-in/out rows give 4. COLLATE NOCASE
        /// makes the comparison ignore letter case.
        /// </summary>
        private int SearchInEvents(LogManager manager, DbFileSource source, string uid)
        {
            int count = 0;
            try
            {
                using (var conn = manager.OpenConnection(source))
                {
                    // The connection is opened here only if OpenConnection returned it closed.
                    if (conn.State == ConnectionState.Closed) conn.Open();
                    using (var cmd = conn.CreateCommand())
                    {
                        cmd.CommandText = @"
                            SELECT 
                                (SELECT COUNT(*) FROM OrderPaymentEvents WHERE OrderId = @uid COLLATE NOCASE) +
                                (SELECT COUNT(*) FROM ItemSaleEvents WHERE OrderId = @uid COLLATE NOCASE) +
                                (SELECT COUNT(*) FROM PayInOutEvents WHERE OrderId = @uid COLLATE NOCASE)";
                        var p = cmd.CreateParameter();
                        // One parameter serves all three @uid occurrences in the query.
                        p.ParameterName = "@uid";
                        p.Value = uid.Trim();
                        cmd.Parameters.Add(p);
                        count = Convert.ToInt32(cmd.ExecuteScalar());
                    }
                }
            }
            catch { }
            // Any exception while opening or querying leaves count at 0, so that file produces no
            // result row.
            return count;
        }

        /// <summary>
        /// Counts transaction rows whose OrderId, at_document_id or opt_orderid equals the id,
        /// ignoring case. Because the conditions are joined with OR, a row that matches in two
        /// columns is counted once.
        /// </summary>
        private int SearchInTransactions(LogManager manager, DbFileSource source, string uid)
        {
            int count = 0;
            try
            {
                using (var conn = manager.OpenConnection(source))
                {
                    if (conn.State == ConnectionState.Closed) conn.Open();
                    using (var cmd = conn.CreateCommand())
                    {
                        cmd.CommandText = @"SELECT COUNT(*) FROM FrontDataTransaction 
                                            WHERE OrderId = @uid COLLATE NOCASE 
                                               OR at_document_id = @uid COLLATE NOCASE 
                                               OR opt_orderid = @uid COLLATE NOCASE";
                        var p = cmd.CreateParameter();
                        p.ParameterName = "@uid";
                        p.Value = uid;
                        cmd.Parameters.Add(p);
                        count = Convert.ToInt32(cmd.ExecuteScalar());
                    }
                }
            }
            catch { }
            // As in SearchInEvents, a failure returns 0, and the file adds no row.
            return count;
        }

        /// <summary>
        /// This is called from the worker thread. The add is sent to the UI thread because the
        /// ObservableCollection is bound to the grid, which belongs to that thread.
        /// </summary>
        private void AddResult(DateTime date, string dbType, int count, string fileName)
        {
            this.Dispatcher.Invoke(() =>
            {
                Results.Add(new SearchResultItem
                {
                    Date = date,
                    DbType = dbType,
                    FoundCount = count,
                    FileName = fileName
                });
            });
        }

        private void BtnBack_Click(object sender, RoutedEventArgs e)
        {
            // The page goes back only when it was reached through navigation that left history;
            // otherwise the click does nothing.
            if (this.NavigationService != null && this.NavigationService.CanGoBack)
            {
                this.NavigationService.GoBack();
            }
        }
    }
}
