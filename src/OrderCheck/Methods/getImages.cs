/*
 * Loads every row of the Images table as imageData holding a decoded bitmap, the raw bytes and the
 * size in megabytes. Progress is reported through VM._dataContext.reportMax and reportCurrent
 * while a report grid is shown. startGetImages drives the run, returns the items ordered largest
 * first, then hides the grid and resets the progress values. startingSerach reads ids from the
 * table query and fetches each image's bytes with a separate query in loadImage.
 */
using OrderCheck.Windows.Images;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Media.Imaging;
using static OrderCheck.MainWindow;

namespace OrderCheck.Methods
{
    class getImages
    {
        public async static System.Threading.Tasks.Task<IOrderedEnumerable<imageData>> startGetImages()
        {
            VM._dataContext.reportGridView = System.Windows.Visibility.Visible;
            List<imageData> l = await startingSerach();
            IOrderedEnumerable<imageData> iod = l.OrderByDescending(x => x.size);
            VM._dataContext.reportGridView = System.Windows.Visibility.Collapsed;
            VM._dataContext.reportMax = 100;
            VM._dataContext.reportCurrent = 0;
            return iod;
        }

        public async static System.Threading.Tasks.Task<List<imageData>> startingSerach()
        {
            string sqlScript = "SELECT * FROM Images";
            List<imageData> listImages = new List<imageData>();
            System.Data.DataTable dt = await SQLUsage.PullData(sqlScript, MainWindow.SQLConnectionClass);

            // The progress maximum is the row count; reportCurrent advances only for rows that
            // load without throwing, so failures leave it short of the maximum.
            VM._dataContext.reportMax = dt.DefaultView.Count;
            foreach (System.Data.DataRowView data in dt.DefaultView)
            {
                try
                {
                    imageData tmp = new imageData();
                    // Only the first column of each row is read, as the id passed to loadImage.
                    tmp.id = data.Row.ItemArray[0].ToString();
                    await loadImage(tmp);
                    listImages.Add(tmp);
                    VM._dataContext.reportCurrent++;
                }
                catch (Exception ex)
                {
                    // A failing row is logged with its id and skipped; the remaining rows
                    // continue.
                    logs.Write(ex.Message, ex.StackTrace + data.Row.ItemArray[0]?.ToString());
                }
            }
            return listImages;
        }

        public async static System.Threading.Tasks.Task<imageData> loadImage(imageData item)
        {
            try
            {
                // The id is matched with LIKE, with single quotes doubled for the SQL literal.
                byte[] imgArray = SQLUsage.GetByteTable("SELECT Image FROM Images where id like '" + item.id?.Replace("'", "''") + "';", MainWindow.SQLConnectionClass);
                // When no bytes come back, the item keeps its default Image and size and is still
                // added to the list by the caller.
                if (imgArray != null)
                {
                    item.Image = ToImage(imgArray);
                    item.imageByte = imgArray;
                    // The float cast before dividing keeps the fraction: 524,288 bytes gives 0.5
                    // and 3,145,728 gives 3.0.
                    item.size = (float)imgArray.Length / 1024 / 1024;
                }
            }
            catch (Exception ex)
            {
                logs.Write(ex.Message, ex.StackTrace + item.id);
            }
            return item;
        }

        /// <summary>
        /// Instance method that encodes a GDI+ image as BMP into memory and reads it back as a WPF
        /// bitmap.
        /// </summary>
        public BitmapImage imgConvert(Image img)
        {
            using (var ms = new MemoryStream())
            {
                img.Save(ms, ImageFormat.Bmp);
                // The rewind is needed because Save leaves the position at the end, where
                // BitmapImage would find nothing to read.
                ms.Seek(0, SeekOrigin.Begin);
                BitmapImage image = new BitmapImage();
                image.BeginInit();
                // OnLoad makes EndInit read the whole stream, so the bitmap stays valid after the
                // using block disposes the MemoryStream.
                image.CacheOption = BitmapCacheOption.OnLoad;
                image.StreamSource = ms;
                image.EndInit();
                return image;
            }
        }

        public static BitmapImage ToImage(byte[] array)
        {
            using (var ms = new System.IO.MemoryStream(array))
            {
                BitmapImage image = new BitmapImage();
                image.BeginInit();
                image.CacheOption = BitmapCacheOption.OnLoad;
                image.StreamSource = ms;
                image.EndInit();
                return image;
            }
        }
    }
}
