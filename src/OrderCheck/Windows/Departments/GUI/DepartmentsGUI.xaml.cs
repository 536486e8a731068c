/*
 * Loads one restaurant section's settings and shows them on a WPF page with tabs for general info,
 * terminals and printers, telephony, templates, and rounding and tax. The constructor first sets
 * the localized headers. It then reads a corporate-properties row from the SQLite database and
 * runs the Get* loaders in a fixed order. Each loader parses XML and fills its controls directly;
 * GetTemplates and GetTerminals instead fill list properties, which the constructor binds to grids
 * afterwards. Entity ids found in the XML are resolved by querying the Entities table for rows
 * whose id contains that value. The static xmlEnable flag records whether the raw XML box is
 * hidden, and the toggle button flips it.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media.Animation;
using OrderCheck.language;
using OrderCheck.Methods.mainPageMethods;
using OrderCheck.Res;
using OrderCheck.Windows.Devices;
using static OrderCheck.VM;
using System.Xml.Linq;
using OrderCheck.Windows;
using OrderCheck.Methods;
using System.Data.SQLite;
using static OrderCheck.Windows.Departments.GUI.scripts;
using System.Web;

namespace OrderCheck.Windows.Departments.GUI
{
    /// <summary>
    /// Логика взаимодействия для DepartmentsGUI.xaml
    /// </summary>
    public partial class DepartmentsGUI : Page
    {
        /// <summary>
        /// Because this flag is static, every instance of the page reads and writes the same value.
        /// True means xmlBox is hidden and the button offers "XML"; it is set true only after the
        /// constructor's loading succeeds.
        /// </summary>
        public static bool xmlEnable = false;
        /// <summary>
        /// The xml argument's xml string holds the section settings document; GetTAX, GetTemplates,
        /// GetTerminals and GetPbxSettings all parse it again independently. _dataContext supplies
        /// both the page DataContext and the localized strings.
        /// </summary>
        public DepartmentsGUI(restaurantSection xml)
        {

            // Must run before any named control below is touched, since it creates them from the
            // XAML.
            InitializeComponent();
            this.DataContext = _dataContext;
            langModel lang = _dataContext.lang;
            //Вкладка с общей информацией
            tabGeneralInfo.Header = lang.depGeneralInfo;

            //Вкладка с названием и привязкой устройств
            tabTerminals.Header = lang.depTerminalsAndDevices;
            CodeTerminals.Header = lang.depType;
            terminalName.Header = lang.depTerminalName;
            terminalXML.Header = lang.depDeviceXML;
            printerName.Header = lang.depPrinterName;
            printerXML.Header = lang.depPrinterXML;
            //PBX
            tabPBX.Header = lang.depPBX;
            lblTelephony.Content = lang.depTelephony;
            lblServerAddress.Content = lang.depServerAddress;
            lblPort.Content = lang.depPort;
            lblReregistrationInterval.Content = lang.depReregistrationInterval;
            lblProtocol.Content = lang.depProtocol;
            lblNATTraversal.Content = lang.depNATTraversal;
            lblRoutingServerAddress.Content = lang.depRoutingServerAddress;
            useSpecifiedRangeOfLocalPortsBox.Content = lang.depUseSpecifiedPortRange;
            lblKeepAliveSignals.Content = lang.depKeepAliveSignals;
            lblSignalsInterval.Content = lang.depSignalsInterval;
            lblPBXCountryCode.Content = lang.depPBXCountryCode;
            lblTimeout.Content = lang.depTimeout;
            //Templates
            tabTemplates.Header = lang.depTemplates;
            colCode.Header = lang.depCode;
            colAssignmentType.Header = lang.depAssignmentType;
            GuidColumn.Header = lang.depGuid;
            //Вкладка all templates
            lblAllTemplatesWarning.Content = lang.depAllTemplatesWarning;
            colDeletedAll.Header = lang.depDeleted;
            colTypeAll.Header = lang.depAssignmentType;
            colGuidAll.Header = lang.depGuid;

            //Округление и НДС
            tabRoundingAndVAT.Header = lang.depRoundingAndVAT;
            lblCostRounding.Content = lang.depCostRounding;
            lblBackOfficePrecision.Content = lang.depBackOfficePrecision;
            lblBraratroFrontRounding.Content = lang.depBraratroFrontRounding;
            roundCostForGuestsBox.Content = lang.depRoundCostForGuest;
            roundPricePerUnitForGuestsBox.Content = lang.depRoundPricePerUnitForGuest;

            // One try covers every loading step, so an exception that escapes a loader skips all
            // later steps. In that case the grids are left unbound, xmlEnable is not set, and the
            // page stays partly filled.
            try
            {
                // Takes the first FrontEntities row of the corporate-properties type. If there is
                // none, FirstOrDefault yields null, the next line throws, and no loader runs.
                OrdersDB OnlyCafeSetup = SQLUsage.GetDatabase("SELECT * FROM FrontEntities WHERE Type = 'Resto.CashServer.Data.FrontCorporatedProperties';", MainWindow.SQLConnectionClass).FirstOrDefault();
                // The pretty-printed copy is only for display in CafeSetupInfo; GetRoundSettings
                // parses the unformatted xml instead.
                string prettyOnlyCafeSetup = helpers.ToPrettyXml(OnlyCafeSetup.xml, null);
                xmlBox.Text = xml.xml;
                xmlBox.Visibility = Visibility.Hidden;
                CafeSetupInfo.Text = prettyOnlyCafeSetup;
                // GetTAX, GetTemplates, GetTerminals and GetCashSettings parse the section XML
                // outside their own try blocks. Malformed section XML therefore throws out of
                // GetTAX into the constructor's catch, and the later steps never run.
                GetTAX(xml);
                GetTemplates(xml);
                // GetAllTemplates does not read the section; it lists template entities from the
                // whole database.
                GetAllTemplates();
                GetTerminals(xml);
                // Rounding comes from the corporate properties document, not from the section
                // passed in.
                GetRoundSettings(OnlyCafeSetup.xml);
                GetPbxSettings(xml.xml);
                GetCashSettings(xml);
                
                // Terminal rows list every bill binding first, then every reserve binding. Both
                // lists are set only by GetTerminals, so if it does not assign them, an empty
                // list stands in for each missing one.
                terminalsGrid.ItemsSource = (terminalSettingsListBill ?? new List<terminalInfo>()).Concat(terminalSettingsListReserve ?? new List<terminalInfo>());

                // The grid shows xslt templates first, then razor ones. Both lists are set only
                // by GetTemplates, so an empty list stands in for each missing one.
                templatesGrid.ItemsSource = (templatesListxslt ?? new List<templatesInfo>()).Concat(templatesListRazor ?? new List<templatesInfo>());
                // Matches the hidden state of xmlBox set above, so the first click of the toggle
                // shows the XML.
                xmlEnable = true;
                XMLChangeButton.Content = "XML";
            }
            catch (Exception ex)
            {
                // Failures are only written to the console, so the user sees whatever was filled
                // before the exception.
                Console.WriteLine(ex.Message+"\r"+ex.StackTrace);
            }
        }
        IEnumerable<XElement> vatList { get; set; }
        /// <summary>
        /// Filled by GetTemplates from the razorTemplates pairs. It stays null if the section has
        /// no chequeTemplatesSettings element, and if there are several, the last one wins.
        /// </summary>
        List<templatesInfo> templatesListRazor { get; set; }
        /// <summary>
        /// Filled by GetTemplates from the xsltTemplates pairs under the same rules as the razor
        /// list.
        /// </summary>
        List<templatesInfo> templatesListxslt { get; set; }
        /// <summary>
        /// Filled by GetTerminals from billPrintersBindings. It is null when no terminalSettings
        /// element exists, and the last terminalSettings element wins if there are several.
        /// </summary>
        List<terminalInfo> terminalSettingsListBill { get; set; }
        /// <summary>
        /// Filled by GetTerminals from reservePrintersBindings, under the same rules as the bill
        /// list.
        /// </summary>
        List<terminalInfo> terminalSettingsListReserve { get; set; }

        private void GetCashSettings(restaurantSection xml)
        {
            XDocument xmlDoc = XDocument.Parse(xml.xml);
        }
        /// <summary>
        /// Each setting is found across all pbxSettings elements under the root, and the first
        /// match is used. A missing element gives null, so .Value throws; the catch then leaves
        /// that box and every later box unfilled.
        /// </summary>
        private void GetPbxSettings(string xml)
        {
            try
            {

                XDocument xmlDoc = XDocument.Parse(xml);
                IEnumerable<XElement> XpbxSettings = xmlDoc.Root.Elements("pbxSettings");

                voipApplicationBox.Text = XpbxSettings.Elements("voipApplication").FirstOrDefault().Value.ToString();
                serverAddressBox.Text = XpbxSettings.Elements("serverAddress").FirstOrDefault().Value.ToString();
                serverPortBox.Text = XpbxSettings.Elements("serverPort").FirstOrDefault().Value.ToString();
                transportProtocolBox.Text = XpbxSettings.Elements("transportProtocol").FirstOrDefault().Value.ToString();
                serverConnectionTimeoutBox.Text = XpbxSettings.Elements("serverConnectionTimeout").FirstOrDefault().Value.ToString();
                // Boolean.Parse accepts only "true" or "false" in any letter case; anything else
                // throws into the catch.
                useSpecifiedRangeOfLocalPortsBox.IsChecked = Boolean.Parse(XpbxSettings.Elements("useSpecifiedRangeOfLocalPorts").FirstOrDefault().Value.ToString());
                minPortBox.Text = XpbxSettings.Elements("minPort").FirstOrDefault().Value.ToString();
                maxPortBox.Text = XpbxSettings.Elements("maxPort").FirstOrDefault().Value.ToString();
                natTraversalMethodBox.Text = XpbxSettings.Elements("natTraversalMethod").FirstOrDefault().Value.ToString();
                natTraversalServerAddressBox.Text = XpbxSettings.Elements("natTraversalServerAddress").FirstOrDefault().Value.ToString();
                expirationTimeBox.Text = XpbxSettings.Elements("expirationTime").FirstOrDefault().Value.ToString();
                keepAliveModeBox.Text = XpbxSettings.Elements("keepAliveMode").FirstOrDefault().Value.ToString();
                keepAliveIntervalBox.Text = XpbxSettings.Elements("keepAliveInterval").FirstOrDefault().Value.ToString();

                // When countryCodeReplacement is empty, the root's countryPhoneCode is used
                // instead. For example, an empty replacement with countryPhoneCode "44" shows
                // "+44". The plus sign is always added by the code, not read from the XML.
                string countryCodeReplacement = XpbxSettings.Elements("countryCodeReplacement").FirstOrDefault().Value.ToString();
                if (countryCodeReplacement.Length == 0) countryCodeReplacement = xmlDoc.Root.Elements("countryPhoneCode").FirstOrDefault().Value.ToString();

                countryCodeReplacementBox.Text = "+" + countryCodeReplacement;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message + "\r" + ex.StackTrace);
            }
        }
        /// <summary>
        /// Reads the rounding settings from the corporate properties XML. The minimum denomination
        /// is shown padded with as many zeros as the money precision. For example,
        /// minimumDenomination "1" with moneyPrecision "2" builds ",00" and shows "1,00", while
        /// precision "0" shows just "1". A missing element or a non-numeric precision throws into
        /// the catch, so later boxes stay unset.
        /// </summary>
        private void GetRoundSettings(string xml)
        {
            try
            {
                roundSettings rs = new roundSettings();
                XDocument xmlDoc = XDocument.Parse(xml);

                string minimumDenomination = xmlDoc.Root.Elements("currency").Elements("minimumDenomination").FirstOrDefault().Value.ToString();
                string moneyPrecision = xmlDoc.Root.Elements("moneyPrecision").FirstOrDefault().Value.ToString();
                int moneyPrecisionValue = Int32.Parse(moneyPrecision);
                string formatDenomination = "";
                // The string is compared to "0", but the loop uses the parsed value, so the comma
                // is added for any other text that parses.
                if (moneyPrecision != "0")
                {
                    formatDenomination += ",";
                    for (int i = 0; i < moneyPrecisionValue; i++)
                    {
                        formatDenomination += "0";
                    }
                }

                minimumDenominationBox.Text = minimumDenomination + formatDenomination;
                moneyPrecisionBox.Text = moneyPrecision;

                // As with the telephony flags, only "true" or "false" parse; anything else ends
                // the method in the catch.
                roundCostForGuestsBox.IsChecked = Boolean.Parse(xmlDoc.Root.Elements("roundCostForGuests").FirstOrDefault().Value);
                roundPricePerUnitForGuestsBox.IsChecked = Boolean.Parse(xmlDoc.Root.Elements("roundPricePerUnitForGuests").FirstOrDefault().Value);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message + "\r" + ex.StackTrace);
            }
        }
        /// <summary>
        /// Builds the tax table as a matrix. The first column holds order type names, and each
        /// further column is one tax category named "name (percent)". Every cell starts out holding
        /// its own column's name, meaning the base tax applies unchanged. Override entries then
        /// replace single cells. For example, an override of base "Standard (20)" by "Reduced (10)"
        /// for one order type puts "Reduced (10)" in that row's "Standard (20)" cell.
        /// </summary>
        private void GetTAX(restaurantSection xml)
        {
            // Parsed before the try, so malformed section XML is not caught here but in the
            // constructor.
            XDocument xmlDoc = XDocument.Parse(xml.xml);
            try
            {
                ObservableCollection<OrdersDB> nameTaxCateogries = SQLUsage.GetDatabase("SELECT * FROM Entities WHERE Type = 'Resto.CashServer.Data.Entities.CashServerEntities.TaxCategory';", MainWindow.SQLConnectionClass);
                List<string> vatColumns = new List<string>();
                List<string> orderTypeRows = new List<string>();
                foreach (OrdersDB i in nameTaxCateogries)
                {
                    XDocument taxDoc = XDocument.Parse(i.xml);
                    // A tax name is the first val child of name, plus the vatPercent text in
                    // parentheses. This same string is later used to find the column by name.
                    string name = taxDoc.Root.Elements("name").Elements("val").FirstOrDefault().Value.ToString() + " (" + taxDoc.Root.Elements("vatPercent").FirstOrDefault().Value.ToString() + ")";
                    vatColumns.Add(name);
                }
                //Теперь получаем типы заказов
                ObservableCollection<OrdersDB> nameOrderTypes = SQLUsage.GetDatabase($"SELECT * FROM Entities WHERE Type = 'Resto.CashServer.Data.Entities.CashServerEntities.OrderType';", MainWindow.SQLConnectionClass);
                foreach (OrdersDB i in nameOrderTypes)
                {
                    XDocument orderTypeDoc = XDocument.Parse(i.xml);
                    // Order type names pass through braratroNames.getName before becoming row
                    // labels.
                    string name = braratroNames.getName(orderTypeDoc.Root.Elements("name").FirstOrDefault().Value.ToString());
                    orderTypeRows.Add(name);
                }
                //Создаем таблицу с нужными колоннами
                DataTable vatTable = new DataTable();
                // DataColumnCollection.Add throws on a duplicate column name. Two tax categories
                // with the same name and percent therefore reach the outer catch, and vatGrid is
                // never bound.
                vatTable.Columns.Add(new DataColumn(_dataContext.lang.depOrderType, typeof(string)));
                foreach (string col in vatColumns)
                {
                    vatTable.Columns.Add(new DataColumn(col, typeof(string)));
                }
                foreach (string row in orderTypeRows)
                {
                    // Uses the column names themselves as the default values. Since vatColumns is
                    // in the same order as columns 1..n, each cell gets its own header.
                    object[] defaultTax = vatColumns.Cast<object>().ToArray();
                    object[] combinedObject = new object[] { row }.Concat(defaultTax).ToArray();
                    vatTable.Rows.Add(combinedObject);
                }
                // Each overrideVats element holds i entries, and each entry names an orderType, a
                // baseTax and an overrideTax by entity id.
                IEnumerable<XElement> vatsSurgery = xmlDoc.Root.Elements("overrideVats");
                try
                {
                    foreach (XElement i in vatsSurgery)
                    {
                        foreach (XElement iBin in i.Elements("i"))
                        {
                            string orderTypevat1 = iBin.Elements("orderType").FirstOrDefault().Value.ToString();
                            // Doubling single quotes keeps the id inside the SQL string literal.
                            // LIKE with surrounding % matches any row whose id contains the value,
                            // and the first such row is used. A missing row makes the next line
                            // throw.
                            OrdersDB orderbaseTAX1 = SQLUsage.GetDatabase("SELECT * FROM Entities WHERE id like '%" + orderTypevat1.Replace("'", "''") + "%';", MainWindow.SQLConnectionClass).FirstOrDefault();
                            // The order type name is read straight from name, unlike tax names,
                            // which come from name's val child.
                            string orderNametax1 = XDocument.Parse(orderbaseTAX1.xml).Root.Elements("name").FirstOrDefault().Value.ToString();
                            string basevat1 = iBin.Elements("baseTax").FirstOrDefault().Value.ToString();
                            OrdersDB dbFromTax1 = SQLUsage.GetDatabase("SELECT * FROM Entities WHERE id like '%" + basevat1.Replace("'", "''") + "%';", MainWindow.SQLConnectionClass).FirstOrDefault();
                            string taxBaseName1 = XDocument.Parse(dbFromTax1.xml).Root.Elements("name").Elements("val").FirstOrDefault().Value.ToString() + " (" + XDocument.Parse(dbFromTax1.xml).Root.Elements("vatPercent").FirstOrDefault().Value.ToString() + ")";                          
                            string overridevat1 = iBin.Elements("overrideTax").FirstOrDefault().Value.ToString();
                            OrdersDB dbOverride1 = SQLUsage.GetDatabase("SELECT * FROM Entities WHERE id like '%" + overridevat1.Replace("'", "''") + "%';", MainWindow.SQLConnectionClass).FirstOrDefault();
                            string overrideName = XDocument.Parse(dbOverride1.xml).Root.Elements("name").Elements("val").FirstOrDefault().Value.ToString()+ " (" + XDocument.Parse(dbOverride1.xml).Root.Elements("vatPercent").FirstOrDefault().Value.ToString() + ")"; 
                            // Rows are matched by the order type's raw name element. The rows
                            // themselves were named through braratroNames.getName, so a match depends
                            // on that call returning the name unchanged. If no row matches,
                            // FindIndex returns -1, the indexer throws, and the inner catch
                            // abandons all remaining overrides.
                            int rowNumber = vatTable.AsEnumerable().Select(row => row.Field<string>(0)).ToList().FindIndex((col) => col == orderNametax1);
                            // Columns are found by the "name (percent)" string built the same way
                            // as in the loop above. A missing column gives -1, and the indexer
                            // then throws into the inner catch.
                            int colNumber = vatTable.Columns.IndexOf(taxBaseName1);
                            vatTable.Rows[rowNumber][colNumber] = overrideName;
                        }
                    }
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.Message + "\r" + ex.StackTrace);
                }
                // Bound even when overrides were only partly applied, because the inner catch is
                // separate from this one.
                vatGrid.ItemsSource = vatTable.DefaultView;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message + "\r" + ex.StackTrace);
            }
        }
        /// <summary>
        /// Pairs each k element with the k element in the same position, using Zip; extra elements
        /// on the longer side are dropped. The key is the template type and the value is the
        /// template entity id. ToDictionary throws on a duplicate key, which the catch reports,
        /// leaving both list properties at their previous values.
        /// </summary>
        private void GetTemplates(restaurantSection xml)
        {
            XDocument xmlDoc = XDocument.Parse(xml.xml);
            try
            {
                foreach (XElement i in xmlDoc.Root.Elements("chequeTemplatesSettings"))
                {
                    IEnumerable<XElement> xsltTemplates = i.Elements("xsltTemplates");
                    Dictionary<string, string> templatesXslt = xsltTemplates.Elements("k").Zip(xsltTemplates.Elements("v"), (k, s) => new KeyValuePair<string,string>(k.Value, s.Value)).ToDictionary(x => x.Key, x => x.Value);
                    // The local list shadows the property of the same name, which is assigned on
                    // the next line.
                    List<templatesInfo> templatesListxslt = generateTempalteId(templatesXslt, "xslt");
                    this.templatesListxslt = templatesListxslt;

                    IEnumerable<XElement> razorTemplates = i.Elements("razorTemplates");
                    Dictionary<string, string> templatesRazor = razorTemplates.Elements("k").Zip(razorTemplates.Elements("v"), (k, s) => new KeyValuePair<string, string>(k.Value, s.Value)).ToDictionary(x => x.Key, x => x.Value);
                    List<templatesInfo> templatesListRazor = generateTempalteId(templatesRazor, "razor");
                    this.templatesListRazor = templatesListRazor;
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message + "\r" + ex.StackTrace);
            }
        }
        /// <summary>
        /// Lists every report or template entity whose xml does not contain "resId", whatever
        /// section it belongs to. For each row it keeps the id as guid, the type, the deleted flag
        /// and the decoded template text. A row whose XML fails to parse is logged and left out,
        /// while a failing query ends in the outer catch with templatesGridAll unbound.
        /// </summary>
        private void GetAllTemplates()
        {
            string query = $"SELECT * FROM Entities WHERE (type LIKE '%Resto.CashServer.Reports.FrontReport%' OR type like '%Template%' OR Type like '%StiReportTemplate%') AND xml NOT like '%resId%'";
            List<templatesDB> templatesList = new List<templatesDB>();
            try
            {
                foreach (OrdersDB i in SQLUsage.GetDatabase(query, MainWindow.SQLConnectionClass))
                {
                    // Rows without XML are skipped silently rather than shown with empty fields.
                    if (i != null && i.xml != null)
                    {
                        try
                        {
                            XDocument orderbaseTAX1 = XDocument.Parse(i.xml);
                            templatesDB templatesBase = new templatesDB();
                            templatesBase.guid = i.id;
                            templatesBase.type = i.type;
                            try
                            {
                                // A missing deleted element makes .Value throw on null, and the
                                // catch records "false" instead.
                                string deleted = orderbaseTAX1.Root.Elements("deleted").FirstOrDefault().Value.ToString();
                                templatesBase.deleted = deleted;
                            }
                            catch
                            {
                                templatesBase.deleted = "false";
                            }
                            try
                            {
                                // XDocument already unescapes the element text once; HtmlDecode
                                // turns any entities still left in it into characters, so escaped
                                // markup shows as source. A missing template element falls back to
                                // "".
                                string rawCode1 = HttpUtility.HtmlDecode(orderbaseTAX1.Root.Elements("template").FirstOrDefault().Value.ToString());
                                templatesBase.rawCode = rawCode1;
                            }
                            catch
                            {
                                templatesBase.rawCode = "";
                            }
                            templatesList.Add(templatesBase);
                        }
                        catch (Exception ex)
                        {
                            Console.WriteLine(ex.Message+"\r"+ex.StackTrace);
                        }
                    }
                }
                    // Assigned only after the loop, so the grid receives the complete list at
                    // once.
                    templatesGridAll.ItemsSource = templatesList;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message + "\r" + ex.StackTrace);
            }
        }
        /// <summary>
        /// Works like GetTemplates: each k is a terminal entity id and each v is the id of the
        /// printer bound to it. Bill bindings and reserve bindings become separate lists tagged
        /// "bill" and "reserve", which the constructor concatenates in that order.
        /// </summary>
        private void GetTerminals(restaurantSection xml)
        {
            XDocument xmlDoc = XDocument.Parse(xml.xml);
            try
            {
                foreach (XElement i in xmlDoc.Root.Elements("terminalSettings"))
                {
                    IEnumerable<XElement> billPrinterBindings = i.Elements("billPrintersBindings");
                    Dictionary<string, string> terminalBill = billPrinterBindings.Elements("k").Zip(billPrinterBindings.Elements("v"), (k, s) => new KeyValuePair<string, string>(k.Value, s.Value)).ToDictionary(x => x.Key, x => x.Value);
                    terminalSettingsListBill = generateTerminalInfo(terminalBill, "bill");

                    IEnumerable<XElement> reservePrinterBindings = i.Elements("reservePrintersBindings");
                    Dictionary<string, string> terminalReserve = reservePrinterBindings.Elements("k").Zip(reservePrinterBindings.Elements("v"), (k, s) => new KeyValuePair<string, string>(k.Value, s.Value)).ToDictionary(x => x.Key, x => x.Value);
                    terminalSettingsListReserve = generateTerminalInfo(terminalReserve, "reserve");
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message + "\r" + ex.StackTrace);
            }
        }
        /// <summary>
        /// Turns id pairs into grid rows by looking up both entities. Each row stores the
        /// pretty-printed XML and the first friendlyName val of both the terminal and the printer.
        /// A binding whose terminal or printer row is not found throws on null and is logged and
        /// dropped, while the other bindings are still processed.
        /// </summary>
        private List<terminalInfo> generateTerminalInfo(Dictionary<string, string> items, string code)
        {
            List<terminalInfo> terminalList = new List<terminalInfo>();
            foreach (var item in items)
            {
                try
                {
                    // Bindings whose printer id is empty or one character long are left out of the
                    // list.
                    if (item.Value.Length > 1)
                    {
                        terminalInfo terminal = new terminalInfo();
                        terminal.type = code;
                        terminal.terminalGuid = item.Key;
                        // The terminal is resolved first, so if its lookup fails the printer is
                        // never queried.
                        OrdersDB terminaldb = SQLUsage.GetDatabase("SELECT * FROM Entities WHERE id like '%" + item.Key.Replace("'", "''") + "%';", MainWindow.SQLConnectionClass).FirstOrDefault();
                        terminal.terminalXML = helpers.ToPrettyXml(terminaldb.xml,null);
                        terminal.terminalName = XDocument.Parse(terminaldb.xml).Root.Elements("friendlyName").Elements("val").FirstOrDefault().Value.ToString();

                        terminal.printerGuid = item.Value;
                        OrdersDB printerdb = SQLUsage.GetDatabase("SELECT * FROM Entities WHERE id like '%" + item.Value.Replace("'", "''") + "%';", MainWindow.SQLConnectionClass).FirstOrDefault();
                        terminal.printerXML = helpers.ToPrettyXml(printerdb.xml,null);
                        terminal.printerName = XDocument.Parse(printerdb.xml).Root.Elements("friendlyName").Elements("val").FirstOrDefault().Value.ToString();

                        terminalList.Add(terminal);
                    }
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.Message + "\r" + ex.StackTrace);
                }
            }
            return terminalList;
        }
        /// <summary>
        /// Unlike terminals, every pair becomes a row even when no entity matches; rawCode then
        /// stays null. A failure of the query itself is not caught here. It reaches GetTemplates'
        /// catch, and that template list is lost.
        /// </summary>
        private List<templatesInfo> generateTempalteId(Dictionary<string, string> items, string code)
        {
            List<templatesInfo> templatesList = new List<templatesInfo>();
            foreach (var item in items)
            {
                templatesInfo template = new templatesInfo();
                // Guid is the v value (the entity id), and Type is the k key.
                template.Guid = item.Value;
                template.Type = item.Key;
                template.Code = code;
                OrdersDB db = SQLUsage.GetDatabase("SELECT * FROM Entities WHERE id like '%" + item.Value.Replace("'", "''") + "%';", MainWindow.SQLConnectionClass).FirstOrDefault();
                if (db != null && db.xml != null)
                {
                    try
                    {
                        string rawCode = HttpUtility.HtmlDecode(XDocument.Parse(db.xml).Root.Elements("template").FirstOrDefault().Value.ToString());
                        template.rawCode = rawCode;
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine(ex.Message + "\r" + ex.StackTrace);
                    }
                }
                templatesList.Add(template);
            }
            return templatesList;
        }

        /// <summary>
        /// The button label names the view the next click switches to. Hidden XML shows "XML";
        /// after a click the box is visible, the flag is false and the label reads "GUI".
        /// </summary>
        private void XMLChangeButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (xmlEnable)
                {
                    xmlBox.Visibility = Visibility.Visible;
                    xmlEnable = false;
                    XMLChangeButton.Content = "GUI";
                }
                else
                {
                    xmlBox.Visibility = Visibility.Hidden;
                    xmlEnable = true;
                    XMLChangeButton.Content = "XML";
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message + "\r" + ex.StackTrace);
            }
        }

        private void copyTemplate_Click(object sender, RoutedEventArgs e)
        {
            // A null Tag (a template with no rawCode) throws inside the try and is ignored.
            try
            {
                // A sender that is not a Button makes the as-cast null, so this throws and the
                // catch ignores it. The success message appears only when the copy returns without
                // throwing.
                string template = (sender as Button).Tag.ToString();
                copyToClipboard(template);
                MainWindow.msgBox(_dataContext.lang.done);
            }
            catch
            {

            }
        }

        private void terminalsGrid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // With no selected row the cast yields null. A click on column 1 or 3 then throws
                // when reading fields, and the outer catch logs it.
                terminalInfo terminal = (terminalInfo)terminalsGrid.SelectedItem;
                // DisplayIndex follows the column order on screen. Index 1 is the terminal name
                // column and index 3 is the printer name column; a double-click on any other
                // column has no guid and does nothing.
                int cellPos = terminalsGrid.CurrentCell.Column.DisplayIndex;
                string guid = "";
                string name = "";
                if (cellPos == 1)
                {
                    guid = terminal.terminalGuid;
                    name = terminal.terminalName;
                }
                if (cellPos == 3) 
                { 
                    guid = terminal.printerGuid; 
                    name = terminal.printerName; 
                }

                // An empty guid means either the click was on a column other than 1 or 3, or the
                // entity carried no id; in both cases nothing opens.
                if (string.IsNullOrEmpty(guid))
                    return;
                //Open xml
                try
                {
                    // ShowDialog blocks until the dialog closes. Unlike the loaders, failures here
                    // go to logs.Write instead of the console.
                    CashRegisterGUI page = new CashRegisterGUI(guid, name);
                    page.ShowDialog();
                }
                catch (Exception ex)
                {
                    logs.Write(ex.Message, ex.StackTrace);
                }
            }
            catch (Exception ex)
            {
                logs.Write(ex.Message, ex.StackTrace);
            }

        }
    }
    /// <summary>
    /// Информация об алиасе/принтере
    /// </summary>
    public class terminalInfo
    {
        /// <summary>
        /// Holds "bill" or "reserve", taken from the code argument of generateTerminalInfo.
        /// </summary>
        public string type { get; set; }
        public string terminalGuid { get; set; }
        /// <summary>
        /// Pretty-printed XML of the terminal entity found by terminalGuid.
        /// </summary>
        public string terminalXML { get; set; }
        public string terminalName { get; set; }
        /// <summary>
        /// The v value of the binding, used both for the printer lookup and for the double-click
        /// dialog.
        /// </summary>
        public string printerGuid { get; set; }
        public string printerXML { get; set; }
        public string printerName { get; set; }
    }

    /// <summary>
    /// Code holds "xslt" or "razor", Guid the template entity id and Type the binding key, all set
    /// by generateTempalteId.
    /// </summary>
    public class templatesInfo
    {
        public string Code { get; set; }
        /// <summary>
        /// Stays null when no entity row matches or its template element cannot be read.
        /// </summary>
        public string rawCode { get; set; }
        public string Guid { get; set; }
        public string Type { get; set; }
    }
    /// <summary>
    /// GetAllTemplates fills guid, type, deleted and rawCode; guid holds the entity row's id.
    /// </summary>
    public class templatesDB
    {
        public string id { get; set; }
        public string guid { get; set; }
        public string name { get; set; }
        public string type { get; set; }
        public string template { get; set; }
        public string rawCode { get; set; }
        /// <summary>
        /// Text of the entity's deleted element, or "false" when that element is missing.
        /// </summary>
        public string deleted { get; set; }
        public Boolean isWrongCode { get; set; }
    }
}
