/*
 * Shows the settings of one cheque or fiscal printer device, read from the XML stored in an
 * OrdersDB record, in this window's tabs, grids and boxes. The constructor reads agentModel and
 * hands it to visiblitySet. visiblitySet always runs parseAll for the shared fields first, then
 * picks one branch: parseAtol for ExternalCashRegisterDriver, the virtual cheque printer fields
 * for CashServerDriver and ChequePrinterStub, or parseLegacyFisqal for any other model. Each
 * branch also collapses the controls that model does not use. Device ids found in the XML become
 * display names through GetName, which looks them up in the Entities table. Almost every read has
 * its own empty catch, so a missing element leaves only that control at its default while loading
 * goes on.
 */
using OrderCheck.language;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Xml.Linq;

namespace OrderCheck.Windows.Devices.devices
{
    public partial class fisqalPrinter
    {
        /// <summary>
        /// Holds the name (not the label) of the ConnectionType value marked isDefault, set only by
        /// parseAtol; the other branches leave it null.
        /// </summary>
        string connectionType { get; set; }
        /// <summary>
        /// XDocument.Parse here has no catch around it, so xml that is null or not well-formed
        /// makes the constructor throw before any control is filled.
        /// </summary>
        public fisqalPrinter(OrdersDB item)
        {
            InitializeComponent();
            var xmlRaw = XDocument.Parse(item.xml);
            string type = "";
            try
            {
                // With no agentModel element, FirstOrDefault returns null and reading Value
                // throws. type then stays "", which visiblitySet sends to its last, generic
                // branch.
                type = xmlRaw.Root.Elements("agentModel").FirstOrDefault().Value.ToString();
            }
            catch { }

            // Loads the values and sets control visibility in one pass. It has to run before the
            // name box is filled and the labels are localized.
            visiblitySet(type, xmlRaw);
            try
            {
                // Takes the first val under name. If either element is missing, the localized
                // placeholder dev_SomeDevice is shown instead.
                nameBox.Text = xmlRaw.Root.Elements("name").Elements("val").FirstOrDefault().Value.ToString();
            }
            catch { nameBox.Text = VM._dataContext.lang.dev_SomeDevice; }

            // Only sets texts and headers and never visibility, so running it last cannot undo
            // what visiblitySet hid.
            ApplyLocalization();
        }

        /// <summary>
        /// Copies display strings from the current language model onto the window's labels, headers
        /// and check boxes. Several strings are deliberately shared by two controls.
        /// </summary>
        private void ApplyLocalization()
        {
            // The language model is read once and then used for every assignment below.
            langModel lang = VM._dataContext.lang;
            Name_fisqalPrinter_Label_59.Content = lang.dev_Name;
            Name_fisqalPrinter_TabItem_60.Header = lang.dev_MainSettings;
            connectionSettingsTab.Header = lang.dev_ConnectionSettings;
            registerTab.Header = lang.dev_RegistersTab;
            ffdVersionLabel.Content = lang.dev_FFDVersion;
            Name_fisqalPrinter_Label_61.Content = lang.dev_CashRegisterNumber;
            dishesPrint.Content = lang.dev_PrintDishesOnReceipt;
            numberPrint.Content = lang.dev_PrintOrderNumber;
            printNDS.Content = lang.dev_PrintVAT;
            fakeDocument.Content = lang.dev_FakeDocument;
            Name_fisqalPrinter_Label_62.Content = lang.dev_SymbolsPerLine;
            Name_fisqalPrinter_Label_63.Content = lang.dev_Encashment;
            colCashDrawer.Header = lang.dev_CashDrawer;
            checkCashDrawerBox.Content = lang.dev_ForbidWorkWhenDrawerOpen;
            Name_fisqalPrinter_Label_64.Content = lang.dev_OtherSettings;
            printExchange.Content = lang.dev_PrintChange;
            cashDraverSettingLabel.Content = lang.dev_CashDrawerSettings;
            Name_fisqalPrinter_Label_65.Content = lang.dev_AccessPassword;
            Name_fisqalPrinter_Label_66.Content = lang.dev_PrintModeSpark;
            customerScreenCheck.Content = lang.dev_CustomerScreen;
            customerTextAwaitLabel.Content = lang.dev_WaitingText;
            // The customer display's chars label reuses dev_SymbolsPerLine, the same text as the
            // receipt width label above.
            customerSymbolsLabel.Content = lang.dev_SymbolsPerLine;
            customerStringsLabel.Content = lang.dev_LinesCount;
            Name_fisqalPrinter_Label_67.Content = lang.dev_SettlementAddress;
            Name_fisqalPrinter_Label_68.Content = lang.dev_SettlementPlace;
            Name_fisqalPrinter_Label_69.Content = lang.dev_CourierDeliveryMode;
            // The courier address and place labels reuse the common settlement strings. Label_69,
            // the courier delivery mode label, is what tells the two pairs apart.
            Name_fisqalPrinter_Label_70.Content = lang.dev_SettlementAddress;
            Name_fisqalPrinter_Label_71.Content = lang.dev_SettlementPlace;
            nfEmul24.Content = lang.dev_Emulate24hShift;
            nfPrintCheq.Content = lang.dev_EmulateReceiptPrinting;
            nfZXprint.Content = lang.dev_EmulateXZReports;
            Name_fisqalPrinter_Label_72.Content = lang.dev_Printer;
            // The non-fiscal emulation check boxes reuse the fiscal dish and VAT texts, because
            // both pairs read the same fullCheque and printNds elements.
            nfPrintDish.Content = lang.dev_PrintDishesOnReceipt;
            nfPrintNds.Content = lang.dev_PrintVAT;
            Name_fisqalPrinter_Label_73.Content = lang.dev_ConnectionType;
            Name_fisqalPrinter_Label_74.Content = lang.dev_IPAddress;
            Name_fisqalPrinter_Label_75.Content = lang.dev_Port;
            Name_fisqalPrinter_Label_76.Content = lang.dev_COMPortNumber;
            Name_fisqalPrinter_Label_77.Content = lang.dev_COMPortSpeed;
            Name_fisqalPrinter_Label_78.Content = lang.dev_MACAddress;
            printFisqalBottomCheck.Content = lang.dev_PrintNonFiscalFooter;
            Name_fisqalPrinter_Label_79.Content = lang.dev_OFDConnectionMethod;
            Name_fisqalPrinter_Label_80.Content = lang.dev_FontNumberF0;
            Name_fisqalPrinter_Label_81.Content = lang.dev_DoubleWidthF0;
            Name_fisqalPrinter_Label_82.Content = lang.dev_DoubleHeightF0;
            Name_fisqalPrinter_Label_83.Content = lang.dev_FontNumberF1;
            Name_fisqalPrinter_Label_84.Content = lang.dev_DoubleWidthF1;
            Name_fisqalPrinter_Label_85.Content = lang.dev_DoubleHeightF1;
            Name_fisqalPrinter_Label_86.Content = lang.dev_FontNumberF2;
            Name_fisqalPrinter_Label_87.Content = lang.dev_DoubleWidthF2;
            Name_fisqalPrinter_Label_88.Content = lang.dev_DoubleHeightF2;
            Name_fisqalPrinter_Label_89.Content = lang.dev_SyncTime;
            colPaymentType.Header = lang.dev_PaymentType;
            colFRRegister2.Header = lang.dev_FRRegister;
            Name_fisqalPrinter_Label_90.Content = lang.dev_PaymentTypesAndRegisters;
            lblTaxCategories.Content = lang.dev_TaxCategories;
            colTaxCategory.Header = lang.dev_TaxCategoryCol;
            colFiscalRegister.Header = lang.dev_FiscalRegisterCol;
        }

        private void visiblitySet(string type, XDocument xmlRaw)
        {
            // Runs first so that the branch visibility settings below are applied last and win.
            parseAll(xmlRaw);
            // External driver: connection and print settings come from the generic name/value list
            // that parseAtol reads, plus both mapping tables.
            if (type == "ExternalCashRegisterDriver")
            {
                parseAtol(xmlRaw);
                taxCategoryToTaxItemMappingFill(xmlRaw);
                paymentTypeToRegisterIdMappingsFill(xmlRaw);
                // Hides controls that parseAll may have filled but that do not apply to an
                // external driver.
                nfSettingsGrid.Visibility = System.Windows.Visibility.Collapsed;
                otherSettings.Visibility = System.Windows.Visibility.Collapsed;
                printExchange.Visibility = System.Windows.Visibility.Collapsed;
                fakeDocument.Visibility = System.Windows.Visibility.Collapsed;
                printNDS.Visibility = System.Windows.Visibility.Collapsed;
            }
            else if (type == "CashServerDriver" || type == "ChequePrinterStub")
            {
                // The stub has no cash drawer, so its drawer table and the drawer-open check are
                // hidden as well.
                if (type == "ChequePrinterStub")
                {
                    cashDrawersGrid.Visibility = System.Windows.Visibility.Collapsed;
                    checkCashDrawerBox.Visibility = System.Windows.Visibility.Collapsed;
                }
                // These two models keep only the non-fiscal settings grid visible. Every fiscal
                // tab and grid is collapsed, and neither mapping table is filled.
                otherSettings.Visibility = System.Windows.Visibility.Collapsed;
                printExchange.Visibility = System.Windows.Visibility.Collapsed;
                cashDraverSettingBox.Visibility = System.Windows.Visibility.Collapsed;
                cashDraverSettingLabel.Visibility = System.Windows.Visibility.Collapsed;
                connectionSettingsTab.Visibility = System.Windows.Visibility.Collapsed;
                registerTab.Visibility = System.Windows.Visibility.Collapsed;
                ffdVersionBox.Visibility = System.Windows.Visibility.Collapsed;
                ffdVersionLabel.Visibility = System.Windows.Visibility.Collapsed;
                printGrid.Visibility = System.Windows.Visibility.Collapsed;
                symbolsGrid.Visibility = System.Windows.Visibility.Collapsed;
                customerGrid.Visibility = System.Windows.Visibility.Collapsed;
                adress5Grid.Visibility = System.Windows.Visibility.Collapsed;
                adress4Grid.Visibility = System.Windows.Visibility.Collapsed;
                adress3Grid.Visibility = System.Windows.Visibility.Collapsed;
                adress2Grid.Visibility = System.Windows.Visibility.Collapsed;
                adress1Grid.Visibility = System.Windows.Visibility.Collapsed;
                inkassationGrid.Visibility = System.Windows.Visibility.Collapsed;

                // GetName is evaluated before Text and Tag are assigned, so if the lookup throws,
                // neither is set. Tag keeps the raw id that the double-click handler passes to
                // CashRegisterGUI.
                try { nfPrinter.Text = GetName(xmlRaw.Root.Elements("virtualChequePrinter").FirstOrDefault().Value.ToString()); nfPrinter.Tag = xmlRaw.Root.Elements("virtualChequePrinter").FirstOrDefault().Value.ToString(); } catch { }
                // bool.Parse accepts "true" or "false" in any letter case. Any other text throws,
                // and the check box keeps its XAML default.
                try { nfEmul24.IsChecked = bool.Parse(xmlRaw.Root.Elements("emulateDayShift").FirstOrDefault().Value.ToString()); } catch { }
                try { nfPrintCheq.IsChecked = bool.Parse(xmlRaw.Root.Elements("emulateFiscalCheques").FirstOrDefault().Value.ToString()); } catch { }
                try { nfZXprint.IsChecked = bool.Parse(xmlRaw.Root.Elements("emulateFiscalReports").FirstOrDefault().Value.ToString()); } catch { }
                // fullCheque and printNds are the same elements parseAll put into dishesPrint and
                // printNDS; here they go into the non-fiscal copies.
                try { nfPrintDish.IsChecked = bool.Parse(xmlRaw.Root.Elements("fullCheque").FirstOrDefault().Value.ToString()); } catch { }
                try { nfPrintNds.IsChecked = bool.Parse(xmlRaw.Root.Elements("printNds").FirstOrDefault().Value.ToString()); } catch { }
            }
            else
            {
                // Shtrih shows every optional fiscal control: fake document, drawer setting,
                // change printing, other settings and password. Only the Spark print mode is
                // hidden.
                if (type == "ShtrihDriver")
                {
                    fakeDocument.Visibility = System.Windows.Visibility.Visible;
                    cashDraverSettingBox.Visibility = System.Windows.Visibility.Visible;
                    cashDraverSettingLabel.Visibility = System.Windows.Visibility.Visible;
                    printExchange.Visibility = System.Windows.Visibility.Visible;
                    otherSettings.Visibility = System.Windows.Visibility.Visible;
                    passwordGrid.Visibility = System.Windows.Visibility.Visible;
                    sparkPrintModeGrid.Visibility = System.Windows.Visibility.Collapsed;

                }
                else if (type == "SparkDriver")
                {
                    // SparkDriver shows the Spark print mode grid and password. It hides the
                    // Shtrih-only controls.
                    fakeDocument.Visibility = System.Windows.Visibility.Collapsed;
                    cashDraverSettingBox.Visibility = System.Windows.Visibility.Collapsed;
                    cashDraverSettingLabel.Visibility = System.Windows.Visibility.Collapsed;
                    printExchange.Visibility = System.Windows.Visibility.Collapsed;
                    otherSettings.Visibility = System.Windows.Visibility.Visible;
                    passwordGrid.Visibility = System.Windows.Visibility.Visible;
                    sparkPrintModeGrid.Visibility = System.Windows.Visibility.Visible;
                }
                else if (type == "SparkFnDriver")
                {
                    // SparkFnDriver is set like SparkDriver except that the print mode grid stays
                    // hidden.
                    fakeDocument.Visibility = System.Windows.Visibility.Collapsed;
                    cashDraverSettingBox.Visibility = System.Windows.Visibility.Collapsed;
                    cashDraverSettingLabel.Visibility = System.Windows.Visibility.Collapsed;
                    printExchange.Visibility = System.Windows.Visibility.Collapsed;
                    otherSettings.Visibility = System.Windows.Visibility.Visible;
                    passwordGrid.Visibility = System.Windows.Visibility.Visible;
                    sparkPrintModeGrid.Visibility = System.Windows.Visibility.Collapsed;
                }
                else
                {
                    // Covers any other model, including "" when agentModel is missing.
                    // passwordGrid is not touched here, so parseAll's choice stands.
                    fakeDocument.Visibility = System.Windows.Visibility.Collapsed;
                    cashDraverSettingBox.Visibility = System.Windows.Visibility.Collapsed;
                    cashDraverSettingLabel.Visibility = System.Windows.Visibility.Collapsed;
                    printExchange.Visibility = System.Windows.Visibility.Collapsed;
                    otherSettings.Visibility = System.Windows.Visibility.Collapsed;
                    sparkPrintModeGrid.Visibility = System.Windows.Visibility.Collapsed;
                }

                // These hides and loads apply to every legacy model, whichever inner branch ran.
                nfSettingsGrid.Visibility = System.Windows.Visibility.Collapsed;
                atolDTO10Grid.Visibility = System.Windows.Visibility.Collapsed;
                macAdressGrid.Visibility = System.Windows.Visibility.Collapsed;
                // parseLegacyFisqal reads agentModel again itself rather than taking type as a
                // parameter.
                parseLegacyFisqal(xmlRaw);
                taxCategoryToTaxItemMappingFill(xmlRaw);
                paymentTypeToRegisterIdMappingsFill(xmlRaw);
            }
        }

        /// <summary>
        /// One row of the cash drawer table: the rank text, and the register name resolved from its
        /// id by GetName.
        /// </summary>
        private class drawers
        {
            public string rank { get; set; }
            public string name { get; set; }
        }

        /// <summary>
        /// Fills the connection tab for legacy models from settings/connectionInterface. It shows
        /// either the COM fields or the TCP fields, or hides the tab.
        /// </summary>
        private void parseLegacyFisqal(XDocument xmlRaw)
        {
            try
            {
                try
                {
                    // Both values default to "" so that a missing element falls through to the
                    // hide-the-tab case below.
                    string interfaceType = "";
                    string agent = "";
                    try { interfaceType = xmlRaw.Root.Elements("settings").Elements("connectionInterface").FirstOrDefault().Value.ToString(); } catch { }
                    try { agent = xmlRaw.Root.Elements("agentModel").FirstOrDefault().Value.ToString(); } catch { }

                    // The stored interface is shown before the Spark override. A SparkDriver
                    // stored as ETHERNET therefore keeps "ETHERNET" in the box, but that grid is
                    // hidden, and the COM fields are filled.
                    connectionTypeBox.Text = interfaceType;
                    if (agent == "SparkDriver")
                    {
                        interfaceType = "COM";//убираем возможность выбирать интерфейс
                        connectionTypeGrid.Visibility = System.Windows.Visibility.Collapsed;
                    }
                    // The match is exact and case-sensitive. Any other value, such as "com" or ""
                    // when the element is missing, collapses the whole connection settings tab.
                    if (interfaceType == "COM")
                    {
                        tcpAdressGrid.Visibility = System.Windows.Visibility.Collapsed;
                        tcpPortGrid.Visibility = System.Windows.Visibility.Collapsed;
                        try { comPortBox.Text = xmlRaw.Root.Elements("settings").Elements("portNumber").FirstOrDefault().Value.ToString(); } catch { }
                        try { comSpeedBox.Text = xmlRaw.Root.Elements("settings").Elements("baudRate").FirstOrDefault().Value.ToString(); } catch { }
                    }
                    else if (interfaceType == "ETHERNET")
                    {
                        comPortGrid.Visibility = System.Windows.Visibility.Collapsed;
                        comSpeedGrid.Visibility = System.Windows.Visibility.Collapsed;
                        try { tcpAdressBox.Text = xmlRaw.Root.Elements("settings").Elements("hostAddress").FirstOrDefault().Value.ToString(); } catch { }
                        try { tcpPortBox.Text = xmlRaw.Root.Elements("settings").Elements("hostPort").FirstOrDefault().Value.ToString(); } catch { }
                    }
                    else
                        connectionSettingsTab.Visibility = System.Windows.Visibility.Collapsed;

                }
                catch { }
            }
            catch { }
        }

        /// <summary>
        /// Загрузка табличных данных для множества кодов ставок НДС.
        /// </summary>
        /// <param name="xmlRaw"> XML-документ модели устройства. </param>
        private void taxCategoryToTaxItemMappingFill(XDocument xmlRaw)
        {
            // Builds one row per taxCategoryToTaxItemMapping/i. Each field has its own try and Add
            // comes after them all, so an i with every field missing still yields a row.
            List<taxCategoryToTaxItemMapping> settCategoryItem = new List<taxCategoryToTaxItemMapping>();
            try
            {
                // With no mapping element the loop does not run, and the grid still gets an empty
                // list as its ItemsSource.
                foreach (var elem in xmlRaw.Root.Elements("taxCategoryToTaxItemMapping").Elements("i"))
                {
                    taxCategoryToTaxItemMapping tax = new taxCategoryToTaxItemMapping();
                    try
                    {
                        try { tax.taxCategory = elem.Elements("taxCategoryId").FirstOrDefault().Value.ToString(); } catch { }
                        try { tax.taxCategoryPercent = elem.Elements("taxPercent").FirstOrDefault().Value.ToString(); } catch { }
                        // Worked case: with taxCategoryId missing, taxCategory is null, GetName
                        // returns dev_NoID without a query, and the name becomes that text
                        // followed by " ()" because taxCategoryPercent is also null.
                        try { tax.taxCategoryName = GetName(tax.taxCategory) + " (" + tax.taxCategoryPercent + ")"; } catch { }
                        try { tax.taxId = elem.Elements("taxItem").Elements("taxId").FirstOrDefault().Value.ToString(); } catch { }
                        try { tax.taxPercent = elem.Elements("taxItem").Elements("taxPercent").FirstOrDefault().Value.ToString(); } catch { }
                        // If taxName is missing the whole concatenation throws, so taxName stays
                        // null even when taxId and taxPercent were read.
                        try { tax.taxName = elem.Elements("taxItem").Elements("taxName").FirstOrDefault().Value.ToString() + " (id: " + tax.taxId + " - " + tax.taxPercent + "%)"; } catch { }

                        settCategoryItem.Add(tax);
                    }
                    catch { }
                }
                // A List is assigned once the loop ends, so the grid gets all rows at once.
                nalogGrid.ItemsSource = settCategoryItem;
            }
            catch { }
        }

        /// <summary>
        /// Загрузка табличных данных для множества кодов типов оплат и регистраторов расчетов, на котором они регистрируются.
        /// </summary>
        /// <param name="xmlRaw"> XML-документ модели устройства. </param>
        private void paymentTypeToRegisterIdMappingsFill(XDocument xmlRaw)
        {
            // A row here is dropped whole if paymentType or registerId is missing. As in the tax
            // table, a failed name lookup leaves the name empty and the row stays.
            List<paymentTypeToRegisterIdMappings> settPaymentsAndRegs = new List<paymentTypeToRegisterIdMappings>();
            try
            {
                foreach (var elem in xmlRaw.Root.Elements("paymentTypeToRegisterIdMappings").Elements("i"))
                {
                    try
                    {
                        paymentTypeToRegisterIdMappings PaymentAndReg = new paymentTypeToRegisterIdMappings();
                        // The paymentType value is read unguarded. A missing paymentType throws to
                        // the row's catch before Add, which drops the row.
                        string paymentType = elem.Elements("paymentType").FirstOrDefault().Value.ToString();
                        PaymentAndReg.paymentType = paymentType;
                        try { PaymentAndReg.paymentTypeName = GetName(paymentType); } catch { }
                        PaymentAndReg.registerId = elem.Elements("registerId").FirstOrDefault().Value.ToString();
                        settPaymentsAndRegs.Add(PaymentAndReg);
                    }
                    catch { }
                }
                // Rows keep document order, and the list is empty when there are no mappings.
                paymentTypesGrid.ItemsSource = settPaymentsAndRegs;
            }
            catch { }
        }


        /// <summary>
        /// One row of the payment table. paymentTypeName holds the GetName result for paymentType,
        /// and registerId is the raw text.
        /// </summary>
        private class paymentTypeToRegisterIdMappings
        {
            public string paymentType { get; set; }
            public string paymentTypeName { get; set; }
            public string registerId { get; set; }
        }

        /// <summary>
        /// One row of the tax table. The taxCategory fields come from the i element itself, the tax
        /// fields from its taxItem child.
        /// </summary>
        private class taxCategoryToTaxItemMapping
        {
            public string taxCategory { get; set; }
            public string taxCategoryPercent { get; set; }
            public string taxCategoryName { get; set; }
            public string taxPercent { get; set; }
            public string taxId { get; set; }
            public string taxName { get; set; }
        }

        /// <summary>
        /// Reads the fields shared by all models. It runs before any branch, so a branch may later
        /// hide what this fills or show what this hid.
        /// </summary>
        private void parseAll(XDocument xmlRaw)
        {
            // A password element is tried first, then accessKey. Only when both are missing is the
            // password grid collapsed; an empty element still counts as found.
            try { passwordBox.Text = xmlRaw.Root.Elements("settings").Elements("password").FirstOrDefault().Value.ToString(); }
            catch
            {
                try { passwordBox.Text = xmlRaw.Root.Elements("settings").Elements("accessKey").FirstOrDefault().Value.ToString(); }
                catch { passwordGrid.Visibility = System.Windows.Visibility.Collapsed; }
            }
            try { printExchange.IsChecked = bool.Parse(xmlRaw.Root.Elements("printChange").FirstOrDefault().Value.ToString()); } catch { }
            // useSlipDoc "1" checks the box and any other present value clears it. A missing
            // element leaves the XAML default.
            try { if (xmlRaw.Root.Elements("settings").Elements("useSlipDoc").FirstOrDefault().Value.ToString() == "1") { fakeDocument.IsChecked = true; } else { fakeDocument.IsChecked = false; } } catch { }
            try { sparkPrintModeBox.Text = xmlRaw.Root.Elements("settings").Elements("restaurantPrintOption").FirstOrDefault().Value.ToString(); } catch { }
            // drawerOptions "1" selects "IBM" and any other present value selects "ШТРИХ". A
            // missing element leaves the box untouched.
            try { if (xmlRaw.Root.Elements("settings").Elements("drawerOptions").FirstOrDefault().Value.ToString() == "1") { cashDraverSettingBox.Text = "IBM"; } else { cashDraverSettingBox.Text = "ШТРИХ"; } } catch { }
            // number, charCount and closeEncashmentSetup are copied as text without any numeric
            // parsing.
            try { cashNumBox.Text = xmlRaw.Root.Elements("number").FirstOrDefault().Value.ToString(); } catch { }
            try { symbolsCountBox.Text = xmlRaw.Root.Elements("charCount").FirstOrDefault().Value.ToString(); } catch { }
            try { inkassationBox.Text = xmlRaw.Root.Elements("closeEncashmentSetup").FirstOrDefault().Value.ToString(); } catch { }
            try { numberPrint.IsChecked = bool.Parse(xmlRaw.Root.Elements("printOrderNumber").FirstOrDefault().Value.ToString()); } catch { }
            try { dishesPrint.IsChecked = bool.Parse(xmlRaw.Root.Elements("fullCheque").FirstOrDefault().Value.ToString()); } catch { }
            try { printNDS.IsChecked = bool.Parse(xmlRaw.Root.Elements("printNds").FirstOrDefault().Value.ToString()); } catch { }
            try
            {
                ObservableCollection<drawers> drData = new ObservableCollection<drawers>();
                // Each cashDrawers/i yields one row, built from its rank and cashRegister. An i
                // whose lookup throws is skipped without affecting the rest.
                foreach (var elem in xmlRaw.Root.Elements("cashDrawers").Elements("i"))
                {
                    try
                    {
                        drawers data = new drawers();
                        string strData = elem.Elements("rank").FirstOrDefault().Value.ToString();
                        string deviceNameID = elem.Elements("cashRegister").FirstOrDefault().Value.ToString();
                        // Shows the register's display name instead of its raw cashRegister id.
                        string deviceName = GetName(deviceNameID);
                        data.name = deviceName;
                        data.rank = strData;
                        drData.Add(data);
                    }
                    catch { }
                }
                // Set even when no rows were read, which replaces any previous source with an
                // empty collection.
                cashDrawersData.ItemsSource = drData;
            }
            catch { }

            try { ffdVersionBox.Text = xmlRaw.Root.Elements("ofdProtocolVersion").FirstOrDefault().Value.ToString(); } catch { }
            try
            {
                // isEnabled is parsed first. If it is missing or not a bool, nothing below runs
                // and the catch hides the whole customer display grid.
                bool availability = bool.Parse(xmlRaw.Root.Elements("customerDisplaySettings").Elements("isEnabled").FirstOrDefault().Value.ToString());
                customerScreenCheck.IsChecked = availability;
                customerTextAwaitBox.Text = xmlRaw.Root.Elements("customerDisplaySettings").Elements("idleText").FirstOrDefault().Value.ToString();
                // The fields are enabled only when isEnabled is true. When it is false, the values
                // still show but greyed out.
                customerTextAwaitBox.IsEnabled = availability;
                customerTextAwaitLabel.IsEnabled = availability;
                customerSymbolsBox.Text = xmlRaw.Root.Elements("customerDisplaySettings").Elements("chars").FirstOrDefault().Value.ToString();
                customerSymbolsBox.IsEnabled = availability;
                customerSymbolsLabel.IsEnabled = availability;
                customerStringsBox.Text = xmlRaw.Root.Elements("customerDisplaySettings").Elements("rows").FirstOrDefault().Value.ToString();
                customerStringsLabel.IsEnabled = availability;
                customerStringsBox.IsEnabled = availability;
            }
            catch
            {
                // Also reached partway through. For example, isEnabled true with idleText present
                // but chars missing fills and enables the idle text, then throws at chars. Control
                // then lands here, which unchecks the box and collapses the grid.
                bool availability = false;
                customerScreenCheck.IsChecked = availability;
                customerGrid.Visibility = System.Windows.Visibility.Collapsed;
                customerTextAwaitBox.IsEnabled = availability;
                customerTextAwaitLabel.IsEnabled = availability;
                customerSymbolsBox.IsEnabled = availability;
                customerSymbolsLabel.IsEnabled = availability;
                customerStringsLabel.IsEnabled = availability;
                customerStringsBox.IsEnabled = availability;
            }

            // Set by any one of the five reads below succeeding, and used to decide whether the
            // address grids stay visible.
            bool otherSett = false;

            try { adressNormalBox.Text = xmlRaw.Root.Elements("commonSettlementPlace").Elements("address").FirstOrDefault().Value.ToString(); otherSett = true; } catch { }
            try { placeNormalBox.Text = xmlRaw.Root.Elements("commonSettlementPlace").Elements("place").FirstOrDefault().Value.ToString(); otherSett = true; } catch { }
            try { adressCourierBox.Text = xmlRaw.Root.Elements("deliveryByCourierSettlementPlace").Elements("address").FirstOrDefault().Value.ToString(); otherSett = true; } catch { }
            try { placeCourierBox.Text = xmlRaw.Root.Elements("deliveryByCourierSettlementPlace").Elements("place").FirstOrDefault().Value.ToString(); otherSett = true; } catch { }
            // A present checkCashDrawer alone is enough to keep the address grids shown, even with
            // empty address boxes.
            try { checkCashDrawerBox.IsChecked = bool.Parse(xmlRaw.Root.Elements("checkCashDrawer").FirstOrDefault().Value.ToString()); otherSett = true; } catch { }
            // Only when none of the five elements exist are the five address grids collapsed. The
            // CashServerDriver branch collapses them later anyway.
            if (otherSett == false)
            {
                adress5Grid.Visibility = System.Windows.Visibility.Collapsed;
                adress4Grid.Visibility = System.Windows.Visibility.Collapsed;
                adress3Grid.Visibility = System.Windows.Visibility.Collapsed;
                adress2Grid.Visibility = System.Windows.Visibility.Collapsed;
                adress1Grid.Visibility = System.Windows.Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Загрузка параметров подключения и печати внешнего драйвера ККТ
        /// </summary>
        /// <param name="xmlRaw"> XML-документ модели устройства. </param>
        private void parseAtol(XDocument xmlRaw)
        {
            // Holds the name of the default ConnectionType value, copied into connectionType.
            string tempDevices = "";
            try
            {
                // Expected shape: settings/settings/i. Each i has a name, and either a plain value
                // or a values list of i entries with isDefault, label and name. Every recognized
                // name is checked separately against each i.
                foreach (var elems in xmlRaw.Root.Elements("settings").Elements("settings"))
                {//Общие параметры
                    foreach (var elem in elems.Elements("i"))
                    {
                        try
                        {
                            // Several values marked default are not rejected: the loop keeps
                            // overwriting, so the last default in document order is the one shown.
                            if (elem.Elements("name").FirstOrDefault().Value.ToString() == "ConnectionType")
                            {
                                try
                                {
                                    foreach (var elemCon in elem.Elements("values"))
                                    {
                                        foreach (var elemConnect in elemCon.Elements("i"))
                                        {
                                            // ToLower makes "True" and "TRUE" count as true. An
                                            // entry without isDefault throws to the catch below,
                                            // and the rest of that values list is skipped.
                                            if (elemConnect.Elements("isDefault").FirstOrDefault().Value.ToString().ToLower() == "true")
                                            {
                                                connectionTypeBox.Text = elemConnect.Elements("label").FirstOrDefault().Value.ToString();
                                                tempDevices = elemConnect.Elements("name").FirstOrDefault().Value.ToString(); ;
                                                connectionType = tempDevices;
                                            }
                                        }
                                    }
                                }
                                catch { }
                            }
                        }
                        catch { }
                        // Each name check has its own try. An i without a name element throws in
                        // every check and fills nothing.
                        try
                        {
                            if (elem.Elements("name").FirstOrDefault().Value.ToString() == "ComPortNumber")
                            {
                                // Plain settings copy their value element straight into the text
                                // box, with no validation.
                                try { comPortBox.Text = elem.Elements("value").FirstOrDefault().Value.ToString(); } catch { }
                            }
                        }
                        catch { }
                        try
                        {
                            // The speed box shows the default entry's label, not its name.
                            if (elem.Elements("name").FirstOrDefault().Value.ToString() == "BaudRate")
                            {
                                try
                                {
                                    foreach (var elemCon in elem.Elements("values"))
                                    {
                                        foreach (var elemConnect in elemCon.Elements("i"))
                                        {
                                            if (elemConnect.Elements("isDefault").FirstOrDefault().Value.ToString().ToLower() == "true")
                                            {
                                                comSpeedBox.Text = elemConnect.Elements("label").FirstOrDefault().Value.ToString();
                                            }
                                        }
                                    }
                                }
                                catch { }
                            }
                        }
                        catch { }
                        try
                        {
                            if (elem.Elements("name").FirstOrDefault().Value.ToString() == "IpAddress")
                            {
                                try { tcpAdressBox.Text = elem.Elements("value").FirstOrDefault().Value.ToString(); } catch { }
                            }
                        }
                        catch { }
                        try
                        {
                            if (elem.Elements("name").FirstOrDefault().Value.ToString() == "IpPort")
                            {
                                try { tcpPortBox.Text = elem.Elements("value").FirstOrDefault().Value.ToString(); } catch { }
                            }
                        }
                        catch { }
                        try
                        {
                            if (elem.Elements("name").FirstOrDefault().Value.ToString() == "MacAddress")
                            {
                                try { macAdressBox.Text = elem.Elements("value").FirstOrDefault().Value.ToString(); } catch { }
                            }
                        }
                        catch { }
                        try
                        {
                            if (elem.Elements("name").FirstOrDefault().Value.ToString() == "PrintFooter")
                            {
                                // bool.Parse fails on anything other than true or false in some
                                // letter case, and then the footer check box keeps its default.
                                try { printFisqalBottomCheck.IsChecked = bool.Parse(elem.Elements("value").FirstOrDefault().Value.ToString()); } catch { }
                            }
                        }
                        catch { }
                        try
                        {
                            // The OFD connection uses the same default-entry selection as
                            // ConnectionType, but only the label is kept.
                            if (elem.Elements("name").FirstOrDefault().Value.ToString() == "OfdConnection")
                            {
                                try
                                {
                                    foreach (var elemCon in elem.Elements("values"))
                                    {
                                        foreach (var elemConnect in elemCon.Elements("i"))
                                        {
                                            if (elemConnect.Elements("isDefault").FirstOrDefault().Value.ToString().ToLower() == "true")
                                            {
                                                ofdConnectionType.Text = elemConnect.Elements("label").FirstOrDefault().Value.ToString();
                                            }
                                        }
                                    }
                                }
                                catch { }
                            }
                        }
                        catch { }
                        try
                        {
                            // The font number and double width/height values for F0 to F2 are
                            // copied as raw text, not parsed.
                            if (elem.Elements("name").FirstOrDefault().Value.ToString() == "F0FontNumber")
                            {
                                try { fontNumberf0.Text = elem.Elements("value").FirstOrDefault().Value.ToString(); } catch { }
                            }
                        }
                        catch { }
                        try
                        {
                            if (elem.Elements("name").FirstOrDefault().Value.ToString() == "F0IsDoubleWidth")
                            {
                                try { wf0.Text = elem.Elements("value").FirstOrDefault().Value.ToString(); } catch { }
                            }
                        }
                        catch { }
                        try
                        {
                            if (elem.Elements("name").FirstOrDefault().Value.ToString() == "F0IsDoubleHeight")
                            {
                                try { hf0.Text = elem.Elements("value").FirstOrDefault().Value.ToString(); } catch { }
                            }
                        }
                        catch { }
                        try
                        {
                            if (elem.Elements("name").FirstOrDefault().Value.ToString() == "F1FontNumber")
                            {
                                try { fontNumberf1.Text = elem.Elements("value").FirstOrDefault().Value.ToString(); } catch { }
                            }
                        }
                        catch { }
                        try
                        {
                            if (elem.Elements("name").FirstOrDefault().Value.ToString() == "F1IsDoubleWidth")
                            {
                                try { wf1.Text = elem.Elements("value").FirstOrDefault().Value.ToString(); } catch { }
                            }
                        }
                        catch { }
                        try
                        {
                            if (elem.Elements("name").FirstOrDefault().Value.ToString() == "F1IsDoubleHeight")
                            {
                                try { hf1.Text = elem.Elements("value").FirstOrDefault().Value.ToString(); } catch { }
                            }
                        }
                        catch { }
                        try
                        {
                            if (elem.Elements("name").FirstOrDefault().Value.ToString() == "F2FontNumber")
                            {
                                try { fontNumberf2.Text = elem.Elements("value").FirstOrDefault().Value.ToString(); } catch { }
                            }
                        }
                        catch { }
                        try
                        {
                            if (elem.Elements("name").FirstOrDefault().Value.ToString() == "F2IsDoubleWidth")
                            {
                                try { wf2.Text = elem.Elements("value").FirstOrDefault().Value.ToString(); } catch { }
                            }
                        }
                        catch { }
                        try
                        {
                            if (elem.Elements("name").FirstOrDefault().Value.ToString() == "F2IsDoubleHeight")
                            {
                                try { hf2.Text = elem.Elements("value").FirstOrDefault().Value.ToString(); } catch { }
                            }
                        }
                        catch { }
                        try
                        {
                            // The time sync value is shown as its raw text.
                            if (elem.Elements("name").FirstOrDefault().Value.ToString() == "SyncDateTimeWithPos")
                            {
                                try { syncTimeBox.Text = elem.Elements("value").FirstOrDefault().Value.ToString(); } catch { }
                            }
                        }
                        catch { }
                    }
                }
            }
            catch { }
        }
        /// <summary>
        /// Метод для получения имени из braratro по его ID
        /// </summary>
        /// <param name="id">ID устройства в braratro</param>
        /// <returns>Имя устройства</returns>
        private string GetName(string id)
        {
            // A null or empty id returns the localized dev_NoID text without querying the
            // database.
            if (String.IsNullOrEmpty(id))
                return VM._dataContext.lang.dev_NoID;
            // LIKE with % on both sides matches any Entities id that contains id, and the first
            // row returned is used. Single quotes are doubled so the id stays inside the SQL
            // string literal. With no match, devdb is null and reading devdb.xml throws; every
            // caller in this class wraps the call in a try.
            var devdb = SQLUsage.GetDatabase("SELECT * FROM Entities WHERE id like '%" + id.Replace("'", "''") + "%';", MainWindow.SQLConnectionClass).FirstOrDefault();
            var xml = XDocument.Parse(devdb.xml);
            string name = "";
            // The name element is tried first, then friendlyName; if both are missing, name stays
            // "".
            try { name = xml.Root.Elements("name").FirstOrDefault().Value.ToString(); } catch
            { try { name = xml.Root.Elements("friendlyName").FirstOrDefault().Value.ToString(); } catch { } }
            // The raw name, which may be "", goes through OrderCheck.Res.braratroNames.getName,
            // and that result is returned.
            name = OrderCheck.Res.braratroNames.getName(name);
            return name;
        }

        /// <summary>
        /// Opens the virtual cheque printer's settings in a modal CashRegisterGUI. It uses the raw
        /// id kept in Tag and the display name in Text, and does nothing while Text is empty.
        /// </summary>
        private void nfPrinter_MouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            try
            {
                if (!string.IsNullOrEmpty(nfPrinter.Text))
                {
                    // ShowDialog blocks until the dialog closes. Any exception from building or
                    // showing it is written to logs with its message and stack trace.
                    var gui = new CashRegisterGUI(nfPrinter.Tag.ToString(), nfPrinter.Text);
                    gui.ShowDialog();
                }
            }
            catch (Exception exc)
            {
                logs.Write(exc.Message, exc.StackTrace);
            }
        }
    }
}
