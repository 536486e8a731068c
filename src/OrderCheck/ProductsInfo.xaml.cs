/*
 * Lists every product in a grid, filters it by search text, and shows the selected product's
 * details in a frame. The constructor starts getAllProducts, which loads all Products rows on a
 * worker thread while a progressChange object moves the progress bar and label. The full list is
 * kept in allProducts. SearchBox_TextChanged filters that list in memory without new queries, and
 * ProductsGrid_SelectionChanged builds a fresh ProductInfo page for each selection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Controls;
using static OrderCheck.MainWindow;
using System.Collections.ObjectModel;
using System.Windows;
using OrderCheck.Methods;
using System.Collections;
using OrderCheck.Methods.mainPageMethods;

namespace OrderCheck
{
    /// <summary>
    /// Логика взаимодействия для ProductsInfo.xaml
    /// </summary>
    public partial class ProductsInfo : System.Windows.Controls.Page
    {
        /// <summary>
        /// Whether the item codes are loaded, as the constructor is asked.
        /// </summary>
        private bool loadIC;

        public ProductsInfo(bool loadItemCode)
        {
            InitializeComponent();
            loadIC = loadItemCode;
            // Without item codes the column is hidden, and the same flag tells GetDatabaseProducts
            // whether to load them.
            if (!loadItemCode)
            {
                itemCodeGrid.Visibility = Visibility.Collapsed;
            }
            // getAllProducts is async void, so the constructor goes on to set the headers while
            // products are still loading.
            getAllProducts(loadItemCode);

            var lang = OrderCheck.VM._dataContext.lang;
            itemCodeGrid.Header = lang.itemCode;
            articleGrid.Header = lang.article;
            nameGrid.Header = lang.name;
        }

        public ObservableCollection<productDB> allProducts { get; set; }
        public async void getAllProducts(bool loadItemCode)
        {
            try
            {
                // Built here on the UI thread so the Progress callbacks run there while the query
                // runs on a worker thread.
                var progressList = progressChange.Generate(progressLoadProducts, progressTotal);
                string sql = "SELECT * FROM Products;";
                reportGrid.Visibility = Visibility.Visible;
                var results = await Task.Run(() => SQLUsage.GetDatabaseProducts(sql, progressList, loadItemCode, MainWindow.SQLConnectionClass));
                reportGrid.Visibility = Visibility.Collapsed;
                allProducts = results;
                ProductsGrid.ItemsSource = results;
            }
            catch(Exception ex) { logs.Write(ex.Message, ex.StackTrace); }
        }

        private void SearchBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                // Filtering starts at three characters: tea filters the list, while te shows the
                // full list again.
                if (SearchBox.Text.Length > 2)
                {
                    IList realResults = new List<productDB>();

                    foreach (productDB item in allProducts)
                    {
                        if (item != null)
                        {
                            var ss = (productDB)item;
                            // Case-insensitive substring match over five text fields; a product is
                            // kept if any field contains the search text.
                            if (ss.NameValue.ToLower().Contains(SearchBox.Text.ToLower())
                                || ss.FullName.ToLower().Contains(SearchBox.Text.ToLower())
                                || ss.FullNameEnglish.ToLower().Contains(SearchBox.Text.ToLower())
                                || ss.KitchenName.ToLower().Contains(SearchBox.Text.ToLower())
                                || ss.Num.ToLower().Contains(SearchBox.Text.ToLower())
                                )
                            {
                                realResults.Add(ss);
                            }
                        }
                    }

                    ProductsGrid.ItemsSource = realResults;
                }
                else
                {
                    ProductsGrid.ItemsSource = allProducts;
                }
            }
            catch (Exception ex)
            {
                // Any failure ends here, including allProducts still being null while the load
                // runs, and the grid is emptied.
                logs.Write(ex.Message + "\r" + ex.StackTrace, "");
                ProductsGrid.ItemsSource = new List<Product>();
            }

        }

        private void DataGridRow_MouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {

        }

        private void ProductsGrid_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            try
            {
                ProductFrame.Content = null;
                // Removing the back entry keeps the frame's navigation journal from growing with
                // each selection.
                ProductFrame.NavigationService.RemoveBackEntry();
                var selectedItem = (sender as DataGrid).SelectedItem;
                var item = selectedItem as productDB;
                // A cleared selection gives a null item, for which ProductInfo loads nothing.
                ProductInfo page = new ProductInfo(item);
                ProductFrame.Content = page;
            }
            catch (Exception ex) { Console.WriteLine(ex.Message + "\r" + ex.StackTrace); }

        }
    }

    /// <summary>
    /// Groups three Progress reporters for the product loader: status text, current value and
    /// maximum.
    /// </summary>
    public class progressChange
    {
        public System.Progress<string> name { get; set; }
        public System.Progress<int> progress { get; set; }
        public System.Progress<int> max { get; set; }

        /// <summary>
        /// Must run on the UI thread: each Progress captures the current synchronization context
        /// when created and posts its handler there, so the handlers can set control properties
        /// directly.
        /// </summary>
        public static progressChange Generate(System.Windows.Controls.ProgressBar progressLoadProducts, System.Windows.Controls.Label progressTotal)
        {
            // Прогрессбар и лейбл
            progressChange prg = new progressChange() { name = new System.Progress<string>(), progress = new System.Progress<int>(), max = new System.Progress<int>() };
            prg.progress.ProgressChanged += (p, value) =>
            {
                progressLoadProducts.Value = value;
            };
            prg.name.ProgressChanged += (n, vm_name) =>
            {
                progressTotal.Content = vm_name;
            };
            prg.max.ProgressChanged += (m, maximum) =>
            {
                progressLoadProducts.Maximum = maximum;
            };
            return prg;
        }
    }
}
