/*
 * Runs two consistency queries against the front database and colours the matching rows in
 * VM._dataContext.orderList. Common orders whose XML carries a reserveId with no row in reserves
 * turn red, and orders whose XML status is CLOSING turn blue. The first check then offers to run
 * dbCheckErrors.findErrors off the UI thread; the second shows a warning. Both swallow every
 * exception silently.
 */
using OrderCheck.Windows.diagnostic;
using System;
using System.Collections.ObjectModel;
using System.Linq;

namespace OrderCheck.Methods
{
    class dbChecks
    {
        public async static void checkBanquetOrdersWithoutReserve(SQLConnectionClass sqlConnection)
        {
            try
            {
                // Matches common orders that reference a reservation in their XML but whose id is
                // absent from reserves.orderid.
                ObservableCollection<OrdersDB> list =
                    SQLUsage.GetDatabase("SELECT * FROM [FrontEntities] where xml like '%<reserveId>%' and type = 'Resto.CashServer.Data.Orders.CommonOrder' and id not in (select orderid from reserves)", sqlConnection);

                if (list != null && list.Count > 0)
                {
                    foreach (OrdersDB el in list)
                    {
                        System.Windows.Media.SolidColorBrush color = System.Windows.Media.Brushes.Red;
                        // Each result is found by id in the already loaded orderList, and setting
                        // its brush is what marks it in the UI.
                        VM._dataContext.orderList.FirstOrDefault(x => x.id == el.id).brush = color;
                    }
                    if (MainWindow.msgBox("Данное действие проверит БД на ошибки, и исправит их.\rThis action will check the database for errors and fix them.", "WARN", System.Windows.MessageBoxButton.YesNo) == System.Windows.MessageBoxResult.Yes)
                    {
                        // findErrors runs on a thread-pool thread so the window stays responsive;
                        // because the method is async void, callers cannot await its completion.
                        await System.Threading.Tasks.Task.Run(() => dbCheckErrors.findErrors());
                    }
                }
            }
            catch
            {

            }
        }

        public static void checkOrdersInStatusClosing(SQLConnectionClass sqlConnection)
        {
            try
            {
                ObservableCollection<OrdersDB> list =
                    SQLUsage.GetDatabase("SELECT * FROM [FrontEntities] where xml like '%<status>CLOSING</status>%'", sqlConnection);

                if (list != null && list.Count > 0)
                {
                    foreach (OrdersDB el in list)
                    {
                        System.Windows.Media.SolidColorBrush color = System.Windows.Media.Brushes.Blue;
                        VM._dataContext.orderList.FirstOrDefault(x => x.id == el.id).brush = color;
                    }
                    // Shown once per call, after all rows are coloured, however many there are.
                    MainWindow.msgBox(VM._dataContext.lang.orderWithClosingStatus, "WARN", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Warning, System.Windows.MessageBoxResult.OK, System.Windows.MessageBoxOptions.DefaultDesktopOnly);
                }
            }
            catch
            {

            }
        }
    }
}
