/*
 * Lists images with their total size and opens the picked one in a side frame. The constructor
 * makes a new imagesVM, stores it in the static vM and as DataContext, waits for
 * getImages.startGetImages() and puts the list into vM.resultSearch. It then hides the report grid
 * on VM._dataContext. Picking a row replaces mainFrame's content with an ImageInfo page.
 */
using System;
using System.Linq;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;
using Microsoft.Win32;
using System.ServiceProcess;

using OrderCheck.Methods;

namespace OrderCheck.Windows.Images
{
    /// <summary>
    /// Логика взаимодействия для ImagesPage.xaml
    /// </summary>
    public partial class ImagesPage : Page
    {
        public static imagesVM vM { get; set; }

        public ImagesPage()
        {
            InitializeComponent();
            vM = new imagesVM();
            this.DataContext = vM;

            try
            {
                // .Result blocks the constructor until the images are loaded; a failure arrives
                // wrapped in an AggregateException and is logged below.
                var imagestest = getImages.startGetImages().Result;
                //Обновляем sumLabel
                float result = imagestest.Sum(x => x.size);
                // For sizes 1.5 and 2.5 the label reads TOTAL: 4mb COUNT: 2.
                sumLabel.Content = "TOTAL: " + result.ToString() + "mb COUNT: " + imagestest.Count().ToString();
                vM.resultSearch = imagestest;
            }
            catch (Exception ex)
            {
                logs.Write(ex.Message, ex.StackTrace);
            }

            VM._dataContext.reportGridView = Visibility.Collapsed;
        }

        private void mainGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                mainFrame.Content = null;
                mainFrame.NavigationService.RemoveBackEntry();
                DataGrid g = (DataGrid)sender;
                imageData item = g.SelectedItem as imageData;
                ImageInfo infoWin = new ImageInfo(item);
                mainFrame.Content = infoWin;
            }
            catch (Exception ex)
            {
                logs.Write(ex.Message, ex.StackTrace);
            }
        }

        private async void Page_Loaded(object sender, RoutedEventArgs e)
        {
        }

        private async void Page_Initialized(object sender, EventArgs e)
        {
        }
    }
}
