/*
 * Shows one picture from an imageData record with a text line giving its size in mb, its id and
 * its byte count; imageData holds those four values.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using Microsoft.Win32;
using System.ServiceProcess;

using OrderCheck.Methods;


namespace OrderCheck.Windows.Images
{
    /// <summary>
    /// Логика взаимодействия для ImageInfo.xaml
    /// </summary>
    public partial class ImageInfo : Page
    {
        public ImageInfo(imageData image)
        {
            InitializeComponent();
            mainImage.Source = image.Image;
            // Reads imageByte.Length, so a record without bytes makes this constructor throw.
            InfoBox.Text = "INFO - ImageSize(mb): " + image.size.ToString() + "// ImageId: " + image.id + " " +
                "// ImageBytes: " + image.imageByte.Length.ToString();
        }
    }

    public class imageData
    {
        public string id { get; set; }
        public float size { get; set; }
        public BitmapImage Image { get; set; }
        public byte[] imageByte { get; set; }
    }
}
