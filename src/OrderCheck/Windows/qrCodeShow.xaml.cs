/*
 * Shows a Data Matrix code for one input string and lets the user save it as a PNG file. The
 * constructor builds two forms of the input: a fully HTML-decoded one that the encoder receives,
 * and a display one in which each separator entity appears as {GS}. The encoded bitmap is kept in
 * bmpImage and the raw input in rawName for the save handler.
 */
using OrderCheck.Entity;
using System;
using System.Drawing.Imaging;
using System.IO;
using System.Web;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace OrderCheck.Windows
{
    /// <summary>
    /// Логика взаимодействия для qrCodeShow.xaml
    /// </summary>
    public partial class qrCodeShow : Window
    {
        private System.Drawing.Bitmap bmpImage { get; set; }
        private String rawName { get; set; }

        public qrCodeShow(String dish)
        {
            InitializeComponent();
            rawName = dish;
            // The code is fully decoded for encoding; "&#x1D;" becomes the real 0x1D character.
            String rawDecodeQrCode = HttpUtility.HtmlDecode(dish);
            // Replacing the entity before decoding keeps the separator visible in the text box.
            // Decoding first would turn it into an invisible control character.
            String rawNotDecodeQrCode = dish.Replace("&#x1D;", "{GS}");
            try
            {
                // Any decoding exception is swallowed, which leaves the text box showing the
                // replaced but undecoded string.
                rawNotDecodeQrCode = HttpUtility.HtmlDecode(rawNotDecodeQrCode);
            } catch (Exception)
            {

            }
            qrTextBox.Text = rawNotDecodeQrCode;
            DataMatrix.net.DmtxImageEncoder encoder = new DataMatrix.net.DmtxImageEncoder();
            System.Drawing.Bitmap dmtxImage = encoder.EncodeImage(rawDecodeQrCode);
            bmpImage = dmtxImage;
            BitmapImage image = BitmapToImageSource(dmtxImage);
            qrImage.Source = image;
        }
        /// <summary>
        /// Writes the bitmap into memory as BMP and rewinds to 0 so the decoder reads from the
        /// start. OnLoad makes WPF read the whole stream during EndInit; this matters because the
        /// using block disposes the stream when the method returns.
        /// </summary>
        public static BitmapImage BitmapToImageSource(System.Drawing.Bitmap bitmap)
        {
            using (MemoryStream memory = new MemoryStream())
            {
                bitmap.Save(memory, System.Drawing.Imaging.ImageFormat.Bmp);
                memory.Position = 0;
                BitmapImage bitmapimage = new BitmapImage();
                bitmapimage.BeginInit();
                bitmapimage.StreamSource = memory;
                bitmapimage.CacheOption = BitmapCacheOption.OnLoad;
                bitmapimage.EndInit();
                return bitmapimage;
            }
        }

        private void saveBtn_Click(object sender, RoutedEventArgs e)
        {
            // The suggested file name drops the separator entity entirely rather than replacing
            // it, so "ab&#x1D;cd" becomes "abcd".
            string qrCode = rawName.Replace("&#x1D;", "");
            Microsoft.Win32.SaveFileDialog dlg = new Microsoft.Win32.SaveFileDialog();

            // Set filter for file extension and default file extension  
            dlg.FileName = qrCode;
            dlg.DefaultExt = ".png";
            dlg.Filter = "PNG files (*.png)|*.png|All files (*.*)|*.*";

            // Display SaveFileDialog by calling ShowDialog method 
            Nullable<Boolean> result = dlg.ShowDialog();

            // Save the image to the selected file 
            if (result == true)
            {
                string filename = dlg.FileName;
                // Saves the stored encoder bitmap, not the WPF copy, and always writes PNG
                // whatever extension the user typed.
                this.bmpImage.Save(filename, ImageFormat.Png);


            }
        }

    }
}
