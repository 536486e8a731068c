/*
 * Shows the details of one payment type: id and type from the database row, a formatted copy of
 * its raw XML, and values read from that XML into text boxes and check boxes. A toggle button
 * shows or hides the XML panel.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;

namespace OrderCheck {
    /// <summary>
    /// Логика взаимодействия для paymentType.xaml
    /// </summary>
    public partial class paymentType : System.Windows.Controls.Page {
        public paymentType(paymentTypeClass.r typeInfo) {
            InitializeComponent();
            idBox.Text = typeInfo.Id;
            typeBox.Text = typeInfo.Type;

            // The formatted text is only for display; the fields below are parsed from the
            // unformatted typeInfo.Xml.
            string formattedXml = MainWindow.FormatXml(typeInfo.Xml);
            xmlBox.Text = formattedXml;

            ParseAndFillData(typeInfo.Xml);
        }
        private void btnToggleXml_Click(object sender, RoutedEventArgs e) {
            // Switches the panel between Visible and Collapsed; the button text alternates between
            // "show source XML" and "hide XML", and its colour changes with it.
            if (xmlGrid.Visibility == Visibility.Visible) {
                xmlGrid.Visibility = Visibility.Collapsed;
                btnToggleXml.Content = "Показать исходный XML";
                btnToggleXml.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#007ACC"));
            } else {
                xmlGrid.Visibility = Visibility.Visible;
                btnToggleXml.Content = "Скрыть XML";
                btnToggleXml.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#555555"));
            }
        }

        private void ParseAndFillData(string xmlString) {
            try {
                // Values are read directly from the XML here, not from the deserialized properties
                // of typeInfo.
                XElement root = XElement.Parse(xmlString);

                // The name is the text of name/val; if either element is missing, the placeholder
                // is shown.
                string rawName = root.Element("name")?.Element("val")?.Value;
                nameBox.Text = rawName != null ? rawName : "<Не указано или недоступно>";

                string rawGroup = root.Element("paymentGroup")?.Value;
                groupBox.Text = rawGroup != null ? rawGroup : "<Без группы>";

                // A missing flag element reads as unchecked.
                chkPrintCheque.IsChecked = ParseBool(root.Element("printCheque")?.Value);
                chkPrintNonFiscal.IsChecked = ParseBool(root.Element("printNonFiscalCheque")?.Value);
                chkCombinable.IsChecked = ParseBool(root.Element("combinable")?.Value);
                chkCanDisplayChange.IsChecked = ParseBool(root.Element("canDisplayChange")?.Value);
                chkSetExactSum.IsChecked = ParseBool(root.Element("setExactSum")?.Value);
                chkProcessAsDiscount.IsChecked = ParseBool(root.Element("processAsDiscount")?.Value);
                chkFiscalizeAsDiscount.IsChecked = ParseBool(root.Element("fiscalizeAsDiscount")?.Value);

            } catch (Exception) {
                // On a parse error only the name box shows the error text; boxes filled before the
                // failure keep their values.
                nameBox.Text = "Ошибка чтения данных из XML";
            }
        }

        // Вспомогательный метод, так как в ресте иногда все идет в 0 и 1 вместо true/false
        private bool ParseBool(string val) {
            // Empty or missing input gives false, and "true" or "False" parse in any letter case.
            // "1" gives true, while "0" or any other text gives false.
            if (string.IsNullOrWhiteSpace(val)) return false;
            if (bool.TryParse(val, out bool result)) return result;
            return val == "1" || val.ToLower() == "true";
        }
    }
}
