/*
 * Shows every OpenForBottling row whose ProductId matches the chosen grid row, with totals of
 * their volumes, and lets the user inspect, filter and purge them. The constructor loads the rows
 * once. It keeps that one collection as the grid source, as listBuffer for search and purge, and
 * in the static listItems, and Calculate then fills the four total boxes. Picking a row hides the
 * purge button and opens an AlcoholEdit page for it in mainFrame. The purge handler deletes fully
 * used rows after a backup. It then reloads the rows by pageProductId and rebuilds the grid, both
 * lists and the totals.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Navigation;
using OrderCheck.Methods;
using OrderCheck.Methods.mainPageMethods;
using OrderCheck.Windows.Images;

namespace OrderCheck.Windows.Alcohol
{
    /// <summary>
    /// Логика взаимодействия для AlcoholInfo.xaml
    /// </summary>
    public partial class AlcoholInfo : Page
    {
        /// <summary>
        /// Static, so it holds the list of the last AlcoholInfo page created, not
        /// necessarily this one.
        /// </summary>
        public static ObservableCollection<OpenForBottling> listItems { get; set; }
        /// <summary>
        /// Static like listItems, so each new page overwrites it; pageProductId below keeps this
        /// page's own id for the reload after a purge.
        /// </summary>
        public static string ProductId { get; set; }
        private string pageProductId;

        /// <summary>
        /// Doubles each single quote so the value can sit inside a quoted SQL literal, e.g. a'b
        /// becomes a''b; null stays null.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value?.Replace("'", "''");
        }

        /// <summary>
        /// Показать информацию о марках для позиции
        /// </summary>
        /// <param name="item">Строка из грида</param>
        public AlcoholInfo(OpenForBottling item)
        {
            InitializeComponent();
            helpers.CheckConnection(MainWindow._databasePath);

            // LIKE with no added wildcards, so rows match the item's ProductId itself unless that
            // id holds % or _.
            ObservableCollection<OpenForBottling> alcList = SQLUsage.GetAlcohol("SELECT * FROM OpenForBottling WHERE ProductId like '" + EscapeSql(item.ProductId) + "';", MainWindow.SQLConnectionClass);

            ProductId = item.ProductId;
            pageProductId = item.ProductId;

            idBox.Text = item.ProductId;
            nameBox.Text = item.Name;

            StampsGrid.ItemsSource = alcList;
            listItems = alcList;
            // Search swaps only the grid source, so listBuffer stays the full loaded list for
            // later searches and purges.
            listBuffer = alcList;

            Calculate(alcList);
        }

        /// <summary>
        /// Подсчитать Объем открытых бутылок и их объем
        /// </summary>
        /// <param name="list">Список открытых бутылок</param>
        private void Calculate(ObservableCollection<OpenForBottling> list)
        {
            try
            {
                // An empty list sets every total to 0.
                if (list.Count >= 1)
                {
                    // The three volumes of each row are first copied into a VolumeList. If reading
                    // a property throws, the error is printed, that field is left unset, and the
                    // row is still summed.
                    List<VolumeList> buff = new List<VolumeList>();

                    //строка из открытых бутылок - объем - объем коктейлей
                    foreach (var x in list)
                    {
                        VolumeList itemBuff = new VolumeList();

                        double defVolume = 0;
                        try
                        {
                            defVolume = x.Volume;
                            itemBuff.Volume = defVolume;
                        }
                        catch (Exception parea)
                        {
                            Console.WriteLine("PARSE " + parea.Message);
                        }

                        double cocktailVolume = 0;
                        try
                        {
                            cocktailVolume = x.CocktailsVolume;
                            itemBuff.CocktailsVolume = cocktailVolume;
                        }
                        catch (Exception parea)
                        {
                            Console.WriteLine("PARSE " + parea.Message);
                        }

                        double volumeInClosedBuffer = 0;
                        try
                        {
                            volumeInClosedBuffer = x.VolumeInClosedOrder;
                            itemBuff.VolumeInClosedOrder = volumeInClosedBuffer;
                        }
                        catch (Exception parea)
                        {
                            Console.WriteLine("PARSE " + parea.Message);
                        }

                        buff.Add(itemBuff);
                    }

                    double totalVolume = 0;
                    double totalCocktailVolume = 0;
                    double totalVolumeInClosedOrder = 0;

                    double clsBuff = 0;


                    // For two rows with Volume 10 and 20, CocktailsVolume 3 and 4 and
                    // VolumeInClosedOrder 1 and 2, the totals are 30, 7 and 3, and clsBuff is 7 +
                    // 3 = 10.
                    foreach (var x in buff)
                    {
                        try
                        {
                            totalVolume += x.Volume;
                        }
                        catch (Exception exceptionBuffer)
                        {
                            Console.WriteLine(exceptionBuffer.Message + "\r" + exceptionBuffer.StackTrace);
                        }

                        try
                        {
                            totalCocktailVolume += x.CocktailsVolume;
                            clsBuff += x.CocktailsVolume;
                        }
                        catch (Exception exceptionBuffer)
                        {
                            Console.WriteLine(exceptionBuffer.Message + "\r" + exceptionBuffer.StackTrace);
                        }

                        try
                        {
                            totalVolumeInClosedOrder += x.VolumeInClosedOrder;
                            clsBuff += x.VolumeInClosedOrder;
                        }
                        catch (Exception exceptionBuffer)
                        {
                            Console.WriteLine(exceptionBuffer.Message + "\r" + exceptionBuffer.StackTrace);
                        }
                    }
                    TotalCocktailsVolumeBox.Text = totalCocktailVolume.ToString();
                    // The open box shows cocktail volume plus closed-order volume (clsBuff), not
                    // the Volume total.
                    TotalOpenBox.Text = clsBuff.ToString();
                    TotalVolumeInClosedOrderBox.Text = totalVolumeInClosedOrder.ToString();
                    //Всего собрано
                    TotalVolumeBox.Text = totalVolume.ToString();

                }
                else
                {
                    TotalCocktailsVolumeBox.Text = TotalOpenBox.Text = TotalVolumeInClosedOrderBox.Text = TotalVolumeBox.Text = "0";
                }
            }
            catch (Exception ex)
            {
                // Any failure, including a null list, is logged and the boxes keep their earlier
                // text.
                logs.Write(ex.Message, ex.StackTrace);
            }
        }


        //Изменение DataGrid при выборе строки
        private void StampsGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // Once a row is opened, the purge button stays hidden for the life of this page,
                // since nothing here shows it again.
                clearOldMarks.Visibility = Visibility.Collapsed;
                mainFrame.Visibility = Visibility.Visible;
                // Clearing the frame and dropping its back entry keeps the frame from building a
                // back history of edit pages as rows are picked.
                mainFrame.Content = null;
                mainFrame.NavigationService.RemoveBackEntry();
                DataGrid g = (DataGrid)sender;
                OpenForBottling item = g.SelectedItem as OpenForBottling;
                // If the selection was cleared, item is null and the AlcoholEdit constructor
                // throws on item.ProductId; the catch below only logs it.
                AlcoholEdit alcEdit = new AlcoholEdit(item);
                mainFrame.Content = alcEdit;
            }
            catch (Exception ex)
            {
                logs.Write(ex.Message, ex.StackTrace);
            }
        }

        private ObservableCollection<OpenForBottling> listBuffer { get; set; }

        private void SearchBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                //перезагрузить табличку
                if (SearchBox.Text.Length > 1)
                {
                    // Case-insensitive substring match on ExciseStamp, e.g. typing "ab" keeps
                    // stamps containing AB or ab. The query is lazy, so the grid sees listBuffer
                    // as it is when the grid enumerates it.
                    var result = listBuffer.Where(x => x.ExciseStamp.ToLower().Contains(SearchBox.Text.ToLower()));
                    StampsGrid.ItemsSource = result;
                }
                else
                {
                    // One character or an empty box shows the whole list again.
                    StampsGrid.ItemsSource = listBuffer;
                }
            }
            catch (Exception ex)
            {
                logs.Write(ex.Message, ex.StackTrace);
            }
        }

        private void clearOldMarks_Click(object sender, RoutedEventArgs e)
        {
            bool next = false;
            // AlcoholPage.backUpCreated is shared across pages: once a backup exists, later purges
            // run without asking.
            if (AlcoholPage.backUpCreated)
            {
                next = true;
            }
            else
            {
                var mbox = MainWindow.msgBox("Внимание!\r\rДанное действие удалит все марки из БД которые были списаны на 100%.\r\rПри заведении задачи в партнерскую поддержку, необходимо прикладывать бекапы до удаления (утилита создает автоматически).\r\rПродолжить?", "Внимание!", MessageBoxButton.YesNo);

                if (mbox == MessageBoxResult.Yes)
                {
                    next = true;
                }
            }

            if (next)
            {
                // Purges work on listBuffer, the full loaded list, not on a search-filtered view.
                // Rows are chosen by exact equality of Total and Volume, so Total 0.7 with Volume
                // 0.7 is deleted and Total 0.69 with Volume 0.7 is kept.
                var start = listBuffer;
                Console.WriteLine("Before items count: " + start.Count().ToString());

                try
                {
                    //Отбираем список записей которые будем удалять
                    var listCleared = start.Where(x => x.Total == x.Volume).ToList();
                    Console.WriteLine("Delete items count: " + listCleared.Count().ToString());

                    //Создаем бекап
                    if (!AlcoholPage.backUpCreated)
                    {
                        // A result of "ERROR" leaves the flag false, which skips the deletes
                        // below; any other result counts as a backup made.
                        var resultOperation = helper.makeBackup();
                        if (resultOperation == "ERROR")
                        {
                            MainWindow.msgBox("Ошибка при создании бекапа, операция остановлена");
                            AlcoholPage.backUpCreated = false;
                        }
                        else
                        {
                            AlcoholPage.backUpCreated = true;
                        }
                    }

                    if (AlcoholPage.backUpCreated)
                    {
                        //Удаляем записи с марками
                        var itemsFull = listCleared;
                        int countError = 0;
                        int countSuccess = 0;
                        foreach (var x in itemsFull)
                        {
                            try
                            {
                                // Each row is deleted on its own by Id, so one failing row only
                                // raises countError and the rest still run.
                                string query = $"DELETE FROM OpenForBottling WHERE Id like '{EscapeSql(Convert.ToString(x.Id))}';";
                                Console.WriteLine(query);
                                Console.WriteLine(SQLUsage.RunRawAndReturn(query, MainWindow.SQLConnectionClass));
                                countSuccess++;
                            }
                            catch
                            {
                                countError++;
                            }
                        }

                        // Reloaded from the database after deleting, and the page's lists and
                        // totals follow the reloaded rows.
                        ObservableCollection<OpenForBottling> alcList = SQLUsage.GetAlcohol("SELECT * FROM OpenForBottling WHERE ProductId like '" + EscapeSql(pageProductId) + "';", MainWindow.SQLConnectionClass);
                        StampsGrid.ItemsSource = alcList;
                        // The static list is replaced only while it is still this page's list, so
                        // a newer page's listItems is not overwritten.
                        if (listItems == listBuffer)
                        {
                            listItems = alcList;
                        }
                        listBuffer = alcList;
                        Calculate(alcList);

                        MainWindow.msgBox("Успешно удалено " + countSuccess.ToString() + " записей из БД. Ошибок - " + countError.ToString());
                    }
                }
                catch
                {
                }
            }
        }
    }
}
