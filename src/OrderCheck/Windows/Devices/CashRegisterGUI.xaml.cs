/*
 * Opens a dialog for one stored device entity. It fetches the first Entities row whose id contains
 * the given text and pretty-prints that row's xml. It then picks the content page by the row's
 * type: printers and cash registers get dedicated pages built from the whole row, while scale
 * devices, an empty type and any other type fall back to the default page showing the xml. The
 * formatted xml is kept in a property so the copy button can put it on the clipboard.
 */
using OrderCheck.Methods.mainPageMethods;
using OrderCheck.Res;
using OrderCheck.Windows.Devices.devices;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using static OrderCheck.Res.braratroNames;

namespace OrderCheck.Windows.Devices {
    public partial class CashRegisterGUI : Window {
        string xml { get; set; }
        public CashRegisterGUI(string id, string name) {
            InitializeComponent();

            // The id is wrapped in LIKE wildcards and its quotes are doubled, so this is a
            // substring match and the first hit wins. If nothing matches, result is null and the
            // next line throws out of the constructor. The callers in deviceManagerGUI catch that.
            OrdersDB result = SQLUsage.GetDatabaseRAW("SELECT * FROM Entities where id like '%" + (id ?? "").Replace("'", "''") + "%';", MainWindow.SQLConnectionClass).FirstOrDefault();

            string forPrint = helpers.ToPrettyXml(result.xml, null);

            Title = name;
            xml = forPrint;

            devices.defaultDevice defUI = new devices.defaultDevice(this.xml);

            Console.WriteLine(result.type);

            switch(result.type) {
                case "":
                case "Resto.CashServer.Data.ScaleDevice":
                    mainFrame.Content = defUI;
                    break;
                case "Resto.CashServer.Data.Printer":
                    devices.Printer psNew = new devices.Printer(result);
                    mainFrame.Content = psNew;
                    break;
                case "Resto.CashServer.Data.CashRegister":
                    devices.fisqalPrinter fsNew = new devices.fisqalPrinter(result);
                    mainFrame.Content = fsNew;
                    break;
                default:
                    mainFrame.Content = defUI;
                    break;
            }

            ApplyLocalization();
        }

        private void ApplyLocalization() {
            copyXML.Content = VM._dataContext.lang.cash_CopyXml;
        }

        /// <summary>
        /// A clipboard failure is only logged, and the done message is skipped.
        /// </summary>
        private void copyXML_Click(object sender, RoutedEventArgs e) {
            try {
                Clipboard.SetDataObject(xml);
                MainWindow.msgBox(VM._dataContext.lang.done);
            } catch(Exception xe) {
                logs.Write(xe.Message, xe.StackTrace);
            }
        }
    }
}
