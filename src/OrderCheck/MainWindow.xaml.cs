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

        private const string DatabaseFilter = "SQL CE / SQLite (*.sdf;*.db)|*.sdf;*.db|*.*|*.*";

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
                Filter = DatabaseFilter
            };
            if (dialog.ShowDialog(this) != true)
            {
                return;
            }
            CloseConnection_Click(sender, e);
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
            dbChecks.checkBanquetOrdersWithoutReserve(SQLConnectionClass);
            dbChecks.checkOrdersInStatusClosing(SQLConnectionClass);
            // The rows were drawn while the checks' messages were shown; redraw them in their new colours.
            System.Windows.Data.CollectionViewSource.GetDefaultView(VM._dataContext.orderList)?.Refresh();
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
            OrderXml = OrderId = fixreserveSQL = VM._dataContext.orderInfo = null;
            VM._dataContext.fixReserveVisiblity = Visibility.Collapsed;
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

        private void ProductsWith_Click(object sender, RoutedEventArgs e)
        {
            ShowPage(new ProductsInfo(true));
        }

        private void ProductsWithout_Click(object sender, RoutedEventArgs e)
        {
            ShowPage(new ProductsInfo(false));
        }

        private void Users_Click(object sender, RoutedEventArgs e)
        {
            ShowPage(new usersInfo());
        }

        private void PaymentTypes_Click(object sender, RoutedEventArgs e)
        {
            ShowPage(new paymentTypesFrame());
        }

        private void Images_Click(object sender, RoutedEventArgs e)
        {
            ShowPage(new Windows.Images.ImagesPage());
        }

        /// <summary>The mark button of a dish holds the dish; its marking code is shown as a DataMatrix.</summary>
        private void MarkCode_Click(object sender, RoutedEventArgs e)
        {
            new Windows.qrCodeShow(((Dish)((Button)e.OriginalSource).Content).markCodeRAW).Show();
        }

        private void AlcoTools_Click(object sender, RoutedEventArgs e)
        {
            ShowPage(new Windows.Alcohol.AlcoholPage());
        }

        private void ClearOpenMarks_Click(object sender, RoutedEventArgs e)
        {
            ShowPage(new Windows.Alcohol.clearMarksInDatabaseWindow());
        }

        private async void FindErrors_Click(object sender, RoutedEventArgs e)
        {
            if (msgBox(VM._dataContext.lang.fixDatabaseWarning, "WARN", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
            {
                await System.Threading.Tasks.Task.Run(() => dbCheckErrors.findErrors());
            }
        }

        /// <summary>The backup database first, then the current one; the backup's banquets are copied into the current one.</summary>
        private void BanquetsTransfer_Click(object sender, RoutedEventArgs e)
        {
            msgBox(VM._dataContext.lang.banquetTransferManual);
            var backup = new OpenFileDialog { Title = VM._dataContext.lang.databaseChooseFile, Filter = DatabaseFilter };
            var current = new OpenFileDialog { Title = VM._dataContext.lang.databaseChooseFile, Filter = DatabaseFilter };
            if (backup.ShowDialog(this) != true || current.ShowDialog(this) != true)
            {
                return;
            }
            try
            {
                Windows.diagnostic.dbFixScripts.frontToolsMethods.fixReservesNew.start(current.FileName, backup.FileName);
            }
            catch (Exception ex)
            {
                logs.Write(ex.Message, ex.StackTrace);
            }
            ShowPage(new LogsW());
        }

        private void MakeLongRunning_Click(object sender, RoutedEventArgs e)
        {
            ShowPage(new Windows.diagnostic.dbFixScripts.longRunningFix.longRunningFix(OrderXml));
        }

        private void SyncFrontDiagnostic_Click(object sender, RoutedEventArgs e)
        {
            ShowPage(new SyncDiag.syncDiagnostics());
        }

        private void SyncDatabases_Click(object sender, RoutedEventArgs e)
        {
            ShowPage(new Windows.SyncTests.frontDatabaseSyncRepair());
        }

        private void DepartmentSettings_Click(object sender, RoutedEventArgs e)
        {
            ShowPage(new DepartmentSettings());
        }

        private void DevicesSettings_Click(object sender, RoutedEventArgs e)
        {
            ShowPage(new Windows.Devices.deviceManagerGUI());
        }

        private void CreateConfig_Click(object sender, RoutedEventArgs e)
        {
            ShowPage(new Windows.Devices.restoreConfig.restoreConfig());
        }

        private void InstallPatches_Click(object sender, RoutedEventArgs e)
        {
            ShowPage(new Windows.diagnostic.getPatches.getPatches());
        }

        private void CZsettings_Click(object sender, RoutedEventArgs e)
        {
            ShowPage(new offlineModeTest());
        }

        private void EventsViewer_Click(object sender, RoutedEventArgs e)
        {
            ShowPage(new Windows.EventsViewer.EventsMainPage());
        }

        private void LoyaltyLogParser_Click(object sender, RoutedEventArgs e)
        {
            ShowPage(new Windows.braratroCard5Tools.LoyaltyLogParser.LoyaltyLogParserPage());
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
