/*
 * Holds plain data for users, open bottles, order lines, orders, cash registers, products, price
 * lists and raw entity rows, plus a static logger. Most holder classes keep their values as
 * strings, and several carry WPF objects (Button, Visibility, SolidColorBrush) so a view can bind
 * to each row directly. logs.Write formats a timestamped entry, echoes it to the console and
 * appends it to a per-day file under Methods.config.appDataFolder; one overload also adds it to
 * VM._dataContext.uLogs. Any exception raised while logging is printed to the console and
 * swallowed, so callers never receive one from these methods.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows;
using System.IO;
using System.Data.SqlClient;

namespace OrderCheck
{
    /// <summary>
    /// Every field is a string, so role ids and the pin are compared as text unless a caller parses
    /// them.
    /// </summary>
    public class UserDB
    {
        public string Id { get; set; }
        public string NameValue { get; set; }
        public string Pin { get; set; }
        public string MainRoleId { get; set; }
        public string MainRoleName { get; set; }
        public string CardSlip { get; set; }
    }

    /// <summary>
    /// Each IsActive flag has a paired Error flag, so a failed check can be recorded apart from an
    /// inactive result. Nothing here relates Total to the three volume fields; any consistency
    /// between them is kept by the code that fills them.
    /// </summary>
    public class OpenForBottling
    {
        /// <summary>
        /// Open bottle entity id in BRARATRO.
        /// </summary>
        public string Id { get; set; } // Открытая для розлива бутылка в BRARATRO
        public string ProductId { get; set; } // Товар открытый для розлива
        public string Name { get; set; } // Имя товара
        public string ExciseStamp { get; set; } // КМ 
        public string Ean { get; set; } // Второй код (если есть)
        public DateTime OpeningDate { get; set; } // Дата открытия бутылки
        public double Volume { get; set; } // Оставшееся количество
        public double CocktailsVolume { get; set; } // Количество выпитое в коктейлях
        public double VolumeInClosedOrder { get; set; } // Количество слитое в закрытых заказах
        public bool IsActiveInUtm { get; set; } // Активна в УТМ
        public bool IsActiveInFront { get; set; } // Активна на Фронте
        public bool IsActiveInUtmError { get; set; } //Ошибка проверки активности в УТМ
        public bool IsActiveInFrontError { get; set; } //Ошибка проверки активности на Фронте
        public double Total { get; set; } //Общий объем который был в бутылке
    }

    /// <summary>
    /// Carries the same three volume values as OpenForBottling, without the bottle's identity or
    /// status flags.
    /// </summary>
    public class VolumeList
    {
        public double Volume { get; set; } // Оставшееся количество
        public double CocktailsVolume { get; set; } // Количество выпитое в коктейлях
        public double VolumeInClosedOrder { get; set; } // Количество слитое в закрытых заказах
    }

    /// <summary>
    /// One order line ready for display: amounts and prices stay as text, markCode is a per-row
    /// Button for the marking code, markCodeRAW keeps the raw code, and markCodeBtnVisible decides
    /// whether that button is shown.
    /// </summary>
    public class Dish
    {
        public string type { get; set; }
        public string Name { get; set; }
        public string deleted { get; set; }
        public string Amount { get; set; }

        public string itemCode { get; set; }
        public string fixedPrice { get; set; }
        public string SalePrice { get; set; }
        public string HasMark { get; set; }
        public Button markCode { get; set; }
        public string markCodeRAW { set; get; }
        public Visibility markCodeBtnVisible { get; set; }

        public string itemId { get; set; }
    }

    /// <summary>
    /// Display row for an order; each row holds its own language model, Button and SolidColorBrush,
    /// so rows can be styled and acted on individually, while times, number and status stay as
    /// strings.
    /// </summary>
    public class OrdersInfo
    {
        public OrderCheck.language.langModel lang { get; set; }
        public string type { get; set; }
        public string openTime { get; set; }

        public string number { get; set; }

        public string status { get; set; }
        public Button btn { get; set; }


        public string waiter { get; set; }
        public string id { get; set; }
        public System.Windows.Media.SolidColorBrush brush { get; set; }

    }

    public class CashRegister
    {
        public string Number { get; set; }
        public string openDate { get; set; }
        public string name { get; set; }
        public string ffd { get; set; }
        public string id { get; set; }
        public string cafeSessionId { get; set; }
        public string CashierMode { get; set; }
    }


    public class Product
    {
        public string id { get; set; }
        public string Name { get; set; }
        public string article { get; set; }
        public string itemCode { get; set; }
        public string type { get; set; }
        public string deleted { get; set; }
        public string salePrice { get; set; }
    }


    /// <summary>
    /// Every column is a string, including flags and numeric ones such as Revision, Position and
    /// SalePrice, so ordering on them is textual: "10" sorts before "9" unless the value is parsed
    /// first.
    /// </summary>
    public class productDB
    {
        public string Id { get; set; }
        public string Revision { get; set; }
        public string Deleted { get; set; }
        public string NameValue { get; set; }
        public string NameResourceId { get; set; }
        public string ParentId { get; set; }
        public string Color { get; set; }
        public string FontColor { get; set; }
        public string Position { get; set; }
        public string Num { get; set; }
        public string ImageId { get; set; }
        public string FastCode { get; set; }
        public string PrechequePrintable { get; set; }
        public string ChequePrintable { get; set; }
        public string Type { get; set; }
        public string ItemCategory { get; set; }
        public string TransferType { get; set; }
        public string TaxCategory { get; set; }
        public string CookingPlaceType { get; set; }
        public string CookWithMainDish { get; set; }
        public string Category { get; set; }
        public string UseBalanceForSell { get; set; }
        public string UseBalanceForInventory { get; set; }
        public string MeasuringUnit { get; set; }
        public string ExpirationTime { get; set; }
        public string Description { get; set; }
        public string PrintOnAdd { get; set; }
        public string FullName { get; set; }
        public string FullNameEnglish { get; set; }
        public string DescriptionEnglish { get; set; }
        public string KitchenName { get; set; }
        public string AmountIndependentOfParentAmount { get; set; }
        public string AccountingCategory { get; set; }
        public string SalePrice { get; set; }
        public string CanSetOpenPrice { get; set; }
        public string DefaultCourse { get; set; }
        public string OuterEconomicActivityNomenclatureCode { get; set; }
        public string CanChangeCookedDishAmount { get; set; }
        public string IsIncludedInMenuDefault { get; set; }
        public string IsFlyerProgram { get; set; }
        public string IsForPurchase { get; set; }
        public string InvoiceSupplier { get; set; }
        public string UnitWeight { get; set; }
        public string IsCalculatedUnitWeight { get; set; }
        public string Scale { get; set; }
        public string ModifierSchema { get; set; }
        public string itemCode { get; set; }
    }


    /// <summary>
    /// Despite their names, IntervalsString and CategoriesWithNonBaseMenuInclusionString hold
    /// parsed objects, and PricesByCategoriesString is a list of per-category id, price and name
    /// entries; Price, DateFrom and DateTo stay as text.
    /// </summary>
    public class PriceListDB
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string Price { get; set; }
        public string IsIncludedInMenu { get; set; }
        public string DateFrom { get; set; }
        public string DateTo { get; set; }
        public PriceListsIntervalsDB IntervalsString { get; set; }

        public List<PricesByCategoriesStringDB> PricesByCategoriesString
        { get; set; }

        public CategoriesWithNonBaseMenuInclusionStringDB CategoriesWithNonBaseMenuInclusionString { get; set; }
        public List<string> days { get; set; }
    }

    public class CategoriesWithNonBaseMenuInclusionStringDB
    {
        public List<string> id { get; set; }
    }

    public class PricesByCategoriesStringDB
    {
        public string id { get; set; }
        public string price { get; set; }
        public string name { get; set; }
    }

    /// <summary>
    /// from and to stay as strings; days holds the listed day values as text.
    /// </summary>
    public class PriceListsIntervalsDB
    {
        public string from { get; set; }
        public string to { get; set; }
        public List<string> days { get; set; }
    }

    /// <summary>
    /// One row of the Entities table as returned by SQLUsage.GetDatabase in DepartmentSettings: the
    /// entity's type string, its id and its raw XML body. It carries any entity type, for example
    /// groups and the cafe setup entity.
    /// </summary>
    public class OrdersDB
    {
        public string type { get; set; }
        public string id { get; set; }
        public string xml { get; set; }
    }
    /// <summary>
    /// Keeps no file open between calls; the log path is rebuilt on every write.
    /// </summary>
    public class logs
    {

        public static string logsBuffer { get; set; }

        /// <summary>
        /// Path of the file written by the latest call; reassigned each time, so it follows the
        /// current day.
        /// </summary>
        internal static string ErrorLogFile { get; set; }

        /// <summary>
        /// Sends one entry to the console, to VM._dataContext.uLogs and to the day's log file. For
        /// example, Write("Saved") prints "[stamp] Saved" and appends "[stamp] Saved " plus a
        /// newline to the file, the trailing space coming from the empty trace slot in the format
        /// string.
        /// </summary>
        public static void Write(string message, string trace = "")
        {
            // Any exception, including the one thrown when trace is null or the folder cannot be
            // written, is printed to the console and swallowed.
            try
            {
                // The console and uLogs stamp uses this fixed day.month.year pattern, while the
                // file stamp below comes from DateTime.Now.ToString(), which follows the current
                // culture, so the two can differ in format.
                string head = DateTime.Now.ToString("[dd.MM.yyyy HH:mm:ss] ");

                string why = null;
                // A trace of one character counts as no trace, both here and in the file branch
                // below.
                if (trace.Length > 1)
                {
                    why = "\r" + trace;
                }

                string fullMessage = head + message + why;

                Console.WriteLine(fullMessage);

                // The carriage return keeps successive entries on separate lines of the
                // accumulated text.
                VM._dataContext.uLogs += fullMessage + "\r";

              
                // Logs live in orderCheck\Logs beneath the configured app data folder; the folder
                // is created the first time it is missing.
                string mainLogFolder = Methods.config.appDataFolder + @"\orderCheck\Logs\";

                if (!Directory.Exists(mainLogFolder))
                {
                    Directory.CreateDirectory(mainLogFolder);
                }

                // The name carries a two-digit day, month and year, so each calendar day gets its
                // own file and all entries from that day accumulate in it.
                ErrorLogFile = mainLogFolder + "full" + DateTime.Now.ToString("_ddMMyy") + ".log";



              


                if (trace.Length < 2)
                {
                    trace = null;
                }
                else
                {
                    trace = "\r" + trace;
                }

                string writeFile = string.Format("[{0}] {1} {2}", DateTime.Now.ToString(), message, trace);
                // Two appends, first the entry and then a line break; each call opens, appends to
                // and closes the file.
                File.AppendAllText(ErrorLogFile, writeFile);
                File.AppendAllText(ErrorLogFile, Environment.NewLine);
            }
            catch (Exception ex) { Console.WriteLine(ex.Message.ToString()); }
        }

        /// <summary>
        /// Formats and writes the console line and the daily file exactly like the first overload,
        /// but adds nothing to VM._dataContext.uLogs.
        /// </summary>
        public static void Write(string message, bool onlyText, string trace = "")
        {
            try
            {
                string head = DateTime.Now.ToString("[dd.MM.yyyy HH:mm:ss] ");

                string why = null;
                if (trace.Length > 1)
                {
                    why = "\r" + trace;
                }


                Console.WriteLine(head + message + why);




                string mainLogFolder = Methods.config.appDataFolder + @"\orderCheck\Logs\";

                if (!Directory.Exists(mainLogFolder))
                {
                    Directory.CreateDirectory(mainLogFolder);
                }

                ErrorLogFile = mainLogFolder + "full" + DateTime.Now.ToString("_ddMMyy") + ".log";

              


                if (trace.Length < 2)
                {
                    trace = null;
                }
                else
                {
                    trace = "\r" + trace;
                }

                string writeFile = string.Format("[{0}] {1} {2}", DateTime.Now.ToString(), message, trace);
                File.AppendAllText(ErrorLogFile, writeFile);
                File.AppendAllText(ErrorLogFile, Environment.NewLine);
            }
            catch (Exception ex) { Console.WriteLine(ex.Message.ToString()); }




        }




    }

}
