/*
 * Shows each distinct product of the plugin's OpenForBottling table in a grid, opens an
 * AlcoholInfo page in the side frame for the selected row, and filters by name as the user types.
 * The constructor loads the rows once into one collection, shared by the grid, the static vM and
 * listBuffer, which the search restores.
 */
using DataMatrix.net;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace OrderCheck.Windows.Alcohol
{
    /// <summary>
    /// Interaction logic for AlcoholPage.xaml
    /// </summary>
    public partial class AlcoholPage : Page
    {
        public AlcoholPage()
        {
            InitializeComponent();
            // The static flag is read by clearMarksInDatabaseWindow.makeBackUp, so resetting it
            // makes the next cleanup take a fresh backup.
            backUpCreated = false;
            vM = new alcoholVM();
            OrderCheck.Methods.mainPageMethods.helpers.CheckConnection(MainWindow._databasePath);
            var items = SQLUsage.GetAlcoholItems("SELECT Name, ProductId FROM OpenForBottling GROUP BY Name, ProductId", MainWindow.SQLConnectionClass);
            AlcoholPage.vM.itemsList = items;
            mainGrid.ItemsSource = items;
            listBuffer = items;
        }

        public static alcoholVM vM { get; set; }
        public static bool backUpCreated { get; set; }

        private void DataGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                mainFrame.Content = null;
                // Clearing the content and removing the back entry keeps earlier info pages out of
                // the frame's history.
                mainFrame.NavigationService.RemoveBackEntry();
                var onePosition = (DataGrid)sender;
                var page = new AlcoholInfo(onePosition.SelectedItem as OpenForBottling);
                mainFrame.Content = page;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message + '\r' + ex.StackTrace);
            }
        }

        ObservableCollection<OpenForBottling> listBuffer { get; set; }

        private void searchBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                // Filtering needs two characters and matches anywhere in Name ignoring case: "vo"
                // keeps "Vodka"; one character or none shows the full list.
                if (searchBox.Text.Length > 1)
                {
                    var result = listBuffer.Where(x => x.Name.ToLower().Contains(searchBox.Text.ToLower()));
                    mainGrid.ItemsSource = result;
                    return;
                }
                else
                    mainGrid.ItemsSource = listBuffer;
            }
            catch { }
        }
    }
}
