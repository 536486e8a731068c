/*
 * A WPF page that builds, but does not run, an SQL INSERT for a long-running operation record. The
 * constructor fills the order XML box and an instruction text. start_Click checks the three text
 * inputs and passes them, with a fresh GUID, to OperationBuilder.CreateLongRunningOperation. It
 * then shows and logs the resulting statement.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Data.SqlClient;
using System.Web.UI.WebControls;
using System.Text.RegularExpressions;

namespace OrderCheck.Windows.diagnostic.dbFixScripts.longRunningFix
{
    /// <summary>
    /// Interaction logic for longRunningFix.xaml
    /// </summary>
    public partial class longRunningFix : Page
    {
        /// <summary>
        /// Holds the XML given to the constructor. start_Click reads the text box instead, so edits
        /// made in the box are what get used.
        /// </summary>
        string orderXML { get; set; }
        public longRunningFix(string xml)
        {
            InitializeComponent();
            orderXML = xml;
            orderXMLBox.Text = orderXML;
            descriptionBox.Text = "Эксперементальный метод по починке \"Невозможно закрыть фискализированый заказ: не найден чек оплаты\".\r\n" +
                "Обязательно делайте бекапы перед выполнением скриптов в БД!\r\n" +
                "Необходимо, взять только xml ChequeTask и следующий после него CashRegisterResult. И вставить в соответствующие поля. \r\n" +
                "Где искать ChequeTask описано в БЗ 628.\r\n" +
                "xml заказа подставляется автоматически из открытого заказа.\r\n" +
                "Метод только создает скрипт, для добавления недостающей записи в БД для закрытия заказа, но не выполняет его.";
        }

        private void start_Click(object sender, RoutedEventArgs e)
        {
            // Cleared first so messages from an earlier click do not mix in; each failed check
            // then appends its own line.
            longRunningResult.Text = "";
            string xml = orderXMLBox.Text;
            string ChequeTask = this.ChequeTask.Text;
            string CashRegisterResult = this.CashRegisterResult.Text;
            bool result = true;
            // All three checks run even after one fails, so the user sees every problem at once.
            // The name checks are case-insensitive, so a paste containing 'chequetask' passes the
            // ChequeTask check.
            if (String.IsNullOrEmpty(xml) || xml.Length < 5)
            {
                longRunningResult.Text += "Не верный xml заказа\r";
                result = false;
            }
            if (String.IsNullOrEmpty(ChequeTask) || ChequeTask.Length < 5 || !ChequeTask.ToLower().Contains("ChequeTask".ToLower()))
            {
                longRunningResult.Text += "Не верный ChequeTask\r";
                result = false;
            }
            if (String.IsNullOrEmpty(CashRegisterResult) || CashRegisterResult.Length < 5 || !CashRegisterResult.ToLower().Contains("CashRegisterResult".ToLower()))
            {
                longRunningResult.Text += "Не верный CashRegisterResult\r";
                result = false;
            }
            if (result)
            {
                // Cleared again so validation text never appears ahead of the script.
                longRunningResult.Text = "";
                try
                {
                    // The GUID is handed to the builder and reused, upper-cased, as the Id value
                    // in the script.
                    string guidId = Guid.NewGuid().ToString();
                    string xmlResult = OperationBuilder.CreateLongRunningOperation(xml, ChequeTask, CashRegisterResult, guidId);
                    // The builder reports bad input through a result starting with ERROR; any
                    // other result is taken as the XML to insert.
                    if (xmlResult.StartsWith("ERROR"))
                    {
                        longRunningResult.Text = "Не корректные данные xml!";
                    }
                    else
                    {
                        // The GUID and the xml are quote-escaped, so a single quote keeps the
                        // generated statement intact. The script is only displayed and logged,
                        // never run.
                        string result2 = "INSERT INTO [FrontEntities] ([Id],[Type],[Xml]) VALUES ('" + guidId.Replace("'", "''").ToUpper() + "','Resto.CashServer.Data.LongRunningOperations.LongRunningOperation','" + xmlResult.Replace("'", "''") + "');";
                        longRunningResult.Text = result2;
                        logs.Write(result2);
                    }
                }
                catch (System.Exception xa)
                {
                    // A thrown exception shows its message and stack trace in the result box, and
                    // nothing is logged in that case.
                    longRunningResult.Text = "Ошибочка: " + xa.Message + "\r" + xa.StackTrace;
                }
            }
            else
            {
                // Appended after the individual check messages, as a closing line.
                longRunningResult.Text += "Ошибка, првоерьте и исправьте\r";
            }
        }

        /// <summary>
        /// Strips the C0 control characters that XML 1.0 forbids while keeping tab, line feed and
        /// carriage return; null or empty input is returned as is. For example, 'a\x01b' becomes
        /// 'ab'.
        /// </summary>
        private static string SanitizeXml(string xml)
        {
            if (string.IsNullOrEmpty(xml))
            {
                return xml;
            }

            return Regex.Replace(xml, @"[\x00-\x08\x0B\x0C\x0E-\x1F]", "");
        }
    }
}
