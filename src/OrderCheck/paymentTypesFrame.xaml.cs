/*
 * Loads payment type records from the entities table, deserializes each stored XML into
 * paymentTypeClass.r and lists them in paymentGrid, with deleted ones marked by strikethrough.
 * Selecting a row opens a paymentType detail page for it in the paymentInfo frame.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.ServiceProcess;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.TextFormatting;
using System.Xml.Serialization;

namespace OrderCheck {
    /// <summary>
    /// Логика взаимодействия для paymentTypesFrame.xaml
    /// </summary>
    public partial class paymentTypesFrame : Page {
        public paymentTypesFrame() {
            InitializeComponent();

            // The query and all deserialization run synchronously, so the constructor returns only
            // after every record is loaded.
            List<paymentTypeClass.r> paymentTypesUpdated = getPaymentTypes();
            paymentGrid.ItemsSource = paymentTypesUpdated;
        }

        public static List<paymentTypeClass.r> getPaymentTypes() {
            // Both LIKE patterns must match, so the type text has to contain both substrings.
            var QueryOrders = SQLUsage.GetDatabaseRAW("select * from entities where type like '%Resto.CashServer.PaymentSystem%' and type like '%PaymentType%';", MainWindow.SQLConnectionClass);

            List<paymentTypeClass.r> types = new List<paymentTypeClass.r>();

            // A row that fails inside the loop is logged and skipped, and the rest still load.
            foreach (var xmlRaw in QueryOrders) {
                try {
                    // Null means the XML could not be deserialized, and that row is left out.
                    paymentTypeClass.r model = DeserializeObject(xmlRaw.xml);

                    if (model != null) {
                        // The two branches differ only in deletedBrush, so deleted types are kept
                        // in the list as well.
                        if (model.deleted == false) {
                            model.Xml = xmlRaw.xml;
                            model.Id = xmlRaw.id;
                            model.Type = xmlRaw.type;
                            // When val is null and resId is "x", the name shows "x". A missing
                            // name element throws here, and the catch drops the row.
                            if (model.name.val == null && model.name.resId != null){
                                model.name.val = model.name.resId;
                            }

                            types.Add(model);
                        } else if (model.deleted == true) {
                            model.Xml = xmlRaw.xml;
                            model.Id = xmlRaw.id;
                            model.Type = xmlRaw.type;
                            if (model.name.val == null && model.name.resId != null) {
                                model.name.val = model.name.resId;
                            }
                            // The strikethrough marks the type as deleted in the grid.
                            model.deletedBrush = System.Windows.TextDecorations.Strikethrough;

                            types.Add(model);
                        }
                    }
                } catch (Exception ex) {
                    logs.Write(ex.Message, ex.StackTrace);
                }
            }
            return types;
        }

        public static paymentTypeClass.r DeserializeObject(string xml) {
            try {
                // A new serializer is built on every call; the root must be an element named r
                // with no namespace, otherwise Deserialize throws and null is returned.
                XmlSerializer deserializer = new XmlSerializer(typeof(paymentTypeClass.r));
                paymentTypeClass.r result;

                using (TextReader reader = new StringReader(xml)) {
                    result = (paymentTypeClass.r)deserializer.Deserialize(reader);
                }

                return result;
            } catch (Exception ex) {
                logs.Write(ex.Message, ex.StackTrace);
                // Callers must check for null, because failures are not rethrown.
                return null;
            }
        }

        private void paymentGrid_SelectionChanged(object sender, SelectionChangedEventArgs e) {
            if (sender is DataGrid source) {
                object item = source.SelectedItem;
                try {
                    if (item != null) {
                        // The detail page receives the same object, including the Xml, Id and Type
                        // set by getPaymentTypes.
                        paymentType pageType = new paymentType(item as paymentTypeClass.r);
                        // Replacing Content discards the previous detail page.
                        paymentInfo.Content = pageType;
                    }
                } catch (Exception exc) {
                    Console.WriteLine(exc.Message + "\r" + exc.StackTrace);
                }
            }
        }

        private void paymentGrid_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e) {
        }
    }
}
