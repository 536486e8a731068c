/*
 * Fills a WPF settings page for one printer from the XML held in an OrdersDB item. The constructor
 * parses that XML to choose the layout: the driver's cls attribute decides between sticker fields
 * and the tape-width field and whether DPI is shown, and settings/portType decides which
 * connection fields appear and in which grid rows. Only after that layout is set does
 * printerXMLParser parse the same XML again to copy port, address, code page and page settings
 * into the boxes. ApplyLocalization then fills labels and headers from the current language model.
 * Most missing elements are caught and leave a default or an unchanged box.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.Windows;
using System.Windows.Controls;
using System.Collections;
using System.Xml.Linq;
using OrderCheck.language;
namespace OrderCheck.Windows.Devices.devices
{
    /// <summary>
    /// Логика взаимодействия для Printer.xaml
    /// </summary>
    public partial class Printer : Page
    {
        /// <summary>
        /// Throws if item.xml is not well-formed XML, since this Parse call sits outside any try
        /// and every later step relies on xDocument.
        /// </summary>
        public Printer(OrdersDB item)
        {
            InitializeComponent();

            XDocument xDocument = XDocument.Parse(item.xml);
            string printerConnectionType = "";
            try
            {
                // When settings/portType is absent, FirstOrDefault returns null and reading Value
                // throws, so the catch falls back to the Windows printer layout; a present value
                // that matches no case in the later switch leaves every connection button
                // unchecked and the connection fields untouched.
                printerConnectionType = xDocument.Root.Elements("settings").Elements("portType").FirstOrDefault().Value.ToString();
            }
            catch
            {
                printerConnectionType = "WIN";
            }
            string driverType = "";
            try
            {
                // Reads the cls attribute of the driver element; when either is missing the
                // exception is swallowed and driverType stays empty, which skips the switch below.
                driverType = xDocument.Root.Elements("driver").Attributes("cls").FirstOrDefault().Value.ToString();
            }
            catch (Exception) { }

            bool isSticker = false;
            bool needDPI = false;
            // Any driver name not listed, and an empty one, keeps both flags false, so the page
            // shows the tape-width field and hides DPI; ZebraEplDriver, for example, sets both
            // flags and shows stickerGrid with the DPI box, while BP21PrinterDriver shows
            // stickerGrid without DPI.
            if (!string.IsNullOrEmpty(driverType))
            {
                switch (driverType)
                {
                    case "CheckwayDriver":
                        isSticker = false;
                        needDPI = false; break;
                    case "CitizenCTSxxxDriver":
                        isSticker = false;
                        needDPI = false; break;
                    case "ComstarDriver":
                        isSticker = false;
                        needDPI = false; break;
                    case "EpsonT88Driver":
                        isSticker = false;
                        needDPI = false; break;
                    case "EpsonTMU220Driver":
                        isSticker = false;
                        needDPI = false; break;
                    case "EpsonTMU295Driver":
                        isSticker = false;
                        needDPI = false; break;
                    case "EscPosPrinterDriver":
                        isSticker = false;
                        needDPI = false; break;
                    case "PoscenterDriver":
                        isSticker = false;
                        needDPI = false; break;
                    case "PosiflexDriver":
                        isSticker = false;
                        needDPI = false; break;
                    case "SPrintTM200Driver":
                        isSticker = false;
                        needDPI = false; break;
                    case "SPrintTM200SimpleDriver":
                        isSticker = false;
                        needDPI = false; break;
                    case "SMxxxDriver":
                        isSticker = false;
                        needDPI = false; break;
                    case "TSPxxxDriver":
                        isSticker = false;
                        needDPI = false; break;
                    case "WindowsPrinterDriver":
                        isSticker = false;
                        needDPI = false; break;
                    case "ZebraEplDriver":
                        isSticker = true;
                        needDPI = true; break;
                    case "BP21PrinterDriver":
                        isSticker = true;
                        needDPI = false; break;
                    case "BP41PrinterDriver":
                        isSticker = true;
                        needDPI = false; break;
                    case "AtolPrinterDriver":
                        isSticker = false;
                        needDPI = false; break;
                    case "TsplPrinterDriver":
                        isSticker = true;
                        needDPI = true; break;
                    case "Zpl2PrinterDriver":
                        isSticker = true;
                        needDPI = true; break;
                    case "Shtrih600Driver":
                        isSticker = false;
                        needDPI = false; break;
                    case "Shtrih700Driver":
                        isSticker = false;
                        needDPI = false; break;
                }



            }

            // The sticker grid and the tape-width grid are shown one at a time; the connection
            // switch below only moves tapeWidthGrid between rows and never changes its visibility,
            // so this choice stands.
            if (isSticker)
            {
                stickerGrid.Visibility = Visibility.Visible;
                tapeWidthGrid.Visibility = Visibility.Collapsed;
            }
            else
            {
                stickerGrid.Visibility = Visibility.Collapsed;
                tapeWidthGrid.Visibility = Visibility.Visible;
            }

            if (needDPI)
            {
                dpiBox.Visibility = Visibility.Visible;
                dpiLabel.Visibility = Visibility.Visible;
            }
            else
            {
                dpiBox.Visibility = Visibility.Collapsed;
                dpiLabel.Visibility = Visibility.Collapsed;
            }
            try
            {
                // Takes the first val under friendlyName; when it is missing the box shows the
                // literal text BUG.
                NameBox.Text = xDocument.Root.Elements("friendlyName").Elements("val").FirstOrDefault().Value.ToString();
            }
            catch
            {
                NameBox.Text = "BUG";
            }
            bool spooler = false;
            try
            {
                // Convert.ToBoolean accepts only true or false text, case-insensitively; any other
                // text throws FormatException and, like a missing element, leaves spooler false.
                spooler = Convert.ToBoolean(xDocument.Root.Elements("settings").Elements("spoolerEnabled").FirstOrDefault().Value.ToString());
            }
            catch { }
            // When the spooler is on, the ping interval and expiry duration are read without a
            // try, so a configuration with spoolerEnabled true but either element missing makes
            // the constructor throw.
            if (spooler)
            {
                spullerEnabledGrid.Visibility = Visibility.Visible;
                requestIntervalBox.Text = xDocument.Root.Elements("settings").Elements("spoolerPingInterval").FirstOrDefault().Value.ToString();
                maxTimeBox.Text = xDocument.Root.Elements("settings").Elements("spoolerTaskExpiryDuration").FirstOrDefault().Value.ToString();
                enableSpullerBox.IsChecked = true;
            }
            else
            {
                spullerEnabledGrid.Visibility = Visibility.Collapsed;
                enableSpullerBox.IsChecked = false;

            }




            try
            {
                // The tab is made visible first and collapsed again if either bell or pulse is
                // missing; because both reads share one try, a bell value already read is
                // overwritten with NULL when only pulse is absent.
                printerCommandsTab.Visibility = Visibility.Visible;
                bellBox.Text = xDocument.Root.Elements("settings").Elements("rawCommandSettings").Elements("bell").FirstOrDefault().Value.ToString();
                pulseBox.Text = xDocument.Root.Elements("settings").Elements("rawCommandSettings").Elements("pulse").FirstOrDefault().Value.ToString();
            }
            catch
            {
                printerCommandsTab.Visibility = Visibility.Collapsed;
                bellBox.Text = "NULL";
                pulseBox.Text = "NULL";
            }


            // Each case checks its connection button, shows only the fields that type uses and
            // renumbers Grid.Row so the visible fields fill the top rows in a fixed order, with
            // the collapsed ones moved to the later rows; for COM, for example, port number lands
            // in row 0, speed in 1, flow control in 2, code page in 3, tapeWidthGrid in 4 and the
            // spooler option in 5.
            switch (printerConnectionType)
            {

                case "LPT":
                    {
                        lptBtn.IsChecked = true;
                        portNumberGrid.Visibility = Visibility.Visible;
                        portNumberGrid.SetValue(Grid.RowProperty, 0);
                        codePageGrid.Visibility = Visibility.Visible;
                        codePageGrid.SetValue(Grid.RowProperty, 1);
                        tapeWidthGrid.SetValue(Grid.RowProperty, 2);
                        comSpeedGrid.Visibility = Visibility.Collapsed;
                        comSpeedGrid.SetValue(Grid.RowProperty, 3);
                        controlFlowGrid.Visibility = Visibility.Collapsed;
                        controlFlowGrid.SetValue(Grid.RowProperty, 4);
                        ipAdressGrid.Visibility = Visibility.Collapsed;
                        ipAdressGrid.SetValue(Grid.RowProperty, 5);
                        nameWindowsPrinterGrid.Visibility = Visibility.Collapsed;
                        nameWindowsPrinterGrid.SetValue(Grid.RowProperty, 6);
                        // LPT is the only connection type that hides the spooler option; COM, TCP
                        // and WIN all show it.
                        spullerGrid.Visibility = Visibility.Collapsed;
                        spullerGrid.SetValue(Grid.RowProperty, 7);
                    }
                    break;
                case "COM":
                    {
                        comBtn.IsChecked = true;
                        portNumberGrid.Visibility = Visibility.Visible;
                        portNumberGrid.SetValue(Grid.RowProperty, 0);
                        comSpeedGrid.Visibility = Visibility.Visible;
                        comSpeedGrid.SetValue(Grid.RowProperty, 1);
                        controlFlowGrid.Visibility = Visibility.Visible;
                        controlFlowGrid.SetValue(Grid.RowProperty, 2);
                        codePageGrid.Visibility = Visibility.Visible;
                        codePageGrid.SetValue(Grid.RowProperty, 3);
                        tapeWidthGrid.SetValue(Grid.RowProperty, 4);
                        spullerGrid.Visibility = Visibility.Visible;
                        spullerGrid.SetValue(Grid.RowProperty, 5);
                        ipAdressGrid.Visibility = Visibility.Collapsed;
                        ipAdressGrid.SetValue(Grid.RowProperty, 6);
                        nameWindowsPrinterGrid.Visibility = Visibility.Collapsed;
                        nameWindowsPrinterGrid.SetValue(Grid.RowProperty, 7);
                    }
                    break;
                case "TCP":
                    {
                        // TCP shows both the port number and the IP address, placing the address
                        // directly below the port.
                        tcpBtn.IsChecked = true;
                        portNumberGrid.Visibility = Visibility.Visible;
                        portNumberGrid.SetValue(Grid.RowProperty, 0);
                        ipAdressGrid.Visibility = Visibility.Visible;
                        ipAdressGrid.SetValue(Grid.RowProperty, 1);
                        codePageGrid.Visibility = Visibility.Visible;
                        codePageGrid.SetValue(Grid.RowProperty, 2);
                        tapeWidthGrid.SetValue(Grid.RowProperty, 3);
                        spullerGrid.Visibility = Visibility.Visible;
                        spullerGrid.SetValue(Grid.RowProperty, 4);
                        comSpeedGrid.Visibility = Visibility.Collapsed;
                        comSpeedGrid.SetValue(Grid.RowProperty, 5);
                        controlFlowGrid.Visibility = Visibility.Collapsed;
                        controlFlowGrid.SetValue(Grid.RowProperty, 6);
                        nameWindowsPrinterGrid.Visibility = Visibility.Collapsed;
                        nameWindowsPrinterGrid.SetValue(Grid.RowProperty, 7);
                    }
                    break;
                case "WIN":
                    {
                        // The Windows type puts the Windows printer name in the first row and
                        // collapses the port number instead of showing it.
                        winBtn.IsChecked = true;
                        nameWindowsPrinterGrid.Visibility = Visibility.Visible;
                        nameWindowsPrinterGrid.SetValue(Grid.RowProperty, 0);
                        codePageGrid.Visibility = Visibility.Visible;
                        codePageGrid.SetValue(Grid.RowProperty, 1);
                        tapeWidthGrid.SetValue(Grid.RowProperty, 2);
                        spullerGrid.Visibility = Visibility.Visible;
                        spullerGrid.SetValue(Grid.RowProperty, 3);
                        portNumberGrid.Visibility = Visibility.Collapsed;
                        portNumberGrid.SetValue(Grid.RowProperty, 4);
                        comSpeedGrid.Visibility = Visibility.Collapsed;
                        comSpeedGrid.SetValue(Grid.RowProperty, 5);
                        controlFlowGrid.Visibility = Visibility.Collapsed;
                        controlFlowGrid.SetValue(Grid.RowProperty, 6);
                        ipAdressGrid.Visibility = Visibility.Collapsed;
                        controlFlowGrid.SetValue(Grid.RowProperty, 7);

                    }
                    break;
            }







            // Field values are filled only after the layout above is fixed; the parser sets each
            // box's text whether or not that box is visible, and localization runs last.
            printerXMLParser(item);
            ApplyLocalization();
        }
        /// <summary>
        /// Copies localized strings from the language model in OrderCheck.VM._dataContext.lang onto
        /// labels, tab headers and the spooler checkbox; the cast throws InvalidCastException if
        /// lang holds an object of another type, and three labels share the dev_PrinterName text.
        /// </summary>
        void ApplyLocalization()
        {
            OrderCheck.language.langModel lg = (langModel)OrderCheck.VM._dataContext.lang;
            Name_Printer_Label_91.Content = lg.dev_Name;
            Name_Printer_TabItem_92.Header = lg.dev_MainSettings;
            printerCommandsTab.Header = lg.dev_PrinterCommands;
            lblConnection.Content = lg.dev_Connection;
            Name_Printer_Label_93.Content = lg.dev_PortNumber;
            Name_Printer_Label_94.Content = lg.dev_CodePage;
            tapeWidthLabel.Content = lg.dev_TapeWidthDots;
            Name_Printer_Label_95.Content = lg.dev_ExchangeRate;
            Name_Printer_Label_96.Content = lg.dev_FlowControl;
            Name_Printer_Label_97.Content = lg.dev_Address;
            Name_Printer_Label_98.Content = lg.dev_PrinterName;
            enableSpullerBox.Content = lg.dev_PrintSpooler;
            Name_Printer_Label_99.Content = lg.dev_PollingInterval;
            Name_Printer_Label_100.Content = lg.dev_MaxTimeSec;
            dpiLabel.Content = lg.dev_ResolutionDpi;
            lblMarginHorizontal.Content = lg.dev_MarginHorizontal;
            lblMarginVertical.Content = lg.dev_MarginVertical;
            lblLabelWidth.Content = lg.dev_LabelWidth;
            lblLabelHeight.Content = lg.dev_LabelHeight;
            lblPrintOrientation.Content = lg.dev_PrintOrientation;
            lblPrinterName6.Content = lg.dev_PrinterName;
            lblPrinterName7.Content = lg.dev_PrinterName;
        }

        /// <summary>
        /// Parses item.xml again and copies individual settings into the text boxes; each element
        /// sits in its own try, so a missing one leaves its box unchanged and the rest are still
        /// read, while the outer catch writes the item's id and type to the console when the parse
        /// or the settings lookup itself fails.
        /// </summary>
        void printerXMLParser(OrdersDB item)
        {
            try
            {
                XElement element = XDocument.Parse(item.xml).Root;
                // Collects every settings child of the root; the Elements calls below search all
                // of them in order, and FirstOrDefault takes the first match across them.
                IEnumerable<XElement> childElementList = from el in element.Elements("settings") select el;


                {
                    try
                    {
                        portBox.Text = childElementList.Elements("portNumber").FirstOrDefault().Value.ToString();
                    }
                    catch { }
                    try
                    {
                        comSpeedBox.Text = childElementList.Elements("baudRate").FirstOrDefault().Value.ToString();
                    }
                    catch { }
                    try
                    {
                        controlFlowBox.Text = childElementList.Elements("flowControl").FirstOrDefault().Value.ToString();
                    }
                    catch { }
                    try
                    {
                        ipAdressBox.Text = childElementList.Elements("addr").FirstOrDefault().Value.ToString();
                    }
                    catch { }
                    try
                    {
                        nameWindowsPrinterBox.Text = childElementList.Elements("printerName").FirstOrDefault().Value.ToString();
                    }
                    catch { }
                    try
                    {
                        childElementList.Elements("waitPriorSend").FirstOrDefault().Value.ToString();
                    }
                    catch { }
                    try
                    {
                        childElementList.Elements("waitWhileSend").FirstOrDefault().Value.ToString();
                    }
                    catch { }
                    try
                    {
                        childElementList.Elements("fontFamily").FirstOrDefault().Value.ToString();
                    }
                    catch { }
                    try
                    {
                        childElementList.Elements("fontSize").FirstOrDefault().Value.ToString();
                    }
                    catch { }
                    try
                    {
                        // tapeWidthBox here and printableWidthBox below are both filled from
                        // pageSettings/printableWidth, so the tape width and the sticker width
                        // show the same stored value.
                        tapeWidthBox.Text = childElementList.Elements("pageSettings").Elements("printableWidth").FirstOrDefault().Value.ToString();
                    }
                    catch { }
                    try
                    {
                        // The code page comes from the driver element, not from settings.
                        codePageBox.Text = element.Elements("driver").Elements("codePage").FirstOrDefault().Value.ToString();
                    }
                    catch { }





                    try
                    {
                        // These six reads share one try, so the first missing element stops the
                        // rest: if dpi is absent, for example, the width and height boxes are
                        // filled but dpi, both margins and orientation keep their earlier text,
                        // and the exception message is written to the console.
                        IEnumerable<XElement> localElementList = from el in childElementList.Elements("pageSettings") select el;
                        printableWidthBox.Text = localElementList.Elements("printableWidth").FirstOrDefault().Value.ToString();
                        printableHeightBox.Text = localElementList.Elements("printableHeight").FirstOrDefault().Value.ToString();
                        dpiBox.Text = localElementList.Elements("dpi").FirstOrDefault().Value.ToString();
                        marginLeftBox.Text = localElementList.Elements("marginLeft").FirstOrDefault().Value.ToString();
                        marginTopBox.Text = localElementList.Elements("marginTop").FirstOrDefault().Value.ToString();
                        printOrientationBox.Text = localElementList.Elements("printOrientation").FirstOrDefault().Value.ToString();


                    }
                    catch (Exception e)
                    {
                        Console.WriteLine("!!!!!!!!" + e.Message + "\r" + e.StackTrace);
                    }


                }
            }
            catch (Exception e)
            {
                Console.WriteLine("name: " + e.Message + "\r" + e.StackTrace + "\r" + item.id + " " + item.type);

            }
        }
    }
}
