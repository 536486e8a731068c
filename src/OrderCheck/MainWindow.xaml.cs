using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;
using Microsoft.Win32;
using OrderCheck.language;
using OrderCheck.Methods;
using OrderCheck.Methods.mainPageMethods;
using OrderCheck.Windows.diagnostic;

namespace OrderCheck
{
    /// <summary>
    /// The main window: the opened database, its orders and cafe sessions, the chosen order, and a
    /// frame that shows one tool page at a time in place of them.
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>The opened database.</summary>
        public static SQLConnectionClass SQLConnectionClass { get; set; }

        /// <summary>The opened database file.</summary>
        public static string _databasePath;

        /// <summary>True when the opened file is a SQL Server Compact database.</summary>
        public static bool SQLCe;

        /// <summary>The statement that restarts the chosen order's reserve.</summary>
        public static string fixreserveSQL;

        /// <summary>The chosen order's XML and id.</summary>
        public static string OrderXml;
        public static string OrderId;

        /// <summary>Set while a page opened from the menu navigates, so that its back history is dropped.</summary>
        private bool pageFromMenu;

        public MainWindow()
        {
            InitializeComponent();
            DataContext = VM._dataContext;
            ShowLang();
        }

        /// <summary>Shows a message box on the window's thread, from whichever thread calls it.</summary>
        public static MessageBoxResult msgBox(string text, string caption = "", MessageBoxButton button = MessageBoxButton.OK, MessageBoxImage icon = MessageBoxImage.None, MessageBoxResult defaultResult = MessageBoxResult.None, MessageBoxOptions options = MessageBoxOptions.None)
        {
            return Application.Current.Dispatcher.Invoke(() => MessageBox.Show(text, caption, button, icon, defaultResult, options));
        }

        public static string FormatXml(string xml)
        {
            return helpers.ToPrettyXml(xml);
        }

        /// <summary>Column headers are not in the element tree that bindings reach, so they take the texts here.</summary>
        private void ShowLang()
        {
            var lang = VM._dataContext.lang;
            orderNumberColumn.Header = lang.mp_NumberShort;
            orderTypeColumn.Header = lang.mp_Type;
            orderStatusColumn.Header = lang.mp_Status;
            orderOpenTimeColumn.Header = lang.mp_OpenTime;
            orderWaiterColumn.Header = lang.waiter;
            sessionNumberColumn.Header = lang.mp_Number;
            sessionNameColumn.Header = lang.name;
            sessionOpenDateColumn.Header = lang.mp_OpenDate;
            sessionFfdColumn.Header = lang.mp_Ffd;
            sessionCashierColumn.Header = lang.cash_CashierName;
            sessionIdColumn.Header = lang.mp_Id;
            sessionCafeSessionIdColumn.Header = lang.mp_CafeSessionId;
            dishNameColumn.Header = lang.mp_Name;
            dishAmountColumn.Header = lang.mp_Amount;
            dishSalePriceColumn.Header = lang.mp_SalePrice;
            dishDeletedColumn.Header = lang.mp_Deleted;
            dishItemCodeColumn.Header = lang.mp_ItemCode;
            dishItemIdColumn.Header = lang.mp_ItemId;
            dishMarkColumn.Header = lang.mp_Mark;
        }

        private void SelectDatabase_Click(object sender, RoutedEventArgs e)
        {
            var dialog = new OpenFileDialog
            {
                Title = VM._dataContext.lang.databaseChooseFile,
                Filter = "SQL CE / SQLite (*.sdf;*.db)|*.sdf;*.db|*.*|*.*"
            };
            if (dialog.ShowDialog(this) != true)
            {
                return;
            }
            SQLConnectionClass?.dbConnection?.Close();
            _databasePath = dialog.FileName;
            SQLConnectionClass = helpers.CheckConnection(_databasePath);
            SQLCe = SQLConnectionClass.sqlCe;
            helper.isBackUp = false;
            if (SQLConnectionClass.dbConnection == null)
            {
                msgBox(VM._dataContext.lang.databaseError, "", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }
            Title = "OrderCheck - " + _databasePath;
            Search.FindAllOrdersInDatabase(null, SQLConnectionClass);
            Search.FindAllCashRegistersInDatabase(SQLConnectionClass);
        }

        private void CloseConnection_Click(object sender, RoutedEventArgs e)
        {
            SQLConnectionClass?.dbConnection?.Close();
            _databasePath = null;
            Title = "OrderCheck";
            VM._dataContext.orderList = null;
            VM._dataContext.cafeSessions = null;
            VM._dataContext.dishList = null;
            VM._dataContext.orderOpened = Visibility.Collapsed;
        }

        private void OpenOrder_Click(object sender, RoutedEventArgs e)
        {
            helpers.Button_Click(sender, e);
        }

        private void Find_Click(object sender, RoutedEventArgs e)
        {
            orderItemsSearch.Searching(SQLConnectionClass);
        }

        private void CopyXml_Click(object sender, RoutedEventArgs e)
        {
            if (!string.IsNullOrEmpty(OrderXml))
            {
                Clipboard.SetText(OrderXml);
            }
        }

        private void FixContainers_Click(object sender, RoutedEventArgs e)
        {
            if (!string.IsNullOrEmpty(OrderXml))
            {
                OrderXml = fixContainers.fix(OrderXml, OrderId);
            }
        }

        private void FixStatus_Click(object sender, RoutedEventArgs e)
        {
            fixClosing.run();
            msgBox(VM._dataContext.lang.fixStatusDoneText);
        }

        private void FixReserveStatus_Click(object sender, RoutedEventArgs e)
        {
            msgBox(string.Format(VM._dataContext.lang.rowsUpdated, SQLUsage.RunRawAndReturn(fixreserveSQL, SQLConnectionClass)));
            orderItemsSearch.Searching(SQLConnectionClass);
        }

        private void ShowLogs_Click(object sender, RoutedEventArgs e)
        {
            ShowPage(new LogsW());
        }

        private void Language_Click(object sender, RoutedEventArgs e)
        {
            config.chosenLang = (string)((MenuItem)sender).Tag;
            VM._dataContext.lang = config.chosenLang == "ru" ? RU_ru.lang() : EN_us.lang();
            config.saveConig();
            ShowLang();
        }

        /// <summary>Shows a tool page in place of the main page; the page that was open before is dropped.</summary>
        private void ShowPage(Page page)
        {
            pageFromMenu = true;
            toolFrame.Navigate(page);
            toolFrame.Visibility = Visibility.Visible;
            closePageItem.Visibility = Visibility.Visible;
            mainPage.Visibility = Visibility.Collapsed;
        }

        private void ToolFrame_Navigated(object sender, NavigationEventArgs e)
        {
            while (pageFromMenu && toolFrame.CanGoBack)
            {
                toolFrame.RemoveBackEntry();
            }
            pageFromMenu = false;
        }

        private void ClosePage_Click(object sender, RoutedEventArgs e)
        {
            pageFromMenu = true;
            toolFrame.Content = null;
            toolFrame.Visibility = Visibility.Collapsed;
            closePageItem.Visibility = Visibility.Collapsed;
            mainPage.Visibility = Visibility.Visible;
        }

        private void SQLScriptsRunner_Click(object sender, RoutedEventArgs e)
        {
            ShowPage(new ClassicSearch());
        }

        private void UltimateSearch_Click(object sender, RoutedEventArgs e)
        {
            ShowPage(new UltimateSearchPage());
        }

        private void FindAndReplace_Click(object sender, RoutedEventArgs e)
        {
            ShowPage(new Windows.Search.findAndChange());
        }

        private void DatabaseItemsCount_Click(object sender, RoutedEventArgs e)
        {
            ShowPage(new Windows.GetInfoRows.getInfoDatabase());
        }
    }
}
