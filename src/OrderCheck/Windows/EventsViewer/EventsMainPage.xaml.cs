/*
 * A WPF page for browsing order logs. Picking a folder asks a LogManager for the day sessions and
 * lists them in dataEvents. Selecting a day opens that day's events database through a new manager
 * and fills the order sidebar from OrderPaymentEvents, narrowed by the search box. Selecting an
 * order builds its full details from that connection and the day's transaction files, then shows
 * them in a receipt view or a technical view. A day must be selected before an order, because the
 * order handler reads the session, manager and connection that the day handler stores in fields.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlServerCe;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Ookii.Dialogs.Wpf;
using OrderCheck.language;
using OrderCheck.Windows.EventsViewer.LogViewerApp;

namespace OrderCheck.Windows.EventsViewer
{
    /// <summary>
    /// Points at a database that is either a plain file on disk or an entry inside the zip archive
    /// named by FullPath.
    /// </summary>
    public class DbFileSource
    {
        public string FullPath { get; set; }
        public string InternalZipFileName { get; set; }
        public bool IsArchived => !string.IsNullOrEmpty(InternalZipFileName);
        public LogViewerApp.LogSourceType SourceType { get; set; }
        /// <summary>
        /// Lowercased extension of the zip entry name when one is set, otherwise of the disk path;
        /// for FullPath "a.zip" with entry "x/transactions.sdf" it gives ".sdf".
        /// </summary>
        public string TargetExtension => Path.GetExtension(InternalZipFileName ?? FullPath).ToLower();
    }
    /// <summary>
    /// One day's events database together with the transaction databases found for that day.
    /// </summary>
    public class DaySession
    {
        public DateTime Date { get; set; }
        public DbFileSource EventsFile { get; set; }
        /// <summary>
        /// Starts as an empty list so that Count in ToString works even when no transaction files
        /// were added.
        /// </summary>
        public List<DbFileSource> TransactionFiles { get; set; } = new List<DbFileSource>();

        public override string ToString() =>
            string.Format("{0:dd.MM.yyyy} (Файлов транзакций: {1})", Date, TransactionFiles.Count);
    }
    public partial class EventsMainPage : Page
    {
        public List<DaySession> AllSessions => _allSessions;
        private List<DaySession> _allSessions;
        private List<OrderSummary> _currentOrders;
        /// <summary>
        /// Path of a temporary file that Dispose deletes if it still exists.
        /// </summary>
        private string _tempFilePath;

        public EventsMainPage()
        {
            InitializeComponent();
            ApplyLocalization();
        }

        private void ApplyLocalization()
        {
            var ln = VM._dataContext.lang;
            if (ln == null) return;
            openFolder.Content = ln.ev_SelectFolder;
            lblOrders.Text = ln.ev_Orders;
            ViewModeVisual.Content = ln.ev_ReceiptView;
            ViewModeTech.Content = ln.ev_TechView;
            SearchPlaceholderText.Text = ln.ev_SearchOrder ?? "Поиск...";
            SearchOrderTextBox.ToolTip = ln.ev_SearchOrder ?? "Поиск...";
            GlobalUidSearchBtn.Content = ln.ev_GlobalSearchBtn ?? "🔍 ГЛОБАЛЬНЫЙ ПОИСК";
        }

        /// <summary>
        /// Scans rootPath and all its subfolders. A .db or .sdf file on disk gives one record dated
        /// from its file name. Every .db or .sdf entry inside a .zip gives its own record with
        /// FullPath set to the archive and the entry name stored apart. Those records are dated
        /// from the archive's full path, and the entry names are matched case-sensitively.
        /// </summary>
        public List<DbFileInfo> FindDatabaseFiles(string rootPath)
        {
            var allFiles = Directory.GetFiles(rootPath, "*.*", SearchOption.AllDirectories);
            var result = new List<DbFileInfo>();
            foreach (var filePath in allFiles)
            {
                string ext = Path.GetExtension(filePath).ToLower();
                if (ext == ".db" || ext == ".sdf")
                {
                    result.Add(new DbFileInfo { FullPath = filePath, Date = ParseDate(Path.GetFileName(filePath)) });
                }
                else if (ext == ".zip")
                {
                    using (var archive = ZipFile.OpenRead(filePath))
                    {
                        foreach (var entry in archive.Entries)
                            if (entry.FullName.EndsWith(".db") || entry.FullName.EndsWith(".sdf"))
                                result.Add(new DbFileInfo { FullPath = filePath, InternalFileName = entry.FullName, Date = ParseDate(filePath) });
                    }
                }
            }
            return result;
        }

        // Универсальный поиск даты
        private DateTime? ParseDate(string fileName)
        {
            try
            {
                // Looks for three consecutive dot-separated parts read as day, month and a part
                // whose first four characters are the year. "ev.05.03.2024.sdf" matches at parts 1
                // to 3 and gives 5 March 2024. An invalid day or month makes the DateTime
                // constructor throw, and the catch then ends the whole search with null.
                var parts = fileName.Split('.');
                for (int i = 0; i < parts.Length - 2; i++)
                {
                    if (int.TryParse(parts[i], out int day) && int.TryParse(parts[i + 1], out int month) &&
                        parts[i + 2].Length >= 4 && int.TryParse(parts[i + 2].Substring(0, 4), out int year))
                        return new DateTime(year, month, day);
                }
            }
            catch { }
            return null;
        }

        public void Dispose()
        {
            // Delete errors are swallowed, so a locked file is simply left behind.
            if (!string.IsNullOrEmpty(_tempFilePath) && File.Exists(_tempFilePath))
                try { File.Delete(_tempFilePath); } catch { }
        }

        private void openFolder_Click(object sender, RoutedEventArgs e)
        {
            VistaFolderBrowserDialog dialog = new VistaFolderBrowserDialog();
            dialog.Description = "Select events folder";
            dialog.UseDescriptionForTitle = true;

            if (dialog.ShowDialog().GetValueOrDefault())
            {
                // The manager is only needed to build the session list and is disposed right
                // after. If it returns null, the previously loaded sessions stay shown.
                using (var manager = new LogViewerApp.LogManager())
                {
                    var sessions = manager.GetAvailableSessions(dialog.SelectedPath);
                    if (sessions != null)
                    {
                        _allSessions = sessions; 
                        dataEvents.ItemsSource = _allSessions;
                    }
                }
            }
        }
        /// <summary>
        /// Parses the orders for sidebar.
        /// </summary>
        /// <param name="eventsConn">The events database connection.</param>
        public List<OrderSummary> GetOrdersForSidebar(IDbConnection eventsConn)
        {
            // Reads every payment event, newest close time first. The connection must already be
            // open, which the day-selection handler ensures. TotalSum and PrepaySum are read with
            // GetDecimal, and IsDeleted counts as true only when its value converts to 1.
            var result = new List<OrderSummary>();
            using (var cmd = eventsConn.CreateCommand())
            {
                cmd.CommandText = @"
    SELECT OrderId, OrderNum, CloseTime, OrderSumAfterDiscount as TotalSum, SumPrepay as PrepaySum, IsDeleted
    FROM OrderPaymentEvents 
    ORDER BY CloseTime DESC";

                using (var reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        result.Add(new OrderSummary
                        {
                            OrderId = reader["OrderId"].ToString(),
                            OrderNum = reader["OrderNum"].ToString(),
                            CloseTime = Convert.ToDateTime(reader["CloseTime"]),
                            TotalSum = reader.GetDecimal(reader.GetOrdinal("TotalSum")),
                            PrepaySum = reader.GetDecimal(reader.GetOrdinal("PrepaySum")),
                            IsDeleted = Convert.ToInt32(reader["IsDeleted"]) == 1
                        });
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// State shared between the day handler, which sets it, and the order handler and view
        /// switch, which read it.
        /// </summary>
        private IDbConnection _currentEventsCon;
        private OrderCheck.Windows.EventsViewer.LogViewerApp.LogManager _currentManager;
        private OrderFullDetails _currentOrderData;
        private DaySession _currentSession;

        private void dataEvents_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                if (dataEvents.SelectedItem is DaySession session)
                {
                    Console.WriteLine("Events: " + session.EventsFile.FullPath);
                    _currentSession = session; // Сохраняем в поле класса
                    
                    // The manager of the previously selected day is disposed before it is
                    // replaced.
                    _currentManager?.Dispose();
                    _currentManager = new OrderCheck.Windows.EventsViewer.LogViewerApp.LogManager();
                    _currentEventsCon = _currentManager.OpenConnection(session.EventsFile);

                    // Opens the connection only when the manager returned it closed.
                    if (_currentEventsCon.State == ConnectionState.Closed) _currentEventsCon.Open();

                    _currentOrders = GetOrdersForSidebar(_currentEventsCon);
                    
                    // Resets the search for the new day, and the explicit ApplyOrderFilter call
                    // then rebuilds the sidebar from the new orders.
                    SearchOrderTextBox.Text = string.Empty;

                    ApplyOrderFilter();
                    // Очищаем детали при смене файла
                    DetailsPresenter.Content = null; 
                }
            }
            catch (Exception ex) 
            { 
                // Failures are only written to the console, so any fields assigned before the
                // failing step keep their new values.
                Console.WriteLine(ex.Message + "\r" + ex.StackTrace); 
            }
        }

        private void GlobalUidSearchBtn_Click(object sender, RoutedEventArgs e)
        {
            // Global search needs the sessions of a loaded folder, so it warns and stops when
            // there are none.
            if (_allSessions == null || _allSessions.Count == 0)
            {
                System.Windows.MessageBox.Show(VM._dataContext.lang.us_WarnNoFolder, VM._dataContext.lang.warning, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Exclamation);
                return;
            }
            // Opens the search page with an empty query and every loaded session. Nothing happens
            // if the page has no NavigationService.
            var page = new UidSearchWindow("", _allSessions);
            (this.NavigationService)?.Navigate(page);
        }

        private void SearchOrderTextBox_TextChanged(object sender, TextChangedEventArgs e) => ApplyOrderFilter();

        private void ApplyOrderFilter()
        {
            if (_currentOrders == null) return;
            // The match is a case-insensitive substring test on OrderNum or OrderId, so "12" finds
            // order number "A-123". Empty or whitespace-only text shows all orders.
            string searchText = SearchOrderTextBox.Text.Trim().ToLower();
            if (string.IsNullOrEmpty(searchText))
            {
                ordersList.ItemsSource = _currentOrders;
                return;
            }
            ordersList.ItemsSource = _currentOrders.Where(o =>
                (o.OrderNum != null && o.OrderNum.ToLower().Contains(searchText)) ||
                (o.OrderId != null && o.OrderId.ToLower().Contains(searchText))
            ).ToList();
        }

        private void ordersList_SelectionChanged(object sender, SelectionChangedEventArgs e)
{
    try
    {
        if (ordersList.SelectedItem is OrderSummary selected)
        {
            // This instance is used only to compute the order data. UpdateView creates fresh view
            // controls for display.
            var viewVisualizer = new OrderDetailsView();
            
            // This looks at the selected day and takes the first file named transactions.db or
            // .sdf, either on disk or inside a zip.
            var transactionFile = _currentSession?.TransactionFiles?
                .FirstOrDefault(f => 
                    f.FullPath.ToLower().EndsWith("transactions.db") || 
                    f.FullPath.ToLower().EndsWith("transactions.sdf") ||
                    (f.InternalZipFileName ?? string.Empty).ToLower().EndsWith("transactions.db") ||
                    (f.InternalZipFileName ?? string.Empty).ToLower().EndsWith("transactions.sdf"));

            // The preferred transaction file is null when no file on that day matches the name.
            // The main database connection and the events path may also be null.
            _currentOrderData = viewVisualizer.GetOrderVisualization(
                selected.OrderId, 
                _currentEventsCon, 
                _currentSession?.TransactionFiles,
                _currentManager, 
                MainWindow.SQLConnectionClass?.dbConnection, 
                _currentSession?.EventsFile?.FullPath,
                transactionFile);
            UpdateView();
        }
    }
    catch (Exception ex) { Console.WriteLine(ex.Message + "\r" + ex.StackTrace); }
}

        private void ClearSearchButton_Click(object sender, RoutedEventArgs e) => SearchOrderTextBox.Text = string.Empty;

        private void ViewMode_Click(object sender, RoutedEventArgs e)
        {
            UpdateView();
        }

        private void UpdateView()
        {
            // Does nothing until an order has been loaded, so switching view modes before then
            // leaves the panel unchanged.
            if (_currentOrderData == null) return;

            // The receipt view is shown when ViewModeVisual is checked; any other state falls back
            // to the technical view. The control is rebuilt on each call and bound to the same
            // order data.
            if (ViewModeVisual.IsChecked == true)
            {
                var v = new OrderDetailsView();
                v.DataContext = _currentOrderData;
                DetailsPresenter.Content = v;
            }
            else
            {
                var v = new OrderTechnicalView();
                v.DataContext = _currentOrderData;
                DetailsPresenter.Content = v;
            }
            DetailsScroll.ScrollToTop();
        }
    }

    /// <summary>
    /// Collapses an element when the bound value is null or a zero decimal, double or int. Any
    /// other value, including a zero of another numeric type, stays visible.
    /// </summary>
    public class NullToVisConverter : System.Windows.Data.IValueConverter
    {
        public object Convert(object value, Type t, object p, System.Globalization.CultureInfo c)
        {
            if (value == null)
                return System.Windows.Visibility.Collapsed;
            if (value is decimal && (decimal)value == 0)
                return System.Windows.Visibility.Collapsed;
            if (value is double && (double)value == 0)
                return System.Windows.Visibility.Collapsed;
            if (value is int && (int)value == 0)
                return System.Windows.Visibility.Collapsed;
            return System.Windows.Visibility.Visible;
        }

        /// <summary>
        /// A one-way converter: converting back always throws.
        /// </summary>
        public object ConvertBack(object v, Type t, object p, System.Globalization.CultureInfo c) => throw new NotSupportedException();
    }
}
