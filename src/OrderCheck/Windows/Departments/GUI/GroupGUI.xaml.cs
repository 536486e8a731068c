/*
 * Shows the settings of one department group, read from that group's XML, on a WPF page with
 * general, cooking map, payment type and tax system tabs. The constructor puts the raw XML in a
 * hidden text box. GetFiscals, GetTaxVates, GetSettings and cookingPlacesGroup then each parse the
 * same XML on their own and fill their part of the page. Ids found in the XML are turned into
 * names by SQL lookups on the Entities and Products tables through SQLUsage and helper, and many
 * names also pass through braratroNames.getName. Most lookups have their own try/catch that logs
 * and leaves the field at its default. The double-click and menu handlers open CashRegisterGUI
 * dialogs with ids kept in control Tags or in the selected fiscalInfo.
 */
using OrderCheck.language;
using OrderCheck.Methods;
using OrderCheck.Methods.mainPageMethods;
using OrderCheck.Res;
using OrderCheck.Windows.Departments;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Data.OleDb;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Interop;
using System.Xml;
using System.Xml.Linq;

namespace OrderCheck.Windows.Departments.GUI
{
    /// <summary>
    /// Логика взаимодействия для GroupGUI.xaml
    /// </summary>
    public partial class GroupGUI : Page
    {
        /// <summary>
        /// Static, so every GroupGUI instance shares it. True means the raw XML box is hidden and
        /// the button offers "XML". The constructor sets it to true, so opening a new page also
        /// resets the state that another open page reads on its next toggle.
        /// </summary>
        public static bool xmlEnable = false;
        /// <summary>
        /// Read once, when the page object is created and before the constructor body runs.
        /// ApplyLocalization and the column names built in cookingPlacesGroup use this reference,
        /// so if VM._dataContext.lang later points to another object, this page does not see it.
        /// </summary>
        private langModel currentLang = VM._dataContext.lang;

        /// <summary>
        /// The call order matters. The order-type fiscal grid is hidden before cookingPlacesGroup
        /// runs, so only its ORDER_TYPE mode shows it. GetTaxVates runs before ApplyLocalization,
        /// so when it searches tax grid columns by fixed header text it sees the headers the page
        /// starts with. GetTaxVates parses the XML outside any try, so XML that does not parse
        /// makes this constructor throw.
        /// </summary>
        public GroupGUI(departmentsInfo item)
        {
            InitializeComponent();
            orderTypeFisqal.Visibility = System.Windows.Visibility.Hidden;
            orderTypeFisqalText.Visibility = System.Windows.Visibility.Hidden;
            // The raw XML is loaded but hidden. xmlEnable is set to match that hidden state, so
            // the first click of XMLChangeButton shows the box and relabels the button "GUI".
            xmlBox.Text = item.xml;
            xmlBox.Visibility = System.Windows.Visibility.Hidden;
            xmlEnable = true;
            XMLChangeButton.Content = "XML";

            // GetFiscals leaves out points of sale marked deleted, so the list holds only the
            // rest.
            var list = GetFiscals(item.xml);
            this.fasqalData.ItemsSource = list;
            // Grouping is set on the default view of the list, which the ListView shares, so rows
            // appear under one header per distinct agentName value. Entries whose agent lookup
            // failed all fall under the empty name.
            var view = (System.Windows.Data.CollectionView)System.Windows.Data.CollectionViewSource.GetDefaultView(this.fasqalData.ItemsSource);
            var groupDescription = new System.Windows.Data.PropertyGroupDescription("agentName");
            view.GroupDescriptions.Add(groupDescription);

            // Each of these three parses item.xml again on its own, and none of them uses
            // another's results.
            GetTaxVates(item.xml);
            GetSettings(item.xml);
            cookingPlacesGroup(item.xml);

            ApplyLocalization();
        }

        /// <summary>
        /// Doubles each single quote so the value can sit inside a quoted SQL literal, e.g. a'b
        /// becomes a''b. Null passes through as null, which string concatenation turns into empty
        /// text. The LIKE wildcards % and _ are left unchanged, so in this class's LIKE queries
        /// they still act as wildcards.
        /// </summary>
        private static string escapeSql(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Sets every caption on the page from currentLang. It only assigns text, so calling it
        /// again rewrites the same captions from the same language object.
        /// </summary>
        public void ApplyLocalization()
        {
            tabGeneral.Header = currentLang.grpGeneralSettings;
            lblGroupName.Content = currentLang.grpName + ":";
            lblServiceMode.Content = currentLang.grpServiceMode + ":";
            isTabModeBox.Content = currentLang.grpUseTabs;
            lblReportPrinter.Content = currentLang.grpReportPrinter;
            lblAllowFiscalGroupOverride.Content = currentLang.grpAllowFiscalGroupOverride;
            askCashierForMultiCashRegisterPaymentBox.Content = currentLang.grpAskCashierForMultiCashRegisterPayment;
            servicePrintOnOrderExitBox.Content = currentLang.grpServicePrintOnOrderExit;
            lblMainTerminal.Content = currentLang.grpMainTerminal + ":";
            lblPointsOfSale.Content = currentLang.grpPointsOfSale;
            miDeviceSettings.Header = currentLang.grpDeviceSettings;
            miPcSettings.Header = currentLang.grpComputerSettings;
            // Grid column headers get one space on each side; the labels above do not.
            colName.Header = " " + currentLang.grpName + " ";
            colCashRegister.Header = " " + currentLang.grpCashRegister + " ";
            colFFD.Header = " " + currentLang.grpFFD + " ";
            colConception.Header = " " + currentLang.grpConception + " ";
            colReceiptPrinter.Header = " " + currentLang.grpReceiptPrinter + " ";
            colDefaultFR.Header = " " + currentLang.grpDefaultFR + " ";
            colDeleted.Header = " " + currentLang.grpDeleted + " ";
            lblDefaultTable.Content = currentLang.grpDefaultTable;
            lblDetermineMenu.Content = currentLang.grpDetermineMenuComposition;
            withoutUseTerminalMenuBox.Content = currentLang.grpByTableOrderOpened;
            useTerminalMenuBox.Content = currentLang.grpByTerminalOrderEdited;
            clientCardBindingModeEnabledBox.Content = currentLang.grpRequireClientCardBinding;
            servicePrintAdditionalChequeBox.Content = currentLang.grpPrintAdditionalCheque;
            lblMaxCourse.Content = currentLang.grpMaxCourseNumber;
            orderTypeFisqalText.Content = currentLang.grpSplitByOrderType;
            tabCookingMap.Header = currentLang.grpCookingMap;
            lblGeneralCookingMap.Content = currentLang.grpGeneralCookingMap;
            lblDishExceptions.Content = currentLang.grpDishExceptions;
            tabPaymentTypes.Header = currentLang.grpPaymentTypesSetup;
            defaultPaymentTypeCheck.Content = currentLang.grpDefaultPaymentType;
            lblAllowedPaymentTypes.Content = currentLang.grpAllowedPaymentTypes;
            printArticleOnChequeBox.Content = currentLang.grpPrintArticleOnCheque;
            tabTaxSystems.Header = currentLang.grpTaxSystemsSetup;
            isTaxationSystemByOrderTypeBox.Content = currentLang.grpTaxSystemByOrderType;
            isTaxationSystemByCookingPlaceTypeBox.Content = currentLang.grpTaxSystemByCookingPlace;
            isManuallySelectionTaxationSystemForPrepayBox.Content = currentLang.grpManualTaxForPrepay;
            // The tax grid and the prepay grid get the same order type and tax system captions.
            _ot.Header = currentLang.grpOrderTypes;
            _cp.Header = currentLang.grpCookingPlaceTypes;
            _ts.Header = currentLang.grpTaxSystem;
            _prepayOt.Header = currentLang.grpOrderTypes;
            _prepayTs.Header = currentLang.grpTaxSystem;
        }

        /// <summary>
        /// Fills three grids: cookingPlacesGrid with the default cooking map, orderTypeFisqal (only
        /// in one mode) with per-order-type fiscal overrides, and cookingPlaceOverrideGrid with
        /// per-dish exceptions. It reads the fiscal section map, the default map and the override
        /// map from the XML, and picks a table builder from scripts by the allowFiscalGroupOverride
        /// mode. It then resolves each overridden dish to its product name, cooking place type and
        /// cooking place through SQL. An outer try logs any failure and leaves bound whatever grids
        /// were already bound.
        /// </summary>
        private void cookingPlacesGroup(string xml)
        {
            try
            {
                // Points of sale are read from the group XML, while cooking place types and order
                // types are fetched by scripts without it.
                List<pointOfSale> pointsOfSale = scripts.GetFisqalsWithPointOfSale(xml);

                List<cookingPlaceType> cookingPlaces = scripts.GetCookingPlaces();

                List<orderType> orderTypes = scripts.GetOrderType();
                // Parsing sits inside the outer try, so here unparsable XML is only logged and the
                // grids stay empty.
                XDocument doc = XDocument.Parse(xml);

                //СОЗДАНИЕ ИЗ XML
                IEnumerable<XElement> defaultCookingPlaceMap = doc.Root.Elements("defaultCookingPlaceMap");
                IEnumerable<XElement> cookingPlaceOverride = doc.Root.Elements("cookingPlaceOverride");
                IEnumerable<XElement> fiscalGroupOverrideByCookingPlaceType = doc.Root.Elements("fiscalGroupOverrideByCookingPlaceType");
                IEnumerable<XElement> fiscalGroupOverrideByOrderType = doc.Root.Elements("fiscalGroupOverrideByOrderType");
                IEnumerable<XElement> fiscalSectionMap = doc.Root.Elements("fiscalSectionMap");
                Dictionary<string, string> fiscalSectionDictionary = new Dictionary<string, string>();
                try
                {
                    // Each fiscalSectionMap element replaces the dictionary rather than adding to
                    // it, so with several elements only the last one that parses is kept. The try
                    // sits outside the loop, so a failure also stops the elements after it.
                    foreach (var ro in fiscalSectionMap)
                    {
                        // k and v children are paired by position, e.g. k A, k B, v 1, v 2 gives
                        // {A: 1, B: 2}. Surplus k or v elements are dropped, and a repeated key
                        // makes ToDictionary throw.
                        fiscalSectionDictionary = ro.Elements("k").Zip(ro.Elements("v"), (k, s) => new KeyValuePair<string, string>(k.Value, s.Value)).ToDictionary(x => x.Key, x => x.Value);
                    }
                }
                catch (Exception e)
                {
                    Console.WriteLine(e.Message + "\r" + e.StackTrace);
                }
                // A missing allowFiscalGroupOverride is read as "", which the final else below
                // gives the default map. ToUpper makes the mode comparison case-insensitive.
                string allowFiscalGroupOverride = ((string)doc.Root.Elements("allowFiscalGroupOverride").FirstOrDefault() ?? "").ToUpper();

                // Both maps start empty, so the table builders below get empty maps when the XML
                // has no defaultCookingPlaceMap or it fails to parse.
                Dictionary<string, string> element1List = new Dictionary<string, string>();
                Dictionary<string, string> element2List = new Dictionary<string, string>();

                try
                {
                    foreach (var prods in defaultCookingPlaceMap)
                    {
                        // A per-element try: if one element fails, element1List keeps what the
                        // last successful element set, since it is assigned only after both calls
                        // succeed.
                        try
                        {
                            // Each k pairs with the cookingPlace children of the v elements, taken
                            // in order. A v without a cookingPlace child adds nothing, so later
                            // values shift onto earlier keys.
                            Dictionary<string, string> elem1 = prods.Elements("k").Zip(prods.Elements("v").Elements("cookingPlace"), (k, s) => new KeyValuePair<string, string>(k.Value, s.Value)).ToDictionary(x => x.Key, x => x.Value);

                            element2List = scripts.GetAdditionalCookingMapping(prods);
                            element1List = elem1;
                        }
                        catch (Exception e)
                        {
                            Console.WriteLine(e.Message + "\r" + e.StackTrace);
                        }
                    }
                }
                catch (Exception e)
                {
                    Console.WriteLine(e.Message + "\r" + e.StackTrace);
                }

                // The mode text was upper-cased above, so "order_type" selects ORDER_TYPE.
                // UNSPECIFIED and any unknown or missing mode both build the same table with
                // getDataWithoutFisqal. Only COOKING_PLACE_TYPE and ORDER_TYPE pass their override
                // elements.
                if (allowFiscalGroupOverride == "UNSPECIFIED")
                {
                    DataTable dtPrinters = scripts.getDataWithoutFisqal(pointsOfSale, cookingPlaces, fiscalSectionDictionary, element1List, element2List);

                    cookingPlacesGrid.ItemsSource = dtPrinters.DefaultView;
                }
                else if (allowFiscalGroupOverride == "COOKING_PLACE_TYPE")
                {
                    // The raw fiscalGroupOverrideByCookingPlaceType elements go to
                    // scripts.getDataWithFisqal unchanged.
                    DataTable dtPrinters = scripts.getDataWithFisqal(pointsOfSale, cookingPlaces, fiscalSectionDictionary, element1List, element2List, fiscalGroupOverrideByCookingPlaceType);

                    cookingPlacesGrid.ItemsSource = dtPrinters.DefaultView;
                }
                else if (allowFiscalGroupOverride == "ORDER_TYPE")
                {
                    // The default table still fills the main grid. The order-type table is built
                    // from order types instead of cooking place types and goes to the second grid,
                    // which is made visible with its label only here.
                    DataTable dtDefaults = scripts.getDataWithoutFisqal(pointsOfSale, cookingPlaces, fiscalSectionDictionary, element1List, element2List);
                    DataTable dtByOT = scripts.getDataWithByOrderType(pointsOfSale, orderTypes, fiscalSectionDictionary, element1List, element2List, fiscalGroupOverrideByOrderType);

                    cookingPlacesGrid.ItemsSource = dtDefaults.DefaultView;
                    orderTypeFisqal.Visibility = System.Windows.Visibility.Visible;
                    orderTypeFisqalText.Visibility = System.Windows.Visibility.Visible;
                    orderTypeFisqal.ItemsSource = dtByOT.DefaultView;
                }
                else
                {
                    DataTable dtDefaults = scripts.getDataWithoutFisqal(pointsOfSale, cookingPlaces, fiscalSectionDictionary, element1List, element2List);

                    cookingPlacesGrid.ItemsSource = dtDefaults.DefaultView;
                }

                try
                {
                    // Same last-element-wins parsing as the default map: each cookingPlaceOverride
                    // element replaces both maps, and a failing element leaves the previous ones.
                    Dictionary<string, string> groupCookingPlaceOverride = new Dictionary<string, string>();
                    Dictionary<string, string> groupFiscalGroupOverrideByOrderType = new Dictionary<string, string>();
                    foreach (var prods in cookingPlaceOverride)
                    {
                        try
                        {
                            Dictionary<string, string> elem1 = prods.Elements("k").Zip(prods.Elements("v").Elements("cookingPlace"), (k, s) => new KeyValuePair<string, string>(k.Value, s.Value)).ToDictionary(x => x.Key, x => x.Value);
                            // This map comes from scripts.GetAdditionalCookingMapping and feeds
                            // only the additional sections column, matched by dish id.
                            Dictionary<string, string> elem2 = scripts.GetAdditionalCookingMapping(prods);

                            groupCookingPlaceOverride = elem1;
                            groupFiscalGroupOverrideByOrderType = elem2;
                        }
                        catch (Exception e)
                        {
                            Console.WriteLine(e.Message + "\r" + e.StackTrace);
                        }
                    }

                    // The localized strings serve both as column names and as row indexers below.
                    // If two of them are equal, Columns.Add throws a DuplicateNameException; the
                    // catch below logs it and this grid stays unbound.
                    DataTable dtGrid2 = new DataTable();

                    dtGrid2.Columns.Add(currentLang.grpColDish);
                    dtGrid2.Columns.Add(currentLang.grpColCookingPlaceType);
                    dtGrid2.Columns.Add(currentLang.grpColWhereToCook);
                    dtGrid2.Columns.Add(currentLang.grpColAdditionalSections);

                    // All restaurant sections are loaded once, before the loop, instead of once
                    // per dish.
                    ObservableCollection<OrdersDB> cs = SQLUsage.GetDatabase("SELECT * FROM Entities where type = 'Resto.CashServer.Data.RestaurantSection'", MainWindow.SQLConnectionClass);
                    foreach (var dishKey in groupCookingPlaceOverride.Keys)
                    {
                        try
                        {
                            // Keys are unique, so this finds the entry the loop is on: kol.Key is
                            // the dish id and kol.Value the cooking place id.
                            var kol = groupCookingPlaceOverride.FirstOrDefault(x => x.Key == dishKey);
                            string dishId = kol.Key;
                            string cookingPlace = kol.Value;

                            OrdersDB ordersDB = cs.FirstOrDefault(x => x.id == cookingPlace);

                            try
                            {
                                string additionalSection = "";

                                try
                                {
                                    // Dish ids are matched ignoring case. With no match,
                                    // FirstOrDefault yields the default pair, whose Value is null,
                                    // so additionalSection becomes null.
                                    additionalSection = groupFiscalGroupOverrideByOrderType.FirstOrDefault(x => x.Key.ToString().ToUpper() == dishId.ToUpper()).Value;
                                }
                                catch (Exception e)
                                {
                                    Console.WriteLine(e.Message + "\r" + e.StackTrace);
                                }

                                DataRow dtRow = dtGrid2.NewRow();

                                string prodName = "";
                                // These are the defaults shown when a lookup fails: the cooking
                                // place type cell reads the literal text "null", and the other
                                // cells stay empty.
                                string cpName = "null";
                                string match = "";

                                try
                                {
                                    // The cooking place entity is the first Entities row whose id
                                    // contains the value, so an exact match is not required. Its
                                    // name element goes through braratroNames.getName. Any failure
                                    // leaves the cell empty and is not logged.
                                    match = braratroNames.getName(
                                        XDocument.Parse(SQLUsage.GetDatabase("SELECT * FROM Entities WHERE id like '%" + escapeSql(cookingPlace) + "%';", MainWindow.SQLConnectionClass).FirstOrDefault().xml)
                                            .Root.Elements("name").FirstOrDefault()
                                            .Value.ToString()
                                        );
                                }
                                catch (Exception e)
                                {
                                }

                                try
                                {
                                    // Products are also matched by an id that contains the dish
                                    // id. A failure leaves the dish cell empty and is not logged.
                                    prodName = SQLUsage.RunAndReturn("SELECT NameValue FROM Products WHERE id like '%" + escapeSql(dishId) + "%'", MainWindow.SQLConnectionClass);
                                }
                                catch (Exception e)
                                {
                                }
                                try
                                {
                                    // The product's CookingPlaceType id is looked up, ignoring
                                    // case, in the list from scripts.GetCookingPlaces. With no
                                    // match, FirstOrDefault returns null, reading name throws, and
                                    // cpName keeps "null".
                                    string cpQuery = "SELECT CookingPlaceType FROM Products WHERE id like '%" + escapeSql(dishId) + "%'";
                                    string cpId = SQLUsage.RunAndReturn(cpQuery, MainWindow.SQLConnectionClass);
                                    cpName = cookingPlaces.FirstOrDefault(x => x.id.ToUpper() == cpId.ToUpper()).name;
                                }
                                catch (Exception e)
                                {
                                }

                                dtRow[currentLang.grpColDish] = prodName;
                                dtRow[currentLang.grpColCookingPlaceType] = cpName;
                                dtRow[currentLang.grpColWhereToCook] = match;
                                dtRow[currentLang.grpColAdditionalSections] = additionalSection;

                                dtGrid2.Rows.Add(dtRow);
                            }
                            catch (Exception e)
                            {
                                // Reaching this catch drops only this dish's row; the loop goes on
                                // with the next dish.
                                Console.WriteLine("ROLPWEHIOGHJIOEHJIO!!!!! " + e.Message);
                            }
                        }
                        catch
                        {
                        }
                    }
                    // The grid is bound after the loop, so it shows every dish whose row was
                    // built, even when others failed.
                    cookingPlaceOverrideGrid.ItemsSource = dtGrid2.DefaultView;
                }
                catch (Exception e)
                {
                    Console.WriteLine(e.Message + "\r" + e.StackTrace);
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message + "\r" + e.StackTrace);
            }
        }

        /// <summary>
        /// Reads three flags from taxationSystemsSettings and fills taxGrid in one of four ways:
        /// tax systems by order type, by cooking place type, by both, or one system for the whole
        /// group. It then fills prepayTaxGrid from the prepay flag. Each tax system code is shown
        /// through braratroNames.getName with the TAXATIONSYSTEM_NAME_ prefix. Rows are built from
        /// the full order type and cooking place type lists, with a tax system filled in only where
        /// the XML gives one.
        /// </summary>
        private void GetTaxVates(string xml)
        {
            XDocument doc = XDocument.Parse(xml);
            // A flag stays false, and its checkbox as it was, when the element is missing (reading
            // Value on the null from FirstOrDefault throws) or when bool.Parse rejects its text.
            bool isManuallySelectionTaxationSystemForPrepay = false;
            bool isTaxationSystemByOrderType = false;
            bool isTaxationSystemByCookingPlaceType = false;

            try
            {
                try
                {
                    isManuallySelectionTaxationSystemForPrepay = bool.Parse(doc.Root.Elements("taxationSystemsSettings").Elements("isManuallySelectionTaxationSystemForPrepay").FirstOrDefault().Value.ToString());
                    isManuallySelectionTaxationSystemForPrepayBox.IsChecked = isManuallySelectionTaxationSystemForPrepay;
                }
                catch (Exception e)
                {
                    Console.WriteLine(e.Message + "\r" + e.StackTrace);
                }

                try
                {
                    isTaxationSystemByOrderType = bool.Parse(doc.Root.Elements("taxationSystemsSettings").Elements("isTaxationSystemByOrderType").FirstOrDefault().Value.ToString());
                    isTaxationSystemByOrderTypeBox.IsChecked = isTaxationSystemByOrderType;
                }
                catch (Exception e)
                {
                    Console.WriteLine(e.Message + "\r" + e.StackTrace);
                }

                try
                {
                    isTaxationSystemByCookingPlaceType = bool.Parse(doc.Root.Elements("taxationSystemsSettings").Elements("isTaxationSystemByCookingPlaceType").FirstOrDefault().Value.ToString());
                    isTaxationSystemByCookingPlaceTypeBox.IsChecked = isTaxationSystemByCookingPlaceType;
                }
                catch (Exception e)
                {
                    Console.WriteLine(e.Message + "\r" + e.StackTrace);
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message + "\r" + e.StackTrace);
            }


            // Read after the flags. If taxationSystemsSettings is missing, these sequences are
            // empty and the parsers below have nothing to match.
            IEnumerable<XElement> taxationSystemsSettings = doc.Root.Elements("taxationSystemsSettings");
            List<cookingPlaceType> _cookingPlaceTypes = scripts.GetCookingPlaces();
            List<orderType> _orderTypes = scripts.GetOrderType();
            IEnumerable<XElement> taxSystemsByOrderTypeAndCookingPlaceType = taxationSystemsSettings.Elements("taxSystemsByOrderTypeAndCookingPlaceType");
            IEnumerable<XElement> taxSystemsByOrderType = taxationSystemsSettings.Elements("taxSystemsByOrderType");
            IEnumerable<XElement> taxSystemsByCookingPlaceType = taxationSystemsSettings.Elements("taxSystemsByCookingPlaceType");

            #region Отображение по запросу
            //Отображать по типу заказа и типу места приготовления
            if (isTaxationSystemByOrderType == true && isTaxationSystemByCookingPlaceType != false)
            {
                List<taxesListOrderTypeWithCookingPlace> tOrderCooking = new List<taxesListOrderTypeWithCookingPlace>();
                try
                {
                    List<taxSettings> _getTax = new List<taxSettings>();
                    try
                    {
                        // If parsing fails the list stays empty, and every row is built without a
                        // tax system.
                        _getTax = scripts.taxSettingsCookingPlaceAndOrderType(taxSystemsByOrderTypeAndCookingPlaceType);
                    }
                    catch (Exception e)
                    {
                        Console.WriteLine(e.Message + "\r" + e.StackTrace);
                    }

                    // Builds the full cross product, one row per pair of order type and cooking
                    // place type. For example, 3 order types and 4 cooking place types give 12
                    // rows, including pairs with no setting, whose taxSystem stays unset.
                    foreach (var orderType in _orderTypes)
                    {
                        foreach (var cookingPlace in _cookingPlaceTypes)
                        {
                            taxesListOrderTypeWithCookingPlace finnalS = new taxesListOrderTypeWithCookingPlace();

                            finnalS.orderType = orderType;
                            finnalS.cookingPlaceType = cookingPlace;

                            // Both ids are compared ignoring case. tOrderCooking is declared
                            // outside the try, so if a comparison throws, the rows built so far
                            // are still bound below.
                            IEnumerable<taxSettings> taxGetting = _getTax.Where(x => orderType.id.ToUpper() == x.OrderType.ToUpper() && x.CookingPlaceType.ToUpper() == cookingPlace.id.ToUpper());

                            if (taxGetting.Count() > 0)
                            {
                                // Only the first matching setting is used. The code gets the
                                // prefix before getName and loses it afterwards, so when getName
                                // returns its input unchanged the cell shows the bare code, e.g. X
                                // becomes TAXATIONSYSTEM_NAME_X and then X again.
                                string valueTransaction = braratroNames.getName("TAXATIONSYSTEM_NAME_" + taxGetting.FirstOrDefault().taxSystem);
                                finnalS.taxSystem = valueTransaction.Replace("TAXATIONSYSTEM_NAME_", "");
                            }
                            // In this combined mode the order and cooking flags are both Visible;
                            // the single-axis modes below collapse the one they do not use.
                            finnalS.order = System.Windows.Visibility.Visible;
                            finnalS.cooking = System.Windows.Visibility.Visible;
                            tOrderCooking.Add(finnalS);
                        }
                    }
                }
                catch (Exception e)
                {
                    Console.WriteLine(e.Message + "\r" + e.StackTrace);
                }

                taxGrid.ItemsSource = tOrderCooking;
            }
            //Отображать по типу заказа
            else if (isTaxationSystemByOrderType == true && isTaxationSystemByCookingPlaceType == false)
            {
                // Only order types matter here, so the _cp column is hidden.
                _cp.Visibility = System.Windows.Visibility.Hidden;

                List<taxesListOrderType> tOrder = new List<taxesListOrderType>();
                try
                {
                    List<taxSettings> _getTax = new List<taxSettings>();
                    try
                    {
                        // The same order-type parser reads the prepay order-type settings further
                        // down.
                        _getTax = scripts.taxSettingsOrderType(taxSystemsByOrderType);
                    }
                    catch (Exception e)
                    {
                        Console.WriteLine(e.Message + "\r" + e.StackTrace);
                    }

                    // One row per order type, whether or not the XML gives it a tax system.
                    foreach (var orderType in _orderTypes)
                    {
                        taxesListOrderType finnalS = new taxesListOrderType();

                        IEnumerable<taxSettings> taxGetting = _getTax.Where(x => x.OrderType.ToUpper() == orderType.id.ToUpper());
                        if (taxGetting.Count() > 0)
                        {
                            string valueTransaction = braratroNames.getName("TAXATIONSYSTEM_NAME_" + taxGetting.FirstOrDefault().taxSystem);
                            finnalS.taxSystem = valueTransaction.Replace("TAXATIONSYSTEM_NAME_", "");
                        }
                        finnalS.orderType = orderType;
                        finnalS.order = System.Windows.Visibility.Visible;
                        finnalS.cooking = System.Windows.Visibility.Collapsed;
                        tOrder.Add(finnalS);
                    }
                }
                catch (Exception e)
                {
                    Console.WriteLine(e.Message + "\r" + e.StackTrace);
                }

                taxGrid.ItemsSource = tOrder;
            }
            //Отображать по типу места приготовления блюд
            else if (isTaxationSystemByOrderType == false && isTaxationSystemByCookingPlaceType != false)
            {
                // Only cooking place types matter here, so the _ot column is hidden.
                this._ot.Visibility = System.Windows.Visibility.Hidden;

                List<taxesListCookingPlace> tCookingPlace = new List<taxesListCookingPlace>();
                try
                {
                    List<taxSettings> _getTax = new List<taxSettings>();
                    try
                    {
                        _getTax = scripts.taxSettingsCookingPlace(taxSystemsByCookingPlaceType);
                    }
                    catch (Exception e)
                    {
                        Console.WriteLine(e.Message + "\r" + e.StackTrace);
                    }

                    // One row per cooking place type, whether or not the XML gives it a tax
                    // system.
                    foreach (var cookingPlace in _cookingPlaceTypes)
                    {
                        taxesListCookingPlace finnalS = new taxesListCookingPlace();

                        IEnumerable<taxSettings> taxGetting = _getTax.Where(x => x.CookingPlaceType.ToUpper() == cookingPlace.id.ToUpper());

                        if (taxGetting.Count() > 0)
                        {
                            string valueTransaction = braratroNames.getName("TAXATIONSYSTEM_NAME_" + taxGetting.FirstOrDefault().taxSystem);
                            finnalS.taxSystem = valueTransaction.Replace("TAXATIONSYSTEM_NAME_", "");
                        }

                        finnalS.cookingPlaceType = cookingPlace;
                        finnalS.order = System.Windows.Visibility.Collapsed;
                        finnalS.cooking = System.Windows.Visibility.Visible;
                        tCookingPlace.Add(finnalS);
                    }
                }
                catch (Exception e)
                {
                    Console.WriteLine(e.Message + "\r" + e.StackTrace);
                }

                taxGrid.ItemsSource = tCookingPlace;
            }
            //Не отображать ничего
            else if (isTaxationSystemByOrderType == false && isTaxationSystemByCookingPlaceType == false)
            {
                // Columns are found by fixed header text; the constructor calls this before
                // ApplyLocalization rewrites the headers. First throws when no header matches, and
                // this branch has no try, so that exception leaves GetTaxVates and the
                // constructor.
                taxGrid.Columns.Where(y => y.Header.ToString() == "Типы места приготовления блюд").First().Visibility = System.Windows.Visibility.Hidden;
                taxGrid.Columns.Where(y => y.Header.ToString() == "Типы заказов").First().Visibility = System.Windows.Visibility.Hidden;

                List<taxesListCookingPlace> tCookingPlace = new List<taxesListCookingPlace>();

                string tax = "";

                try
                {
                    // One row shows the single group-wide tax system. If the taxationSystem
                    // element is missing, tax stays empty and the row is still added.
                    tax = taxationSystemsSettings.Elements("taxationSystem").FirstOrDefault().Value.ToString();
                }
                catch (Exception e)
                {
                    Console.WriteLine(e.Message + "\r" + e.StackTrace);
                }

                string valueTransaction = braratroNames.getName("TAXATIONSYSTEM_NAME_" + tax);

                tCookingPlace.Add(new taxesListCookingPlace { taxSystem = valueTransaction.Replace("TAXATIONSYSTEM_NAME_", "") });

                taxGrid.ItemsSource = tCookingPlace;
            }
            #endregion

            #region Предоплата
            // When manual prepay selection is off, one row shows the group's
            // taxationSystemForPrepay and the order type column is hidden. When it is on, there is
            // one row per order type from taxSystemsByOrderTypeForPrepay. The else-if covers the
            // only other bool value, so one branch always runs.
            if (isManuallySelectionTaxationSystemForPrepay == false)
            {
                _prepayOt.Visibility = System.Windows.Visibility.Hidden;

                List<taxesListOrderType> tOrder = new List<taxesListOrderType>();

                string tax = "";
                try
                {
                    tax = taxationSystemsSettings.Elements("taxationSystemForPrepay").FirstOrDefault().Value.ToString();
                }
                catch (Exception e)
                {
                    Console.WriteLine(e.Message + "\r" + e.StackTrace);
                }

                string valueTransaction = braratroNames.getName("TAXATIONSYSTEM_NAME_" + tax);

                tOrder.Add(new taxesListOrderType { taxSystem = valueTransaction.Replace("TAXATIONSYSTEM_NAME_", "") });

                prepayTaxGrid.ItemsSource = tOrder;
            }
            else if (isManuallySelectionTaxationSystemForPrepay == true)
            {
                List<taxesListOrderType> tOrder = new List<taxesListOrderType>();
                IEnumerable<XElement> taxSystemsByOrderTypeForPrepay = taxationSystemsSettings.Elements("taxSystemsByOrderTypeForPrepay");
                List<taxSettings> _getTax = new List<taxSettings>();
                try
                {
                    _getTax = scripts.taxSettingsOrderType(taxSystemsByOrderTypeForPrepay);
                }
                catch (Exception e)
                {
                    Console.WriteLine(e.Message + "\r" + e.StackTrace);
                }

                // Unlike the taxGrid branches, this loop has no try around it, so an exception
                // while matching order types leaves GetTaxVates and the constructor.
                foreach (var orderType in _orderTypes)
                {
                    taxesListOrderType finnalS = new taxesListOrderType();

                    IEnumerable<taxSettings> taxGetting = _getTax.Where(x => x.OrderType.ToUpper() == orderType.id.ToUpper());

                    if (taxGetting.Count() > 0)
                    {
                        string valueTransaction = braratroNames.getName("TAXATIONSYSTEM_NAME_" + taxGetting.FirstOrDefault().taxSystem);
                        finnalS.taxSystem = valueTransaction.Replace("TAXATIONSYSTEM_NAME_", "");
                    }
                    finnalS.orderType = orderType;
                    finnalS.order = System.Windows.Visibility.Visible;
                    finnalS.cooking = System.Windows.Visibility.Collapsed;
                    tOrder.Add(finnalS);
                }

                prepayTaxGrid.ItemsSource = tOrder;
            }
            #endregion
        }

        /// <summary>
        /// Fills the general settings and payment types tabs. Each field has its own try, so a
        /// missing or malformed element affects only its own control. Ids for the default printer,
        /// main terminal, default table and default payment type are turned into readable names
        /// through Entities rows. The outer empty catch means that XML which does not parse leaves
        /// every field untouched, with no log entry.
        /// </summary>
        private void GetSettings(string xml)
        {
            try
            {
                XDocument doc = XDocument.Parse(xml);

                try
                {
                    // The group name element goes through braratroNames.getName. If it is missing,
                    // nameBox keeps its text and the exception is logged.
                    nameBox.Text = braratroNames.getName(doc.Root.Elements("name").FirstOrDefault().Value.ToString());
                }
                catch (Exception e)
                {
                    Console.WriteLine(e.Message + "\r" + e.StackTrace);
                }

                try
                {
                    serviceModeBox.Text = doc.Root.Elements("serviceMode").FirstOrDefault().Value.ToString();
                }
                catch (Exception e)
                {
                    Console.WriteLine(e.Message + "\r" + e.StackTrace);
                }

                try
                {
                    // The checkboxes below share this pattern: a missing element throws on Value
                    // and is logged, an empty value leaves the box as it is, and text that
                    // bool.Parse rejects throws and is logged.
                    string match = doc.Root.Elements("isTabMode").FirstOrDefault().Value.ToString();

                    if (!string.IsNullOrEmpty(match))
                    {
                        isTabModeBox.IsChecked = bool.Parse(match);
                    }
                }
                catch (Exception e)
                {
                    Console.WriteLine(e.Message + "\r" + e.StackTrace);
                }

                try
                {
                    string articleOnCheque = doc.Root.Elements("printArticleOnCheque").FirstOrDefault().Value.ToString();

                    if (!string.IsNullOrEmpty(articleOnCheque))
                    {
                        printArticleOnChequeBox.IsChecked = bool.Parse(articleOnCheque);
                    }
                }
                catch
                {
                    // Unlike the other checkboxes, any failure here, including a missing element,
                    // unchecks the box.
                    printArticleOnChequeBox.IsChecked = false;
                }

                try
                {
                    // The id goes into Tag for defaultPrinterBox_MouseDoubleClick and the friendly
                    // name into Text. LIKE without % acts as an equality test apart from
                    // wildcards. First throws when no row matches, and the empty catch then leaves
                    // Text and Tag unset.
                    string match = doc.Root.Elements("defaultPrinter").FirstOrDefault().Value.ToString();

                    XDocument documentXML = XDocument.Parse(SQLUsage.GetDatabase("SELECT * FROM Entities where id like '" + escapeSql(match) + "';", MainWindow.SQLConnectionClass).First().xml);

                    defaultPrinterBox.Text = documentXML.Root.Elements("friendlyName").FirstOrDefault().Value.ToString();
                    defaultPrinterBox.Tag = match;
                }
                catch { }

                try
                {
                    // Shown as written, without the upper-casing that cookingPlacesGroup applies
                    // when it chooses its mode.
                    allowFiscalGroupOverrideBox.Text = doc.Root.Elements("allowFiscalGroupOverride").FirstOrDefault().Value.ToString();
                }
                catch (Exception e)
                {
                    Console.WriteLine(e.Message + "\r" + e.StackTrace);
                }

                try
                {
                    string match = doc.Root.Elements("askCashierForMultiCashRegisterPayment").FirstOrDefault().Value.ToString();

                    if (!string.IsNullOrEmpty(match))
                    {
                        askCashierForMultiCashRegisterPaymentBox.IsChecked = bool.Parse(match);
                    }
                }
                catch (Exception e)
                {
                    Console.WriteLine(e.Message + "\r" + e.StackTrace);
                }

                try
                {
                    string match = doc.Root.Elements("servicePrintOnOrderExit").FirstOrDefault().Value.ToString();

                    if (!string.IsNullOrEmpty(match))
                    {
                        servicePrintOnOrderExitBox.IsChecked = bool.Parse(match);
                    }
                }
                catch (Exception e)
                {
                    Console.WriteLine(e.Message + "\r" + e.StackTrace);
                }

                string match_1 = "";

                try
                {
                    match_1 = doc.Root.Elements("mainTerminal").FirstOrDefault().Value.ToString();
                }
                catch { }

                // An empty or missing mainTerminal leaves the box untouched.
                if (!string.IsNullOrEmpty(match_1))
                {
                    try
                    {
                        XDocument documentXML = XDocument.Parse(SQLUsage.GetDatabase("SELECT * FROM Entities where id like '" + escapeSql(match_1) + "';", MainWindow.SQLConnectionClass).First().xml);

                        // On success the box reads friendlyName(computerName), e.g. Bar(POS-2),
                        // and Tag holds the id. If the lookup fails, the raw id is shown and Tag
                        // stays unset; mainTerminalBox_MouseDoubleClick reads that Tag.
                        mainTerminalBox.Text = documentXML.Root.Elements("friendlyName").FirstOrDefault().Value.ToString() + "(" + documentXML.Root.Elements("computerName").FirstOrDefault().Value.ToString() + ")";
                        mainTerminalBox.Tag = match_1;
                    }
                    catch
                    {
                        mainTerminalBox.Text = match_1;
                    }
                }

                try
                {
                    string match = doc.Root.Elements("defaultTable").FirstOrDefault().Value.ToString();
                    // The raw table id is shown first. It is replaced with "num - section name"
                    // only when both lookups succeed; for example, table num 12 in section Hall
                    // gives "12 - Hall". Any failure keeps the id.
                    defaultTableBox.Text = match;

                    string f_1 = SQLUsage.GetDatabase("SELECT * FROM Entities where id like '" + escapeSql(match) + "';", MainWindow.SQLConnectionClass).First().xml;

                    // The section is the first RestaurantSection entity whose XML text contains
                    // the table id anywhere.
                    string f_2 = SQLUsage.GetDatabase("SELECT * FROM Entities WHERE xml like '%" + escapeSql(match) + "%' AND Type = 'Resto.CashServer.Data.RestaurantSection';", MainWindow.SQLConnectionClass).First().xml;


                    string col_1 = XDocument.Parse(f_1).Root.Elements("num").FirstOrDefault().Value.ToString();
                    string col_2 = XDocument.Parse(f_2).Root.Elements("name").FirstOrDefault().Value.ToString();
                    defaultTableBox.Text = col_1 + " - " + col_2;
                }
                catch
                {
                }

                try
                {
                    string useTerminal = doc.Root.Elements("useTerminalMenu").FirstOrDefault().Value.ToString();

                    // true checks useTerminalMenuBox; false or an empty value checks the other
                    // radio button.
                    if (!string.IsNullOrEmpty(useTerminal))
                    {
                        useTerminalMenuBox.IsChecked = bool.Parse(useTerminal);
                        withoutUseTerminalMenuBox.IsChecked = !useTerminalMenuBox.IsChecked;
                    }
                    else
                    {
                        withoutUseTerminalMenuBox.IsChecked = true;
                        useTerminalMenuBox.IsChecked = false;
                    }
                }
                catch
                {
                    // A missing element, or text that bool.Parse rejects, gives the same default
                    // as an empty value.
                    withoutUseTerminalMenuBox.IsChecked = true;
                    useTerminalMenuBox.IsChecked = false;
                }
                try
                {
                    string match = doc.Root.Elements("clientCardBindingModeEnabled").FirstOrDefault().Value.ToString();

                    if (!string.IsNullOrEmpty(match))
                    {
                        clientCardBindingModeEnabledBox.IsChecked = bool.Parse(match);
                    }
                }
                catch (Exception e)
                {
                    Console.WriteLine(e.Message + "\r" + e.StackTrace);
                }

                try
                {
                    string match = doc.Root.Elements("servicePrintAdditionalCheque").FirstOrDefault().Value.ToString();

                    if (!string.IsNullOrEmpty(match))
                    {
                        servicePrintAdditionalChequeBox.IsChecked = bool.Parse(match);
                    }
                }
                catch (Exception e)
                {
                    Console.WriteLine(e.Message + "\r" + e.StackTrace);
                }

                try
                {
                    // Shown as the element's raw text, with no numeric check.
                    maxCourseNumberBox.Text = doc.Root.Elements("maxCourseNumber").FirstOrDefault().Value.ToString();
                }
                catch (Exception e)
                {
                    Console.WriteLine(e.Message + "\r" + e.StackTrace);
                }

                try
                {
                    string match = doc.Root.Elements("defaultPaymentType").FirstOrDefault().Value.ToString();

                    if (!string.IsNullOrEmpty(match))
                    {
                        // The payment type entity is the first row whose id contains the value,
                        // and its name goes through braratroNames.getName. If this throws, the
                        // text box is not set.
                        string renamedMatch = braratroNames.getName(XDocument.Parse(SQLUsage.GetDatabase("SELECT * FROM Entities where id like '%" + escapeSql(match) + "%';", MainWindow.SQLConnectionClass).First().xml).Root.Elements("name").FirstOrDefault().Value.ToString());
                        defaultPaymentTypeBox.Text = renamedMatch;
                        // The check is set only when the payment type entity and its name both
                        // resolve. Any failure, or an empty value, unchecks it.
                        defaultPaymentTypeCheck.IsChecked = true;
                    }
                    else
                    {
                        defaultPaymentTypeCheck.IsChecked = false;
                    }
                }
                catch
                {
                    defaultPaymentTypeCheck.IsChecked = false;
                }

                try
                {
                    try
                    {
                        string match = doc.Root.Elements("defaultPaymentType").FirstOrDefault().Value.ToString();
                    }
                    catch (Exception e)
                    {
                        Console.WriteLine(e.Message + "\r" + e.StackTrace);
                    }

                    // Filters on the raw XML text: entities with a paymentGroup tag, hideInFront
                    // false and no deleted true tag. These patterns match only that exact spelling
                    // and spacing.
                    ObservableCollection<OrdersDB> pytq = SQLUsage.GetDatabase("SELECT * FROM Entities where xml like '%<paymentGroup>%' and xml like '%<hideInFront>false</hideInFront>%' and xml not like '%<deleted>true</deleted>%';", MainWindow.SQLConnectionClass);

                    List<paymentType> pTypes = new List<paymentType>();


                    foreach (var item in pytq)
                    {
                        // Айдишник, имя, включен?
                        var renamedMatch = "";
                        bool act = true;
                        paymentType fin = new paymentType();

                        try
                        {
                            // The element name is matched as spelled here. Ids listed under it are
                            // compared ignoring case, and a match turns that type off. A missing
                            // list gives an empty sequence, so every type stays enabled.
                            if ((doc.Root.Elements("exludedPaymentTypes").Elements("i").Where(x => x.Value.ToUpper() == item.id.ToUpper())).Count() >= 1)
                            {
                                act = false;
                            }
                        }
                        catch (Exception e)
                        {
                            act = true;
                        }

                        // There is no try around this. A payment type without a name element
                        // throws, the catch below logs it, and paymentTypesGrid stays unbound
                        // because its assignment comes after the loop.
                        renamedMatch = braratroNames.getName(XDocument.Parse(item.xml).Root.Elements("name").FirstOrDefault().Value.ToString());
                        fin.id = item.id;
                        fin.name = renamedMatch;
                        fin.enabled = act;
                        pTypes.Add(fin);
                    }

                    paymentTypesGrid.ItemsSource = pTypes;
                }
                catch (Exception e)
                {
                    Console.WriteLine(e.Message + "\r" + e.StackTrace);
                }
            }
            catch { }
        }

        /// <summary>
        /// Builds one fiscalInfo per point of sale listed under /r/pointsOfSale/i. Each point's id
        /// loads its entity XML, whose cashRegister id loads a second entity. That second entity
        /// gives ofdProtocolVersion, the register id, agent id and agent name, and the register
        /// name. The point's own XML gives its name, its default and deleted flags, its conception
        /// name and its receipt printer name. Every field starts empty or false for each point and
        /// keeps that value when its lookup fails.
        /// </summary>
        private List<fiscalInfo> GetFiscals(string xml)
        {
            XmlDocument doc = helpers.xmlFormat(xml);
            XmlNodeList pointsOfSale = doc.SelectNodes("/r/pointsOfSale/i");

            List<fiscalInfo> FISQAL = new List<fiscalInfo>();
            foreach (XmlNode point in pointsOfSale)
            {
                string name = "";
                string numb = "";
                string ofdVer = "";
                string cashRegisterId = "";
                string terminalId = "";
                string agentId = "";
                string agentName = "";
                bool isDefault = false;
                string conception = "";
                string printer = "";
                bool deleted = false;

                // The node text is used as the point of sale's entity id.
                string tag = point.InnerText;

                try
                {
                    // If this lookup throws, the outer catch logs it and the point is still added
                    // with empty fields, since deleted stays false.
                    XmlElement xmlDoc = helper.getXML("SELECT xml FROM Entities where id like '" + escapeSql(tag) + "';", MainWindow.SQLConnectionClass);
                    // The path starts at the document root, so this visits the root r element of
                    // the loaded entity.
                    foreach (XmlNode markInfo in xmlDoc.SelectNodes("/r"))
                    {
                        try
                        {
                            // A missing cashRegister element throws here, and the empty catch
                            // skips all register fields for this point.
                            string cashRegister = markInfo["cashRegister"].InnerText;

                            XmlElement xmlDocument = helper.getXML("SELECT xml FROM Entities where id like '" + escapeSql(cashRegister) + "';", MainWindow.SQLConnectionClass);

                            foreach (XmlNode markInf in xmlDocument.SelectNodes("/r"))
                            {
                                try
                                {
                                    ofdVer = markInf["ofdProtocolVersion"].InnerText;
                                }
                                catch (Exception e)
                                {
                                    Console.WriteLine(e.Message + "\r" + e.StackTrace);
                                }

                                try
                                {
                                    cashRegisterId = markInf["id"].InnerText;
                                }
                                catch (Exception e)
                                {
                                    Console.WriteLine(e.Message + "\r" + e.StackTrace);
                                }

                                try
                                {
                                    agentId = markInf["agentId"].InnerText;

                                    try
                                    {
                                        // agentName reads "name (id)". If the agent entity cannot
                                        // be read, agentName stays empty while agentId is kept.
                                        agentName = XDocument.Parse(SQLUsage.GetDatabase("SELECT * FROM Entities where id like '" + escapeSql(agentId) + "';", MainWindow.SQLConnectionClass).First().xml).Root.Elements("name").FirstOrDefault().Value.ToString() + " (" + agentId + ")";
                                    }
                                    catch
                                    {
                                    }
                                }
                                catch (Exception e)
                                {
                                    Console.WriteLine(e.Message + "\r" + e.StackTrace);
                                }

                                try
                                {
                                    // The path is absolute, so this reads the register document's
                                    // /r/name/val nodes; with several val nodes the last one wins.
                                    foreach (XmlNode xn in markInf.SelectNodes("/r/name/val"))
                                    {
                                        numb = xn.InnerText;
                                    }
                                }
                                catch (Exception e)
                                {
                                    Console.WriteLine(e.Message + "\r" + e.StackTrace);
                                }

                            }
                        }
                        catch { }
                    }

                    try
                    {
                        // The same last-val-wins rule applies to the point's name. isDefault and
                        // deleted are read inside this loop, so a point with no name/val node
                        // never gets deleted set and is listed.
                        foreach (XmlNode xn in xmlDoc.SelectNodes("/r/name/val"))
                        {
                            name = xn.InnerText;

                            try
                            {

                                foreach (XmlNode xn1 in xmlDoc.SelectNodes("/r/isDefault"))
                                {
                                    // A bool.Parse failure is logged and leaves the previous
                                    // value.
                                    isDefault = bool.Parse(xn1.InnerText);
                                }
                            }
                            catch (Exception e)
                            {
                                Console.WriteLine(e.Message + "\r" + e.StackTrace);
                            }
                            try
                            {

                                foreach (XmlNode xn1 in xmlDoc.SelectNodes("/r/deleted"))
                                {
                                    deleted = bool.Parse(xn1.InnerText);
                                }
                            }
                            catch (Exception e)
                            {
                                Console.WriteLine(e.Message + "\r" + e.StackTrace);
                            }
                        }
                    }
                    catch
                    {
                    }

                    try
                    {
                        foreach (XmlNode xn2 in xmlDoc.SelectNodes("/r/conception"))
                        {
                            string tagConc = xn2.InnerText;

                            // The conception name is taken from the entity's name element as it
                            // is, without braratroNames.getName; with several conception nodes the
                            // last one wins.
                            conception = XDocument.Parse(SQLUsage.GetDatabase("SELECT * FROM Entities where id like '" + escapeSql(tagConc) + "';", MainWindow.SQLConnectionClass).First().xml).Root.Elements("name").FirstOrDefault().Value.ToString();

                        }
                    }
                    catch (Exception e)
                    {
                        Console.WriteLine(e.Message + "\r" + e.StackTrace);
                    }

                    try
                    {
                        foreach (XmlNode xn3 in xmlDoc.SelectNodes("/r/receiptPrinter"))
                        {
                            string tagPrint = xn3.InnerText;

                            printer = XDocument.Parse(SQLUsage.GetDatabase("SELECT * FROM Entities where id like '" + escapeSql(tagPrint) + "';", MainWindow.SQLConnectionClass).First().xml).Root.Elements("friendlyName").FirstOrDefault().Value.ToString();

                        }

                    }
                    catch (Exception e)
                    {
                        Console.WriteLine(e.Message + "\r" + e.StackTrace);
                    }


                    try
                    {
                        // This reads doc, the group XML, not the point's XML, so every entry gets
                        // the group's mainTerminal id.
                        foreach (XmlNode xn3 in doc.SelectNodes("/r/mainTerminal"))
                        {
                            try
                            {
                                terminalId = xn3.InnerText;
                            }
                            catch(Exception e)
                            {
                                Console.WriteLine(e.Message + "\r" + e.StackTrace);
                            }

                        }
                    }
                    catch
                    {
                    }
                }
                catch (Exception e)
                {
                    Console.WriteLine(e.Message + "\r" + e.StackTrace);
                }

                // Points of sale marked deleted are left out of the list.
                if(!deleted)
                {
                    FISQAL.Add(new fiscalInfo(name, numb, ofdVer, cashRegisterId, terminalId, agentId, isDefault, conception, printer, agentName, deleted));
                }

            }
            return FISQAL;
        }

        /// <summary>
        /// Shows or hides the raw XML box over the GUI and swaps the button label. Because
        /// xmlEnable is static, another page can change it. Example: page A shows its XML (flag
        /// false), then page B is opened (flag true). A's next click finds true, keeps the box
        /// visible and sets false, so A needs a second click to hide it.
        /// </summary>
        private void XMLChangeButton_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            try
            {
                if (xmlEnable)
                {
                    xmlBox.Visibility = System.Windows.Visibility.Visible;
                    xmlEnable = false;
                    XMLChangeButton.Content = "GUI";
                }
                else
                {
                    xmlBox.Visibility = System.Windows.Visibility.Hidden;
                    xmlEnable = true;
                    XMLChangeButton.Content = "XML";
                }
            }
            catch (Exception ex)
            {

                Console.WriteLine(ex.Message + "\r" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Opens the device dialog for the main terminal id held in Tag. GetSettings leaves Tag
        /// unset when it shows only the raw id; Tag.ToString then throws, and the exception is only
        /// logged.
        /// </summary>
        private void mainTerminalBox_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            try
            {
                if (!string.IsNullOrEmpty(mainTerminalBox.Text))
                {
                    Devices.CashRegisterGUI cashRegisterGUI = new Devices.CashRegisterGUI(mainTerminalBox.Tag.ToString(), mainTerminalBox.Text);

                    cashRegisterGUI.ShowDialog();
                }
            }
            catch (Exception ex)
            {
                logs.Write(ex.Message, ex.StackTrace);
            }
        }

        /// <summary>
        /// If e.Source is not a ListView, view is null and the resulting exception is only logged.
        /// A double-click with no selected item does nothing.
        /// </summary>
        private void fasqalData_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            try
            {
                ListView view = e.Source as ListView;

                fiscalInfo value = view.SelectedItem as fiscalInfo;

                if (value != null)
                {
                    // id is the cash register entity id from the second lookup in GetFiscals. It
                    // is empty, not null, when that lookup failed, and then nothing opens.
                    string valueId = value.id;

                    if (!string.IsNullOrEmpty(valueId))
                    {
                        Devices.CashRegisterGUI cashRegisterGUI = new Devices.CashRegisterGUI(valueId, value.name);
                        cashRegisterGUI.ShowDialog();
                    }
                }
            }
            catch (Exception ex)
            {
                logs.Write(ex.Message, ex.StackTrace);
            }
        }

        /// <summary>
        /// Works like the main terminal handler: the printer entity id comes from Tag, which
        /// GetSettings sets only when the printer lookup succeeded, and the friendly name is passed
        /// along with it.
        /// </summary>
        private void defaultPrinterBox_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            try
            {
                if (!string.IsNullOrEmpty(defaultPrinterBox.Text))
                {
                    Devices.CashRegisterGUI cashRegisterGUI = new Devices.CashRegisterGUI(defaultPrinterBox.Tag.ToString(), defaultPrinterBox.Text);

                    cashRegisterGUI.ShowDialog();
                }
            }
            catch (Exception ex)
            {
                logs.Write(ex.Message, ex.StackTrace);
            }
        }

        /// <summary>
        /// The device settings menu item opens the dialog for the cash register of the selected
        /// point of sale. Any exception, including one thrown by the dialog itself, shows
        /// grpDeviceNotFound before it is logged.
        /// </summary>
        private void DeviceSettingsClick(object sender, System.Windows.RoutedEventArgs e)
        {
            try
            {
                var fiscal = fasqalData.SelectedItem as fiscalInfo;

                if (fiscal != null)
                {
                    string id = fiscal.id;

                    if (!string.IsNullOrEmpty(id))
                    {
                        Devices.CashRegisterGUI cashRegisterGUI = new Devices.CashRegisterGUI(id, fiscal.name);
                        cashRegisterGUI.ShowDialog();
                    }
                }
            }
            catch (Exception ex)
            {
                MainWindow.msgBox(currentLang.grpDeviceNotFound);
                logs.Write(ex.Message, ex.StackTrace);
            }
        }

        /// <summary>
        /// The computer settings item uses the selected entry's agentId and agentName instead of
        /// the register id. An entry whose agent lookup failed in GetFiscals can have an agentId
        /// but an empty agentName.
        /// </summary>
        private void pcSettingsClick(object sender, System.Windows.RoutedEventArgs e)
        {
            try
            {
                var fiscal = fasqalData.SelectedItem as fiscalInfo;

                if (fiscal != null)
                {
                    string id = fiscal.agentId;

                    if (!string.IsNullOrEmpty(id))
                    {
                        Devices.CashRegisterGUI cashRegisterGUI = new Devices.CashRegisterGUI(id, fiscal.agentName);
                        cashRegisterGUI.ShowDialog();
                    }
                }
            }
            catch (Exception ex)
            {
                MainWindow.msgBox(currentLang.grpDeviceNotFound);
                logs.Write(ex.Message, ex.StackTrace);
            }
        }
    }
}
