/*
 * Builds a detail page for one product from its database row. The constructor fills the page in
 * three separate try blocks: the product data, the image, and the marking flag. A failed lookup in
 * one block leaves the others in place. loadItems writes the name, price and item code boxes,
 * appends one text block per price list to PriceListsBox, and then calls getSales, which appends
 * the sale places after them. The static helpers build SQL text with escapeSql around each id,
 * query through MainWindow.SQLConnectionClass, and read values out of XML stored in the Entities
 * table.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Controls;
using static OrderCheck.MainWindow;
using System.Xml.Linq;
using System.Drawing;
using System.Collections.ObjectModel;
using System.Windows.Media.Imaging;
using System.Xml;
using System.Windows;
using OrderCheck.Methods;
using OrderCheck.Methods.mainPageMethods;

namespace OrderCheck
{
    /// <summary>
    /// Логика взаимодействия для ProductInfo.xaml
    /// </summary>
    public partial class ProductInfo : System.Windows.Controls.Page
    {
        /// <summary>
        /// Item code resolved by loadItems through getItemCode; stays null if loadItems throws
        /// before reaching it.
        /// </summary>
        public string itemCode;
        /// <summary>
        /// Price lists the product appears in, set by loadItems from getPriceListInfo.
        /// </summary>
        public ObservableCollection<PriceListDB> itemPriceList;

        public ProductInfo(productDB item)
        {
            // A null item skips all setup, including InitializeComponent, so the page is left
            // empty.
            if (item != null)
            {
                InitializeComponent();
                // Hidden until loadImage actually receives image bytes, so a product without an
                // image shows no empty frame.
                imageGrid.Visibility = Visibility.Collapsed;
                try
                {
                    loadItems(item);
                }
                catch (Exception) { }
                try
                {
                    loadImage(item);
                }
                catch (Exception) { }

                var lang = OrderCheck.VM._dataContext.lang;
                nameLabel.Content = lang.name;
                priceLabel.Content = lang.storePrice;
                priceListsLabel.Content = lang.priceLists;
                itemCodeLabel.Content = lang.itemCode;
                deletedLabel.Content = lang.deleted;
                try
                {
                    // Shows the text from checkIsMarkedProduct: the entity's isMarked value,
                    // "false" for a short code, or an empty string after a failure.
                    checkAlco.Content = checkIsMarkedProduct(item.Id);
                }
                catch (Exception) { }
            }
        }

        private static string escapeSql(string value)
        {
            // Doubles each single quote so the value stays inside the quoted SQL literal, e.g. a'b
            // becomes a''b; null passes through as null.
            return value == null ? null : value.Replace("'", "''");
        }

        public Dictionary<string, string> getSalePlaces(string dishId)
        {
            // LIKE with % on both sides matches any ProductId that contains dishId, not only equal
            // ones; the Entities rows of the matched sections are returned.
            ObservableCollection<OrdersDB> salePlaces = SQLUsage.GetDatabaseRAW($"SELECT * FROM Entities WHERE id IN (SELECT RestaurantSectionId FROM ProductsExcludedSections WHERE ProductId LIKE '%{escapeSql(dishId)}%');", MainWindow.SQLConnectionClass);
            Dictionary<string, string> result = new Dictionary<string, string>();

            if(salePlaces != null && salePlaces.Count > 0)
            {
                foreach (var item in salePlaces)
                {
                    string name = GetNameValue(item.xml);
                    // Dictionary.Add throws on a repeated id; the exception goes up through
                    // getSales and loadItems to the constructor's catch.
                    result.Add(item.id, name);
                }
            }

            return result;
        }

        /// <summary>
        /// Returns the text of the val child of the first name element at any depth, e.g.
        /// &lt;r&gt;&lt;name&gt;&lt;val&gt;Bar&lt;/val&gt;&lt;/name&gt;&lt;/r&gt; gives Bar; null,
        /// empty or unparsable input ends in the catch and also gives null.
        /// </summary>
        public string GetNameValue(string xmlString)
        {
            try
            {
                // Парсинг XML-строки
                XDocument doc = XDocument.Parse(xmlString);

                // Поиск всех узлов с именем "name"
                var nameElements = doc.Descendants("name");

                // Извлечение значения из первого узла "name"
                var firstNameElement = nameElements.FirstOrDefault();

                if (firstNameElement != null)
                {
                    var valElement = firstNameElement.Element("val");
                    if (valElement != null)
                    {
                        return valElement.Value;
                    }
                }

                // Если значение не найдено, возвращаем null
                return null;
            }
            catch (Exception ex)
            {
                // Обработка ошибок при парсинге XML
                Console.WriteLine("Ошибка при парсинге XML: " + ex.Message);
                return null;
            }
        }

        public void loadImage(productDB item)
        {
            try
            {
                // The image row is found by the product's ImageId; any exception is written to
                // logs and the image grid stays collapsed.
                byte[] img = SQLUsage.GetByteTable("SELECT Image FROM Images where id like '"+escapeSql(item.ImageId)+"';", MainWindow.SQLConnectionClass);
                if(img != null)
                {
                    var tmp = ToImage(img);
                    // Bytes are turned into mebibytes by dividing by 1024 twice, e.g. 524288 bytes
                    // gives 0.5.
                    float imageSize = (img.Length / 1024f)/1024f;
                    imageSizeLabel.Content = "Image size: "+imageSize.ToString() + "mb";
                    imgFrame.Source = tmp;
                    imageGrid.Visibility = Visibility.Visible;
                }
            }
            catch(Exception ex) { logs.Write(ex.Message, ex.StackTrace); }
        }

        /// <summary>
        /// Re-encodes a GDI+ image as BMP in memory and loads it into a BitmapImage; the stream is
        /// rewound first because Save leaves its position at the end.
        /// </summary>
        public BitmapImage imgConvert(System.Drawing.Image img)
        {
            using (var memory = new MemoryStream())
            {
                img.Save(memory, System.Drawing.Imaging.ImageFormat.Bmp);
                memory.Seek(0, System.IO.SeekOrigin.Begin);

                var image = new BitmapImage();
                image.BeginInit();
                // OnLoad decodes the whole image during EndInit, so the BitmapImage keeps working
                // after the using block disposes the stream.
                image.CacheOption = BitmapCacheOption.OnLoad;
                image.StreamSource = memory;
                image.EndInit();


                return image;
            }
        }

        /// <summary>
        /// Decodes raw image bytes the same way as imgConvert, without the BMP re-encoding step;
        /// loadImage uses this one.
        /// </summary>
        public BitmapImage ToImage(byte[] array)
        {
            using (var ms = new System.IO.MemoryStream(array))
            {
                var image = new BitmapImage();
                image.BeginInit();
                image.CacheOption = BitmapCacheOption.OnLoad;
                image.StreamSource = ms;
                image.EndInit();


                return image;
            }
        }

        public System.Drawing.Image byteArrayToImage(byte[] bytesArr)
        {
            using (MemoryStream memstr = new MemoryStream(bytesArr))
            {
                System.Drawing.Image img = System.Drawing.Image.FromStream(memstr);
                return img;
            }
        }

        public System.Drawing.Bitmap stringToImage(string inputString)
        {
            // The string's UTF-16 code units are used as the image bytes, two bytes per character.
            byte[] imageBytes = Encoding.Unicode.GetBytes(inputString);
            using (MemoryStream ms = new MemoryStream(imageBytes))
            {
                System.Drawing.Bitmap image = new System.Drawing.Bitmap(ms);
                return image;
            }
        }

        public void loadItems(productDB item)
        {
            // ProductXML is bound to a one-element collection holding only this product.
            ObservableCollection<productDB> products = new ObservableCollection<productDB>();
            products.Add(item);
            ProductXML.ItemsSource = products;
            itemCode = getItemCode(item.Id, true);
            itemPriceList = getPriceListInfo(item.Id);
            ProductNameBox.Text = item.NameValue;
            // Extra names are appended only when longer than one character, e.g. NameValue Tea,
            // FullName Green tea and the rest empty gives Tea // Green tea.
            if (item.FullName.Length > 1) ProductNameBox.Text = ProductNameBox.Text + " // "+item.FullName;
            if (item.FullNameEnglish.Length > 1) ProductNameBox.Text = ProductNameBox.Text + " // " + item.FullNameEnglish;
            if (item.KitchenName.Length > 1) ProductNameBox.Text = ProductNameBox.Text + " // " + item.KitchenName;
            StorePriceBox.Text = item.SalePrice;
            itemCodeBox.Text = itemCode;
            deleteBox.Text = item.Deleted;
            Console.WriteLine("itemPriceList.Count: " + itemPriceList.Count);
            if (itemPriceList != null && itemPriceList.Count > 0)
            {
                foreach (PriceListDB file in itemPriceList)
                {
                    // Each price list entry is appended after the one before it.
                    PriceListsBox.Text += $"Name: {file.Name} | Included In Menu: {file.IsIncludedInMenu} | Price: {file.Price}\rFrom: {file.DateFrom} | To: {file.DateTo} | Id: {file.Id}";
                    // An interval block is written only when the price list has a start time. Days
                    // are joined with commas, e.g. Mon and Tue become Mon, Tue. An empty day list
                    // appends nothing because days stays null.
                    if(file.IntervalsString.from != null)
                    {
                        PriceListsBox.Text += $"\rIntervals > \rTime from: {file.IntervalsString.from} | Time to: {file.IntervalsString.to} | On days: ";
                        string days = null;
                        foreach (string d in file.IntervalsString.days)
                        {
                            if(days == null) { days = d; }
                            else { days = days + ", " + d; }
                        }
                        PriceListsBox.Text += days;
                    }

                    // Per-category prices follow, one line per category.
                    if(file.PricesByCategoriesString.Count >= 1)
                    {
                        PriceListsBox.Text += "\rCategories > ";
                        foreach (var prices in file.PricesByCategoriesString)
                        {
                            PriceListsBox.Text += $"\rName: {prices.name} | Price: {prices.price} | id: {prices.id}";
                        }
                    }

                    // The id list is checked for null before it is counted; each id is turned into
                    // a readable name through GetSectionName.
                    if (file.CategoriesWithNonBaseMenuInclusionString.id != null && file.CategoriesWithNonBaseMenuInclusionString.id.Count >= 1)
                    {
                        PriceListsBox.Text += "\r\rNot enabled categories > ";
                        foreach (var category in file.CategoriesWithNonBaseMenuInclusionString.id)
                        {
                            string names = Windows.Departments.GUI.scripts.GetSectionName(category);
                            PriceListsBox.Text += $"\rName: {names} | id: {category}";
                        }
                    }
                    // A blank line separates this price list from the next one or from the sale
                    // places.
                    PriceListsBox.Text += "\r\r";
                }
            }
            // Sale places are appended once, after the price lists or when there are none.
            getSales(item.Id);
        }

        /// <summary>
        /// Appends one id and name line per sale place found by getSalePlaces, or a single
        /// not-found line when the dictionary is empty; both texts are given in English and
        /// Russian.
        /// </summary>
        public void getSales(string dishId)
        {
            var result = getSalePlaces(dishId);
            if (result != null && result.Count > 0)
            {
                PriceListsBox.Text += "Sale places / Точки продаж:\r";
                
                foreach (var item in result)
                {
                    PriceListsBox.Text += $"id: {item.Key} name: {item.Value}\r";
                }
            }
            else
            {
                PriceListsBox.Text += "Sale places not found / Точки продаж не найдены.\r";
            }
        }

        /// <summary>
        /// With loadItemCode false no query runs and the literal text null is returned instead of a
        /// code.
        /// </summary>
        public static string getItemCode(string dish, bool loadItemCode = true)
        {
            if (loadItemCode)
            {
                return getItemCodeV2(dish);
            }
            else
            {
                return "null";
            }
        }

        /// <summary>
        /// Looks up the Entities row of the product's ItemCategory and reads the code element under
        /// its root r. A root with another name matches nothing and keeps the empty string. Any
        /// exception, such as a missing code element, returns whatever was set before it.
        /// </summary>
        public static string getItemCodeV2(string dish)
        {
            string itemCode = "";
            try
            {
                string entityCat = SQLUsage.GetDataTable($"SELECT xml from Entities where id in (SELECT ItemCategory FROM Products where id like '{escapeSql(dish)}');", MainWindow.SQLConnectionClass);
                if (!string.IsNullOrEmpty(entityCat))
                {
                    foreach (XmlNode file in helpers.xmlFormat(entityCat).DocumentElement.SelectNodes("/r"))
                    {
                        itemCode = file["code"].InnerText;
                    }
                }
            }
            catch { }

            return itemCode;
        }

        /// <summary>
        /// Finds the MenuChangeDocuments rows that have an item for this product and lets
        /// GetPriceLists build the entries; on an exception the empty collection created first is
        /// returned.
        /// </summary>
        public static ObservableCollection<PriceListDB> getPriceListInfo(string dish)
        {
            ObservableCollection<PriceListDB> result = new ObservableCollection<PriceListDB>();
            try
            {
                string SQLcommand = $"SELECT * FROM MenuChangeDocuments WHERE id IN (SELECT DocumentId FROM MenuChangeDocumentItems where Product like '{escapeSql(dish)}');";
                helpers.CheckConnection(_databasePath);
                result = SQLUsage.GetPriceLists(SQLcommand, dish, MainWindow.SQLConnectionClass);
            }
            catch { }
            return result;
        }

        /// <summary>
        /// Turns each order XML node into a Dish appended to the passed list, which is also
        /// returned. The dish child holds the product id, and amount and fixedPrice are optional,
        /// with a missing one only logged. Name and sale price come from two separate Products
        /// queries.
        /// </summary>
        public static List<Dish> getItems(XmlNodeList child, SQLConnectionClass searchConnection, List<Dish> dishes, string deleted)
        {
            foreach (XmlNode file in child)
            {
                Dish dish = new Dish();
                dish.deleted = deleted;
                // A node without a dish child throws here, and the exception leaves getItems
                // because this read is outside any try.
                string Dies = file["dish"].InnerText;
                try
                {
                    string amount = file["amount"].InnerText;
                    dish.Amount = amount;
                }
                catch(Exception ex) { Console.WriteLine(ex.Message + "\r" + ex.StackTrace); }
                try
                {
                    dish.fixedPrice = file["fixedPrice"].InnerText;
                }
                catch (Exception ex) { Console.WriteLine(ex.Message + "\r" + ex.StackTrace); }
                string itemName = SQLUsage.GetDataTable($"SELECT NameValue FROM Products where id like '{escapeSql(Dies)}'", MainWindow.SQLConnectionClass);
                dish.Name = itemName;
                string mark = "";
                // HasMark is set to an empty string for every dish.
                dish.HasMark = mark;
                string itemPrice = SQLUsage.GetDataTable($"SELECT SalePrice FROM Products where id like '{escapeSql(Dies)}'", MainWindow.SQLConnectionClass);
                dish.SalePrice = itemPrice;
                // A non-empty mark code gives the dish a visible button whose content is the dish
                // itself; otherwise the button is collapsed.
                string markCode = Search.checkMark(file);
                if (!string.IsNullOrEmpty(markCode))
                {
                    dish.markCodeRAW = markCode;
                    Button mCode = new Button();
                    mCode.Content = dish;
                    dish.markCodeBtnVisible = Visibility.Visible;
                    dish.markCode = mCode;
                }
                else
                {
                    dish.markCodeBtnVisible = Visibility.Collapsed;
                }
                dishes.Add(dish);
            }
            return dishes;
        }

        /// <summary>
        /// Reads the product's OuterEconomicActivityNomenclatureCode, uses it as an Entities id,
        /// and returns that entity's isMarked text. A code of four characters or fewer returns
        /// "false" without a second query. An exception returns whatever was set before it, usually
        /// the empty string.
        /// </summary>
        public static string checkIsMarkedProduct(string dish)
        {
            string result = "";
            try
            {
                string ruler = SQLUsage.RunAndReturn($"SELECT OuterEconomicActivityNomenclatureCode from Products where id = '{escapeSql(dish)}';", MainWindow.SQLConnectionClass);
                if (ruler.Length > 4)
                {
                    if (!string.IsNullOrEmpty(ruler))
                    {
                        foreach (XmlNode file in helpers.xmlFormat(SQLUsage.getText($"SELECT xml from Entities where id LIKE '{escapeSql(ruler)}';", MainWindow.SQLConnectionClass)).DocumentElement.SelectNodes("/r"))
                        {
                            result = file["isMarked"].InnerText;
                        }
                    }
                }
                else
                {
                    result = "false";
                }
            }
            catch (Exception ex) { Console.WriteLine(ex.Message + "\r" + ex.StackTrace); }

            return result;
        }
    }

}
