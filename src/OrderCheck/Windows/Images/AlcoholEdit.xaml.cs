/*
 * Shows and edits one excise-stamp row of OpenForBottling together with the sales that used it.
 * markSaleData is the shape of one sales row from OrderSaleData. The page constructor reads the
 * row fresh by product id and stamp, lists its sales, and fills the volume boxes and two activity
 * checkboxes while loading is true. The buttons save the Volume text, delete the row, upper-case
 * the stamp or show it as a QR code, and each checkbox change writes both flags through saveCheck.
 * Save and delete call helper.makeBackup first; all writes reach only the database, so the parent
 * page needs a refresh.
 */
using System;
using System.Linq;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using OrderCheck.Methods;
using OrderCheck.Methods.mainPageMethods;
using OrderCheck.Windows.Alcohol;

namespace OrderCheck.Windows.Images
{
    public class markSaleData
    {
        public DateTime ChequeDate { get; set; }
        public string OrderId { get; set; }
        public double ClosedVolume { get; set; }
        public double CocktailsVolume { get; set; }
        public bool IsSentToServer { get; set; }
    }

    /// <summary>
    /// Логика взаимодействия для AlcoholEdit.xaml
    /// </summary>
    public partial class AlcoholEdit : Page
    {
        /// <summary>
        /// The grid row given to the constructor; its ProductId, ExciseStamp and Id select the rows
        /// each later write touches.
        /// </summary>
        OpenForBottling itemBuffer { get; set; }

        private static string EscapeSql(string value)
        {
            return value?.Replace("'", "''");
        }

        public AlcoholEdit(OpenForBottling item)
        {
            InitializeComponent();
            itemBuffer = item;
            helpers.CheckConnection(MainWindow._databasePath);
            // First throws when no row matches, so a row deleted since the list was loaded makes
            // the constructor fail.
            OpenForBottling itemBufferTEMP = SQLUsage.GetAlcohol("SELECT * FROM OpenForBottling WHERE ProductId like '" + EscapeSql(item.ProductId) + "' AND ExciseStamp like '" + EscapeSql(item.ExciseStamp) + "';", MainWindow.SQLConnectionClass).First();
            //Получаем данные о продажах в чеках
            var markSalesList = SQLUsage.GetSaleData("SELECT OrderId, ClosedVolume, CocktailsVolume, IsSentToServer, ChequeDate FROM OrderSaleData WHERE ExciseStamp LIKE '%" + EscapeSql(item.ExciseStamp) + "%' ORDER BY OrderId;", MainWindow.SQLConnectionClass);
            // Sales are matched by LIKE '%stamp%', so any sale whose stamp contains this one is
            // listed, sorted by OrderId.
            markSales.ItemsSource = markSalesList;
            
            InfoRaw.Content = $"Имя: \"{itemBufferTEMP.Name}\" Id продукта: \"{itemBufferTEMP.ProductId}\"";
            VolumeBox.Text = itemBufferTEMP.Volume.ToString();
            CoctailsVolumeBox.Text = itemBufferTEMP.CocktailsVolume.ToString();
            ClosedOrderVolumeBox.Text = itemBufferTEMP.VolumeInClosedOrder.ToString();
            loading = true;

            try
            {
                // When the row reports an error reading the flag, the box shows unchecked in red
                // with a message instead of a value.
                if (!itemBufferTEMP.IsActiveInFrontError)
                {
                    FrontBox.IsChecked = itemBufferTEMP.IsActiveInFront;
                }
                else
                {
                    FrontBox.IsChecked = false;
                    FrontBox.Foreground = new SolidColorBrush(Colors.Red);
                    FrontBox.Content = "Ошибка при получении IsActiveInFront";
                }
            }
            catch
            {
            }

            try
            {
                if (!itemBufferTEMP.IsActiveInUtmError)
                {
                    UtmBox.IsChecked = itemBufferTEMP.IsActiveInUtm;
                }
                else
                {
                    UtmBox.IsChecked = false;
                    UtmBox.Foreground = new SolidColorBrush(Colors.Red);
                    UtmBox.Content = "Ошибка при получении IsActiveInUtm";
                }
            }
            catch
            {
            }

            // Only checkbox changes after this point, made by the user, reach the database.
            loading = false;
        }
        private void SaveButton_Click(object sender, RoutedEventArgs e)
        {
            helper.makeBackup();

            // A comma decimal becomes a dot, so "0,5" is stored as '0.5'; an empty box writes null
            // instead.
            string volumeStr = VolumeBox.Text.Replace(',', '.');

            string query = $"Update OpenForBottling ";
            string update = null;
            if (volumeStr.Length >= 1)
            {
                update = $"SET Volume = '{EscapeSql(volumeStr)}' ";
                query += update;
            }
            else
            {
                update = $"SET Volume = null ";
                query += update;
            }

            string where = $"Where ProductId like '" + EscapeSql(itemBuffer.ProductId) + "' AND ExciseStamp like '" + EscapeSql(itemBuffer.ExciseStamp) + "';";

            // With VolumeBox "0,5" this reads Update OpenForBottling SET Volume = '0.5' Where
            // ProductId like ... AND ExciseStamp like ...; every row matching both patterns is
            // updated.
            string final = query + " " + where;

            helpers.CheckConnection(MainWindow._databasePath);
            SQLUsage.RunUpdate(final, MainWindow.SQLConnectionClass);

            MainWindow.msgBox("Готово. Обновите страницу блюда.", "");
        }

        private void DeleteButton_Click(object sender, RoutedEventArgs e)
        {
            var mBoxResult = MainWindow.msgBox("Вы действительно хотите удалить марку из БД?\rБудет создан бекап.", "Предупреждение", MessageBoxButton.YesNo);
            if (mBoxResult == MessageBoxResult.Yes)
            {
                helper.makeBackup();

                // Removes every row matching the product and stamp patterns, the same rows the
                // save above would update.
                string query = $"DELETE FROM OpenForBottling Where ProductId like '" + EscapeSql(itemBuffer.ProductId) + "' AND ExciseStamp like '" + EscapeSql(itemBuffer.ExciseStamp) + "';";

                helpers.CheckConnection(MainWindow._databasePath);
                SQLUsage.RunUpdate(query, MainWindow.SQLConnectionClass);

                MainWindow.msgBox("Готово. Обновите страницу блюда.", "");
            }
        }

        private void UpperCaseMarkButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Matches by Id and the exact current stamp, so only this row changes; itemBuffer
                // keeps the old stamp until the page is reopened.
                SQLUsage.RunUpdate($"UPDATE OpenForBottling SET ExciseStamp = '{EscapeSql(itemBuffer.ExciseStamp.ToUpper())}' WHERE Id = '{EscapeSql(Convert.ToString(itemBuffer.Id))}' AND ExciseStamp = '{EscapeSql(itemBuffer.ExciseStamp)}'", MainWindow.SQLConnectionClass);
                MainWindow.msgBox("Готово. Обновите страницу позиции.", "");
            }
            catch (Exception ex)
            {
                MainWindow.msgBox("Ошибка:" + ex.Message, "");
            }
        }

        private void qrClick_Click(object sender, RoutedEventArgs e)
        {
            Button b = (Button)sender;
            // The QR window gets the upper-cased stamp whatever case is stored.
            qrCodeShow qrWindow = new qrCodeShow(itemBuffer.ExciseStamp.ToUpper());
            qrWindow.Show();
        }

        //Переменная определяет в каком состоянии страница
        //Если true - данные загружаются
        /*из-за того что в методе загрузки я использую изменение чекбоксов,
         они моментально сохраняют данные в БД. Я отлавливаю это событие и если вызвано на странице,
        меняю настройки сохранения */
        bool loading = false;
        /// <summary>
        /// Writes both checkbox states together; a bool? prints as True or False, so Front checked
        /// with Utm cleared stores 'True' and 'False'.
        /// </summary>
        public void saveCheck()
        {
            if (!loading)
            {
                SQLUsage.RunUpdate($"Update OpenForBottling SET IsActiveInFront = '{FrontBox.IsChecked}', IsActiveInUtm = '{UtmBox.IsChecked}' WHERE ProductId = '{EscapeSql(itemBuffer.ProductId)}' AND ExciseStamp like '{EscapeSql(itemBuffer.ExciseStamp)}';", MainWindow.SQLConnectionClass);
                MainWindow.msgBox("Готово. Обновите страницу блюда.", "", MessageBoxButton.OK, MessageBoxImage.None, MessageBoxResult.None, MessageBoxOptions.None);
            }
        }

        private void UtmBox_Checked(object sender, RoutedEventArgs e)
        {
            saveCheck();
        }

        private void UtmBox_Unchecked(object sender, RoutedEventArgs e)
        {
            saveCheck();
        }

        private void FrontBox_Checked(object sender, RoutedEventArgs e)
        {
            saveCheck();
        }

        private void FrontBox_Unchecked(object sender, RoutedEventArgs e)
        {
            saveCheck();
        }
    }
}
