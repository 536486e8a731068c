/*
 * Shows one restaurant section's stored XML configuration as a WPF page of check boxes, text boxes
 * and grids. The constructor runs each loader on the same XML string, each inside its own try
 * block, and applies localized captions last. The loaders parse the XML again each time and
 * resolve the ids it holds by querying the Entities and Products tables over
 * MainWindow.SQLConnectionClass. A missing or malformed element falls back to an unchecked box,
 * empty text or a default row instead of stopping the load. The static xmlEnable flag switches the
 * raw XML box on and off. Double clicks on printer boxes or terminal rows open a CashRegisterGUI
 * dialog for the id kept with that item.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Controls;
using System.Xml.Linq;
using OrderCheck.language;
using OrderCheck.Res;
using OrderCheck.Windows.Devices;

namespace OrderCheck.Windows.Departments.GUI
{
    public partial class SectionsGUI : Page
    {
        /// <summary>
        /// Shared by every instance of the page. True means the raw XML box is hidden and the
        /// button offers "XML". Each new page resets it to true, and a toggle on one page changes
        /// what the next click does on any other page.
        /// </summary>
        public static bool xmlEnable;

        /// <summary>
        /// item.xml is the section's full configuration document. Every loader below reads it on
        /// its own, so a failure in one leaves the controls the others filled intact.
        /// </summary>
        public SectionsGUI(restaurantSection item)
        {
            InitializeComponent();

            try
            {
                // Runs first. If the root fails to parse here, the exception is logged and the
                // page still opens with its controls at their XAML defaults.
                loadSettings(item.xml);
            }
            catch (Exception ex)
            {
                Console.WriteLine("Settnigs:" + ex.Message + "\r" + ex.StackTrace);
            }

            // The raw XML starts hidden, and xmlEnable is set to true to match, so the first click
            // on XMLChangeButton reveals it.
            xmlBox.Text = item.xml;
            xmlBox.Visibility = System.Windows.Visibility.Hidden;
            xmlEnable = true;
            XMLChangeButton.Content = "XML";

            // Each loader has its own try block, so a loader that throws, for example when the XML
            // does not parse, leaves its own grid unset without blocking the loaders after it.
            try
            {
                loadTables(item.xml);
            }
            catch (Exception ex)
            {
                Console.WriteLine("loadTables:" + ex.Message + "\r" + ex.StackTrace);
            }

            try
            {
                cookingPlacesGroup(item.xml);
            }
            catch (Exception ex)
            {
                Console.WriteLine("cookingPlacesGroup:" + ex.Message + "\r" + ex.StackTrace);
            }

            try
            {
                loadKitchenSettings(item.xml);
            }
            catch (Exception ex)
            {
                Console.WriteLine("loadKitchenSettings:" + ex.Message + "\r" + ex.StackTrace);
            }

            try
            {
                // Terminals load last among the data loaders because each one costs a database
                // query.
                getActiveTerminals(item.xml);
            }
            catch (Exception ex)
            {
                Console.WriteLine("getActiveTerminals:" + ex.Message + "\r" + ex.StackTrace);
            }

            // Localization only changes captions and column headers, so it can run after the data
            // is bound without disturbing the rows.
            ApplyLocalization();
        }

        /// <summary>
        /// Doubles each single quote so the value can sit inside a '...' SQL literal, for example
        /// O'Neil becomes O''Neil. Null passes through as null. The percent sign and the underscore
        /// are left as they are, and a LIKE pattern still reads them as wildcards.
        /// </summary>
        private static string escapeSql(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Takes every caption from the language model in VM._dataContext.lang. Labels and check
        /// boxes are set by name, and grid headers by column index.
        /// </summary>
        private void ApplyLocalization()
        {
            langModel lm = VM._dataContext.lang;

            // TabItem Headers
            Name_SectionsGUI_TabItem_29.Header = lm.sec_GeneralSettingsTab;
            Name_SectionsGUI_TabItem_43.Header = lm.sec_CookingMapTab;
            Name_SectionsGUI_TabItem_45.Header = lm.sec_KitchenScreenTab;
            Name_SectionsGUI_TabItem_50.Header = lm.sec_TablesSetupTab;

            // Group Headers
            Name_SectionsGUI_Label_30.Content = lm.sec_DepartmentName;
            Name_SectionsGUI_Label_31.Content = lm.sec_Store;
            Name_SectionsGUI_Label_32.Content = lm.sec_DefaultPriceCategory;
            Name_SectionsGUI_Label_33.Content = lm.sec_DefaultOrderType;
            Name_SectionsGUI_Label_34.Content = lm.sec_ChequeSendMethod;
            Name_SectionsGUI_Label_35.Content = lm.sec_DefaultEmail;
            Name_SectionsGUI_Label_36.Content = lm.sec_PrintSettings;
            Name_SectionsGUI_Label_37.Content = lm.sec_PrechequePrinter;
            Name_SectionsGUI_Label_38.Content = lm.sec_DishPrinter;
            Name_SectionsGUI_Label_39.Content = lm.sec_DuplicateDishPrinter;
            Name_SectionsGUI_Label_40.Content = lm.sec_ReportPrinter;
            Name_SectionsGUI_Label_41.Content = lm.sec_ReservePrinter;
            Name_SectionsGUI_Label_42.Content = lm.sec_LabelPrinter;
            lblPrintBarcode.Content = lm.sec_PrintBarcode;
            lblPrintCheque.Content = lm.sec_PrintCheque;
            lblWaiterStations.Content = lm.sec_WaiterStations;
            lblDishGrouping.Content = lm.sec_DishGrouping;
            lblAutoServicePrint.Content = lm.sec_AutoServicePrint;
            lblDetermineCookingPlace.Content = lm.sec_DetermineCookingPlace;

            // CheckBoxes
            includeInSummaryServiceChequeBox.Content = lm.sec_PrintDishesInSummary;
            separateDishesWhenPrintingBox.Content = lm.sec_PrintEachDishSeparately;
            showCoursesBox.Content = lm.sec_ShowCoursesPanel;
            mixEnabledBox.Content = lm.sec_UseMix;
            orderItemCommentEnabledBox.Content = lm.sec_AllowTextComments;
            orderItemCommentInChequeBox.Content = lm.sec_PrintComments;
            commodityMarkDelayedScanBox.Content = lm.sec_DelayedScan;
            payWithoutPrechequeAllowedBox.Content = lm.sec_PayWithoutPrecheque;
            confirmPrechequePrintBox.Content = lm.sec_ConfirmPrecheque;
            keepAdditionalOrderBox.Content = lm.sec_MergeOrders;
            enterGuestCountInNewOrderBox.Content = lm.sec_EnterGuestCount;
            showGuestsInOrderBox.Content = lm.sec_ShowGuests;
            fiscalChequeBeforePaymentBox.Content = lm.sec_SeparateFiscalPrint;

            // Terminals Grid Headers
            if (terminalsGrid.Columns.Count >= 3)
            {
                terminalsGrid.Columns[0].Header = lm.sec_TerminalID;
                terminalsGrid.Columns[1].Header = lm.sec_Name;
                terminalsGrid.Columns[2].Header = lm.sec_PCName;
            }

            // Кухонная карта приготовления
            Name_SectionsGUI_Label_44.Content = lm.sec_GeneralCookingMap;
            lblDishExceptions.Content = lm.sec_DishExceptions;

            // Кухонный экран
            isKitchenBox.Content = lm.sec_ShowDishesOnKitchenScreen;
            isCookingAutoCompleteBox.Content = lm.sec_AutoCookByNorm;

            // Kitchen Settings Grid Headers
            if (kitchenSettingsGrid.Columns.Count >= 6)
            {
                kitchenSettingsGrid.Columns[0].Header = lm.sec_StatusName;
                kitchenSettingsGrid.Columns[1].Header = lm.sec_IsActive;
                kitchenSettingsGrid.Columns[2].Header = lm.sec_AutoChangeStatus;
                kitchenSettingsGrid.Columns[3].Header = lm.sec_AutoChangeTime;
                kitchenSettingsGrid.Columns[4].Header = lm.sec_PrintCookedCheque;
                kitchenSettingsGrid.Columns[5].Header = lm.sec_PrintCookedSticker;
            }

            // Настройка столов
            waiterCanOpenOthersOrdersBox.Content = lm.sec_AnyWaiterAccess;
            roundTablesInSectionSchemaBox.Content = lm.sec_RoundTables;

            // Tables Grid Headers
            if (tablesGrid.Columns.Count >= 6)
            {
                tablesGrid.Columns[0].Header = lm.sec_TableNumber;
                tablesGrid.Columns[1].Header = lm.sec_Name;
                tablesGrid.Columns[2].Header = lm.sec_SeatsCount;
                tablesGrid.Columns[3].Header = lm.sec_TimePay;
                tablesGrid.Columns[4].Header = lm.sec_AddDishOnOpen;
                tablesGrid.Columns[5].Header = lm.sec_Deleted;
            }
        }

        /// <summary>
        /// For each terminal id under the terminals element, looks up that id's entity row and
        /// reads friendlyName and computerName from the row's own XML. Each id yields exactly one
        /// row in the grid, whether or not its lookup succeeds.
        /// </summary>
        public void getActiveTerminals(string xml)
        {
            List<terminals> terminalsColection = new List<terminals>();

            // When the terminals element is missing, the sequence is empty and the grid is bound
            // to an empty list.
            foreach (XElement item in XDocument.Parse(xml).Root.Elements("terminals").Elements("i"))
            {
                terminals term = new terminals();
                try
                {
                    // With no wildcard in the pattern, LIKE works as an equality match. When no
                    // row matches, FirstOrDefault gives null and the next line throws, and the
                    // empty catch leaves the terminal blank.
                    var termData = SQLUsage.GetDatabase("SELECT * FROM Entities where id like '" + escapeSql(item.Value.ToString()) + "'", MainWindow.SQLConnectionClass).FirstOrDefault();
                    var xmlRoot = XDocument.Parse(termData.xml).Root;
                    // id is assigned only after the entity row is found and parsed, so a terminal
                    // whose lookup failed keeps a null id. terminalsGrid_MouseDoubleClick checks
                    // for exactly that case.
                    term.id = item.Value.ToString();
                    term.friendlyName = xmlRoot.Elements("friendlyName").FirstOrDefault().Value.ToString();
                    term.computerName = xmlRoot.Elements("computerName").FirstOrDefault().Value.ToString();
                }
                catch { }

                // Added even after a failed lookup, so unknown ids still show up as blank rows.
                terminalsColection.Add(term);
            }

            terminalsGrid.ItemsSource = terminalsColection;
        }

        /// <summary>
        /// Each setting is read in its own try block. A missing element makes FirstOrDefault return
        /// null, and .Value then throws, so that control alone gets its fallback. Boolean.Parse
        /// accepts only "true" or "false", in any letter case and with surrounding spaces, so any
        /// other text also falls back to unchecked.
        /// </summary>
        private void loadSettings(string xml)
        {
            XElement xelement = XDocument.Parse(xml).Root;

            #region misc stuff block
            try
            {
                // The isKitchen value decides whether the kitchen status grid can be edited. With
                // no readable value, the catch below treats the section as not a kitchen.
                bool isKitchen = Boolean.Parse(xelement.Elements("isKitchen").FirstOrDefault().Value);
                isKitchenBox.IsChecked = isKitchen;
                if (isKitchen)
                {
                    kitchenSettingsGrid.IsReadOnly = false;
                    kitchenSettingsGrid.IsEnabled = true;
                }
                else
                {
                    kitchenSettingsGrid.IsEnabled = false;
                    kitchenSettingsGrid.IsReadOnly = true;
                }
            }
            catch (Exception)
            {
                // Falling back to false also locks the kitchen grid, keeping the box and the grid
                // consistent.
                isKitchenBox.IsChecked = false;
                kitchenSettingsGrid.IsEnabled = false;
                kitchenSettingsGrid.IsReadOnly = true;
            }

            try
            {
                isCookingAutoCompleteBox.IsChecked = Boolean.Parse(xelement.Elements("isCookingAutoComplete").FirstOrDefault().Value);
            }
            catch
            {
                isCookingAutoCompleteBox.IsChecked = false;
            }

            try
            {
                waiterCanOpenOthersOrdersBox.IsChecked = Boolean.Parse(xelement.Elements("waiterCanOpenOthersOrders").FirstOrDefault().Value);
            }
            catch
            {
                waiterCanOpenOthersOrdersBox.IsChecked = false;
            }

            try
            {
                roundTablesInSectionSchemaBox.IsChecked = Boolean.Parse(xelement.Elements("roundTablesInSectionSchema").FirstOrDefault().Value);
            }
            catch
            {
                roundTablesInSectionSchemaBox.IsChecked = false;
            }
            #endregion

            #region printers
            try
            {
                // Text shows the printer's friendlyName as resolved by scripts.printerHelper, and
                // Tag keeps the raw id for the double-click handler. On failure only Text is
                // cleared, and the handlers check Text before they read Tag.
                string billPrinter = xelement.Elements("billPrinter").FirstOrDefault().Value;
                billPrinterBox.Text = scripts.printerHelper("friendlyName", billPrinter, "val", "Entities");
                billPrinterBox.Tag = billPrinter;
            }
            catch
            {
                billPrinterBox.Text = "";
            }

            try
            {
                // Same pattern as the bill printer: display name in Text, id in Tag, and Text
                // cleared on failure so double clicks do nothing.
                string dishPrinter = xelement.Elements("dishPrinter").FirstOrDefault().Value;
                dishPrinterBox.Text = scripts.printerHelper("friendlyName", dishPrinter, "val", "Entities");
                dishPrinterBox.Tag = dishPrinter;
            }
            catch
            {
                dishPrinterBox.Text = "";
            }

            try
            {
                string secondDishPrinter = xelement.Elements("secondDishPrinter").FirstOrDefault().Value;
                secondDishPrinterBox.Text = scripts.printerHelper("friendlyName", secondDishPrinter, "val", "Entities");
                secondDishPrinterBox.Tag = secondDishPrinter;
            }
            catch
            {
                secondDishPrinterBox.Text = "";
            }

            try
            {
                string reportPrinter = xelement.Elements("reportPrinter").FirstOrDefault().Value;
                reportPrinterBox.Text = scripts.printerHelper("friendlyName", reportPrinter, "val", "Entities");
                reportPrinterBox.Tag = reportPrinter;
            }
            catch
            {
                reportPrinterBox.Text = "";
            }

            try
            {
                string reservePrinter = xelement.Elements("reservePrinter").FirstOrDefault().Value;
                reservePrinterBox.Text = scripts.printerHelper("friendlyName", reservePrinter, "val", "Entities");
                reservePrinterBox.Tag = reservePrinter;
            }
            catch
            {
                reservePrinterBox.Text = "";
            }

            try
            {
                // The barcode printer is the last of the six printer boxes that follow this
                // id-in-Tag pattern.
                string barcodePrinter = xelement.Elements("barcodePrinter").FirstOrDefault().Value;
                barcodePrinterBox.Text = scripts.printerHelper("friendlyName", barcodePrinter, "val", "Entities");
                barcodePrinterBox.Tag = barcodePrinter;
            }
            catch
            {
                barcodePrinterBox.Text = "";
            }
            #endregion

            #region booleans printing stuff
            try
            {
                showCoursesBox.IsChecked = Boolean.Parse(xelement.Elements("showCourses").FirstOrDefault().Value);
            }
            catch
            {
                showCoursesBox.IsChecked = false;
            }

            try
            {
                mixEnabledBox.IsChecked = Boolean.Parse(xelement.Elements("mixEnabled").FirstOrDefault().Value);
            }
            catch
            {
                mixEnabledBox.IsChecked = false;
            }

            try
            {
                orderItemCommentEnabledBox.IsChecked = Boolean.Parse(xelement.Elements("orderItemCommentEnabled").FirstOrDefault().Value);
            }
            catch
            {
                orderItemCommentEnabledBox.IsChecked = false;
            }

            try
            {
                orderItemCommentInChequeBox.IsChecked = Boolean.Parse(xelement.Elements("orderItemCommentInCheque").FirstOrDefault().Value);
            }
            catch
            {
                orderItemCommentInChequeBox.IsChecked = false;
            }

            try
            {
                commodityMarkDelayedScanBox.IsChecked = Boolean.Parse(xelement.Elements("commodityMarkDelayedScan").FirstOrDefault().Value);
            }
            catch
            {
                commodityMarkDelayedScanBox.IsChecked = false;
            }

            try
            {
                // The value passes through braratroNames.getName before it is shown. A missing
                // element leaves the box empty.
                orderItemsGroupingBox.Text = braratroNames.getName(xelement.Elements("orderItemsGrouping").FirstOrDefault().Value);
            }
            catch
            {
                orderItemsGroupingBox.Text = "";
            }

            try
            {
                autoServicePrintOnPayBox.Text = braratroNames.getName(xelement.Elements("autoServicePrintOnPay").FirstOrDefault().Value);
            }
            catch
            {
                autoServicePrintOnPayBox.Text = "";
            }

            try
            {
                cookingPlaceSourceBox.Text = braratroNames.getName(xelement.Elements("cookingPlaceSource").FirstOrDefault().Value);
            }
            catch
            {
                cookingPlaceSourceBox.Text = "";
            }
            #endregion

            #region booleans payment stuff
            try
            {
                payWithoutPrechequeAllowedBox.IsChecked = Boolean.Parse(xelement.Elements("payWithoutPrechequeAllowed").FirstOrDefault().Value);
            }
            catch
            {
                payWithoutPrechequeAllowedBox.IsChecked = false;
            }

            try
            {
                confirmPrechequePrintBox.IsChecked = Boolean.Parse(xelement.Elements("confirmPrechequePrint").FirstOrDefault().Value);
            }
            catch
            {
                confirmPrechequePrintBox.IsChecked = false;
            }

            try
            {
                keepAdditionalOrderBox.IsChecked = Boolean.Parse(xelement.Elements("keepAdditionalOrder").FirstOrDefault().Value);
            }
            catch
            {
                keepAdditionalOrderBox.IsChecked = false;
            }

            try
            {
                enterGuestCountInNewOrderBox.IsChecked = Boolean.Parse(xelement.Elements("enterGuestCountInNewOrder").FirstOrDefault().Value);
            }
            catch
            {
                enterGuestCountInNewOrderBox.IsChecked = false;
            }

            try
            {
                showGuestsInOrderBox.IsChecked = Boolean.Parse(xelement.Elements("showGuestsInOrder").FirstOrDefault().Value);
            }
            catch
            {
                showGuestsInOrderBox.IsChecked = false;
            }

            try
            {
                includeInSummaryServiceChequeBox.IsChecked = Boolean.Parse(xelement.Elements("includeInSummaryServiceCheque").FirstOrDefault().Value);
            }
            catch
            {
                includeInSummaryServiceChequeBox.IsChecked = false;
            }

            try
            {
                separateDishesWhenPrintingBox.IsChecked = Boolean.Parse(xelement.Elements("separateDishesWhenPrinting").FirstOrDefault().Value);
            }
            catch
            {
                separateDishesWhenPrintingBox.IsChecked = false;
            }

            try
            {
                // Section name. It goes through braratroNames.getName like the other text
                // settings.
                nameBox.Text = braratroNames.getName(xelement.Elements("name").FirstOrDefault().Value);
            }
            catch
            {
                nameBox.Text = "";
            }

            try
            {
                // Unlike the printers, the referenced entity is resolved through its "name" field,
                // and no id is stored in Tag. That is why these boxes have no double-click
                // handler.
                string store = xelement.Elements("store").FirstOrDefault().Value;
                storeBox.Text = braratroNames.getName(scripts.printerHelper("name", store, "", "Entities"));
            }
            catch
            {
                storeBox.Text = "";
            }

            try
            {
                string defaultPriceCategory = xelement.Elements("defaultPriceCategory").FirstOrDefault().Value;
                defaultPriceCategoryBox.Text = braratroNames.getName(scripts.printerHelper("name", defaultPriceCategory, "", "Entities"));
            }
            catch
            {
                defaultPriceCategoryBox.Text = "";
            }

            try
            {
                string defaultOrderType = xelement.Elements("defaultOrderType").FirstOrDefault().Value;
                defaultOrderTypeBox.Text = braratroNames.getName(scripts.printerHelper("name", defaultOrderType, "", "Entities"));
            }
            catch
            {
                defaultOrderTypeBox.Text = "";
            }

            try
            {
                chequeReceiveTypeBox.Text = braratroNames.getName(xelement.Elements("chequeReceiveType").FirstOrDefault().Value);
            }
            catch
            {
                chequeReceiveTypeBox.Text = "";
            }

            try
            {
                chequeReceiveDefaultEmailBox.Text = braratroNames.getName(xelement.Elements("chequeReceiveDefaultEmail").FirstOrDefault().Value);
            }
            catch
            {
                chequeReceiveDefaultEmailBox.Text = "";
            }

            try
            {
                summaryServiceChequeBox.Text = braratroNames.getName(xelement.Elements("summaryServiceCheque").FirstOrDefault().Value);
            }
            catch
            {
                // This fallback is the text "false" rather than an empty string, unlike the other
                // text boxes.
                summaryServiceChequeBox.Text = "false";
            }

            try
            {
                printKitchenBarcodeTypeBox.Text = braratroNames.getName(xelement.Elements("printKitchenBarcodeType").FirstOrDefault().Value);
            }
            catch
            {
                printKitchenBarcodeTypeBox.Text = "";
            }

            try
            {
                fiscalChequeBeforePaymentBox.IsChecked = Boolean.Parse(xelement.Elements("fiscalChequeBeforePayment").FirstOrDefault().Value);
            }
            catch
            {
                fiscalChequeBeforePaymentBox.IsChecked = false;
            }
            #endregion
        }

        /// <summary>
        /// Builds one tablesInfo per table id under the tables element, reading each table's entity
        /// row for its name, number, seats, flags and default product, then shows them sorted by
        /// number.
        /// </summary>
        private void loadTables(string xml)
        {
            List<tablesInfo> tables = new List<tablesInfo>();

            var iTagLevel = XDocument.Parse(xml).Root.Elements("tables").Elements("i");

            // With no table ids at all, the grid is disabled and made read-only. If ids exist but
            // every lookup fails, the grid stays enabled and shows an empty list.
            if (iTagLevel.Count() > 0)
            {
                foreach (XElement item in iTagLevel)
                {
                    tablesInfo tinfo = new tablesInfo();
                    tinfo.id = item.Value.ToString();

                    // A table id with no entity row, or with configuration that does not parse,
                    // is skipped so the other tables still load.
                    XElement xmlRoot;
                    try
                    {
                        var xmlData = SQLUsage.GetDatabase("SELECT * FROM Entities where id like '" + escapeSql(tinfo.id) + "'", MainWindow.SQLConnectionClass).FirstOrDefault();
                        // A missing row makes xmlData null, and .xml throws. The catch then logs
                        // and skips this table, unlike terminals, which are kept as blank rows.
                        xmlRoot = XDocument.Parse(xmlData.xml).Root;
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine("loadTables:" + ex.Message + "\r" + ex.StackTrace);
                        continue;
                    }

                    try
                    {
                        // The display name sits one level deeper, under name/val, unlike num and
                        // seatingCapacity, which are read directly.
                        tinfo.name = xmlRoot.Elements("name").Elements("val").FirstOrDefault().Value.ToString();
                    }
                    catch
                    {
                        tinfo.name = "";
                    }

                    try
                    {
                        tinfo.num = xmlRoot.Elements("num").FirstOrDefault().Value.ToString();
                    }
                    catch
                    {
                        tinfo.num = "";
                    }

                    try
                    {
                        // Seat count is kept as text, so non-numeric values display as they are
                        // instead of failing.
                        tinfo.seatingCapacity = xmlRoot.Elements("seatingCapacity").FirstOrDefault().Value.ToString();
                    }
                    catch
                    {
                        tinfo.seatingCapacity = "";
                    }

                    try
                    {
                        tinfo.isTimePayTable = Boolean.Parse(xmlRoot.Elements("isTimePayTable").FirstOrDefault().Value.ToString());
                    }
                    catch
                    {
                        tinfo.isTimePayTable = false;
                    }

                    try
                    {
                        tinfo.deleted = Boolean.Parse(xmlRoot.Elements("deleted").FirstOrDefault().Value.ToString());
                    }
                    catch
                    {
                        tinfo.deleted = false;
                    }

                    try
                    {
                        // defaultProduct holds a product id. Its NameValue from the Products table
                        // is what the grid shows, and any failure shows an empty cell.
                        string productId = xmlRoot.Elements("defaultProduct").FirstOrDefault().Value.ToString();
                        string productName = SQLUsage.RunAndReturn("SELECT NameValue FROM Products WHERE id like '" + escapeSql(productId) + "'", MainWindow.SQLConnectionClass);
                        tinfo.defaultProduct = productName;
                    }
                    catch
                    {
                        tinfo.defaultProduct = "";
                    }

                    tables.Add(tinfo);
                }

                // Numeric table numbers sort by value; any that are not numbers follow, as text.
                var orderedList = tables.OrderBy(i => int.TryParse(i.num, out int n) ? n : int.MaxValue).ThenBy(i => i.num);
                // For example, the numbers 10, 2, B and A display as 2, 10, A, B. The grid is
                // bound to the ordered query over tables.
                tablesGrid.ItemsSource = orderedList;
            }
            else
            {
                // Reached only when no table ids are present in the configuration.
                tablesGrid.IsEnabled = false;
                tablesGrid.IsReadOnly = true;
            }
        }

        /// <summary>
        /// Always produces eight status rows in a fixed order, from queued through served, whatever
        /// the XML holds. A missing cookingScenario or status element yields a row of defaults
        /// rather than a missing row.
        /// </summary>
        private void loadKitchenSettings(string xml)
        {
            List<kitchenInfo> settings = new List<kitchenInfo>();

            // If cookingScenario is absent, this is an empty sequence, and every settingsGenerator
            // call below falls back to defaults.
            var cooking = XDocument.Parse(xml).Root.Elements("cookingScenario");

            settings.Add(settingsGenerator("queuedSettings", cooking.Elements("queuedSettings")));
            settings.Add(settingsGenerator("readyForCookingSettings", cooking.Elements("readyForCookingSettings")));
            settings.Add(settingsGenerator("cooking1Settings", cooking.Elements("cooking1Settings")));
            settings.Add(settingsGenerator("cooking2Settings", cooking.Elements("cooking2Settings")));
            settings.Add(settingsGenerator("cooking3Settings", cooking.Elements("cooking3Settings")));
            settings.Add(settingsGenerator("cooking4Settings", cooking.Elements("cooking4Settings")));
            settings.Add(settingsGenerator("completedSettings", cooking.Elements("completedSettings")));
            settings.Add(settingsGenerator("servedSettings", cooking.Elements("servedSettings")));

            kitchenSettingsGrid.ItemsSource = settings;
        }

        /// <summary>
        /// xml may hold zero, one or several status elements, and each field takes the first
        /// matching child across all of them. id is the status key passed in, not read from the
        /// XML.
        /// </summary>
        private kitchenInfo settingsGenerator(string id, IEnumerable<XElement> xml)
        {
            kitchenInfo sts = new kitchenInfo();
            sts.id = id;

            try
            {
                sts.name = xml.Elements("name").FirstOrDefault().Value;
            }
            catch
            {
                sts.name = "";
            }

            try
            {
                sts.isActive = Boolean.Parse(xml.Elements("isActive").FirstOrDefault().Value);
            }
            catch
            {
                sts.isActive = false;
            }

            try
            {
                // Auto change is inferred from whether an autoCompleteInterval element is present,
                // not from its value. Present, even if empty, gives true with that text. Absent
                // gives false with "00:01:00" shown as the interval.
                sts.autoCompleteInterval = xml.Elements("autoCompleteInterval").FirstOrDefault().Value;
                sts.autoChangeStatus = true;
            }
            catch
            {
                sts.autoCompleteInterval = "00:01:00";
                sts.autoChangeStatus = false;
            }

            try
            {
                sts.needPrintDeliverySticker = Boolean.Parse(xml.Elements("needPrintDeliverySticker").FirstOrDefault().Value);
            }
            catch
            {
                sts.needPrintDeliverySticker = false;
            }

            try
            {
                sts.needPrintServiceCheque = Boolean.Parse(xml.Elements("needPrintServiceCheque").FirstOrDefault().Value);
            }
            catch
            {
                sts.needPrintServiceCheque = false;
            }

            return sts;
        }

        #region eye of the storm aka button and whatnot

        /// <summary>
        /// Switches between the form and the raw XML. When xmlEnable is true the box is shown and
        /// the button then offers "GUI", and the next click reverses both.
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

        #endregion

        /// <summary>
        /// Fills two grids. The cooking place grid comes from the cookingPlaceMap pairs handed to
        /// scripts.getDataForSection. The dish exception grid comes from cookingPlaceOverride
        /// pairs, each matched against the restaurant section entities.
        /// </summary>
        private void cookingPlacesGroup(string xml)
        {
            try
            {
                #region collect the stuff to use, for real
                // Gathers the point-of-sale list for this XML and the cooking place types. The
                // types are used again below to turn a product's CookingPlaceType id into a name.
                List<pointOfSale> point = scripts.GetFisqalsWithPointOfSale(xml);
                List<cookingPlaceType> cookingPlaces = scripts.GetCookingPlaces();
                scripts.GetOrderType();

                var xmlData = XDocument.Parse(xml);
                var cookingPlacesData = xmlData.Root.Elements("cookingPlaceMap");
                var dishExceptionsData = xmlData.Root.Elements("cookingPlaceOverride");

                Dictionary<string, string> cpoExceptions = new Dictionary<string, string>();
                Dictionary<string, string> overrideMap = new Dictionary<string, string>();

                try
                {
                    // Each cookingPlaceMap element replaces both dictionaries, so when there are
                    // several, only the last one that builds without error is used.
                    foreach (var item in cookingPlacesData)
                    {
                        try
                        {
                            // Pairs the nth k with the nth cookingPlace under v. Zip stops at the
                            // shorter list, so keys A, B with places X, Y give {A: X, B: Y}. A
                            // duplicate key makes ToDictionary throw, and the catch keeps the
                            // previous maps.
                            var itemExceptions = item.Elements("k")
                            .Zip(item.Elements("v").Elements("cookingPlace"), (k, s) => new KeyValuePair<string, string>(k.Value, s.Value))
                            .ToDictionary(x => x.Key, x => x.Value);

                            overrideMap = scripts.GetAdditionalCookingMapping(item);
                            cpoExceptions = itemExceptions;
                        }
                        catch (Exception ex)
                        {
                            Console.WriteLine(ex.Message + "\r" + ex.StackTrace);
                        }
                    }
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.Message + "\r" + ex.StackTrace);
                }

                #endregion

                #region the grid one
                try
                {
                    // The grid binds to the table's DefaultView so the DataTable columns become
                    // the grid columns.
                    DataTable transfer1 = scripts.getDataForSection(point, cookingPlaces, cpoExceptions, overrideMap);
                    cookingPlacesGrid.ItemsSource = transfer1.DefaultView;

                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.Message + "\r" + ex.StackTrace);
                }
                #endregion

                #region exception map one
                try
                {
                    Dictionary<string, string> exMap = new Dictionary<string, string>();
                    Dictionary<string, string> exMapOverride = new Dictionary<string, string>();

                    // Same last-one-wins rule as above. exMap maps a dish id to the section id
                    // where it is cooked, and exMapOverride maps a dish id to its additional
                    // sections.
                    foreach (var item in dishExceptionsData)
                    {
                        try
                        {
                            var itemMap = item.Elements("k")
                            .Zip(item.Elements("v").Elements("cookingPlace"), (k1, s1) => new KeyValuePair<string, string>(k1.Value, s1.Value))
                            .ToDictionary(x => x.Key, x => x.Value);

                            exMapOverride = scripts.GetAdditionalCookingMapping(item);
                            exMap = itemMap;
                        }
                        catch (Exception ex)
                        {
                            Console.WriteLine(ex.Message + "\r" + ex.StackTrace);
                        }
                    }

                    #region predeclaration
                    // The four column names are also the keys used when each row is filled below,
                    // so a rename must be made in both places.
                    DataTable transfer2 = new DataTable();
                    transfer2.Columns.Add("Блюдо");
                    transfer2.Columns.Add("Тип места приготовления");
                    transfer2.Columns.Add("Где готовить");
                    transfer2.Columns.Add("Дополнительные отделения");
                    #endregion

                    // The outer loop walks every restaurant section entity and the inner loop
                    // walks every exception. A row is added for each pair whose section id
                    // matches, ignoring case, so rows come out grouped by section in database
                    // order. An exception naming an unknown section yields no row.
                    foreach (OrdersDB sectionOut in SQLUsage.GetDatabase("SELECT * FROM Entities where type = 'Resto.CashServer.Data.RestaurantSection'", MainWindow.SQLConnectionClass))
                    {
                        foreach (KeyValuePair<string, string> exEntry in exMap)
                        {
                            try
                            {
                                if (exEntry.Value.ToUpper() == sectionOut.id.ToUpper())
                                {
                                    #region if found => fill up the data
                                    string sectionId = sectionOut.id;

                                    var _cpoMap = exEntry;
                                    string gp = "";

                                    #region subdeclarations
                                    var newRow = transfer2.NewRow();
                                    string dishName = "";
                                    string cookingPlace = "null";
                                    string sectionName = "";
                                    #endregion

                                    try
                                    {
                                        // On a dictionary, FirstOrDefault returns a default pair
                                        // when no key matches, so gp becomes null rather than
                                        // staying empty.
                                        gp = exMapOverride.FirstOrDefault(x => x.Key.ToString().ToUpper() == _cpoMap.Key.ToUpper()).Value;
                                    }
                                    catch (Exception ex)
                                    {
                                        Console.WriteLine(ex.Message + "\r" + ex.StackTrace);
                                    }

                                    #region section name
                                    try
                                    {
                                        // The pattern '%id%' matches any id that contains
                                        // sectionId, and the name comes from the first such row.
                                        sectionName = XDocument.Parse(SQLUsage.GetDatabase("SELECT * FROM Entities WHERE id like '%" + escapeSql(sectionId) + "%';", MainWindow.SQLConnectionClass).FirstOrDefault().xml).Root.Elements("name").Elements("val").FirstOrDefault().Value.ToString();
                                    }
                                    catch (Exception)
                                    {
                                        //ignored
                                    }
                                    #endregion

                                    #region dish name
                                    try
                                    {
                                        // A contains match on the dish id. If the lookup throws,
                                        // dishName stays empty.
                                        dishName = SQLUsage.RunAndReturn("SELECT NameValue FROM Products WHERE id like '%" + escapeSql(_cpoMap.Key) + "%'", MainWindow.SQLConnectionClass);
                                    }
                                    catch (Exception)
                                    {
                                        //ignored
                                    }
                                    #endregion

                                    #region get cooking place and its name for the stuffs
                                    try
                                    {
                                        string result1 = "SELECT CookingPlaceType FROM Products WHERE id like '%" + escapeSql(_cpoMap.Key) + "%'";
                                        string cpid = SQLUsage.RunAndReturn(result1, MainWindow.SQLConnectionClass);
                                        // cpid is matched against the cooking place types ignoring
                                        // case. If the product or type is not found, the lookup
                                        // throws, and the cell keeps the text "null" set above.
                                        cookingPlace = cookingPlaces.FirstOrDefault(x => x.id.ToUpper() == cpid.ToUpper()).name;
                                    }
                                    catch (Exception)
                                    {
                                        //ignored
                                    }
                                    #endregion

                                    // Each cell falls back to its initial value when its own
                                    // lookup failed, so a row is still added with whatever
                                    // resolved.
                                    newRow["Блюдо"] = dishName;
                                    newRow["Тип места приготовления"] = cookingPlace;
                                    newRow["Где готовить"] = sectionName;
                                    newRow["Дополнительные отделения"] = gp;

                                    transfer2.Rows.Add(newRow);
                                    #endregion
                                }
                            }
                            catch (Exception ex)
                            {
                                // A failure on one exception entry is logged and the loop goes on
                                // to the next entry.
                                Console.WriteLine("ROLPWEHIOGHJIOEHJIO!!!!! " + ex.Message);
                            }
                        }
                    }

                    // Bound even when no exceptions matched, so the grid then shows only its four
                    // headers.
                    cookingPlaceOverrideGrid.ItemsSource = transfer2.DefaultView;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.Message + "\r" + ex.StackTrace);
                }
                #endregion
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message + "\r" + ex.StackTrace);
            }
        }

        #region double click open settings section
        /// <summary>
        /// Opens a modal CashRegisterGUI for the bill printer id kept in Tag, titled with the shown
        /// name. Empty Text means loadSettings found no printer, so nothing opens.
        /// </summary>
        private void billPrinterBox_MouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            try
            {
                // Text is non-empty only after the lookup succeeded, which is also when Tag was
                // set, so Tag.ToString() has a value here.
                if (!string.IsNullOrEmpty(billPrinterBox.Text))
                {
                    CashRegisterGUI gui = new CashRegisterGUI(billPrinterBox.Tag.ToString(), billPrinterBox.Text);
                    gui.ShowDialog();
                }
            }
            catch (Exception ex)
            {
                logs.Write(ex.Message, ex.StackTrace);
            }
        }

        /// <summary>
        /// Same as the bill printer handler, for the dish printer id in Tag.
        /// </summary>
        private void dishPrinterBox_MouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            try
            {
                if (!string.IsNullOrEmpty(dishPrinterBox.Text))
                {
                    CashRegisterGUI gui = new CashRegisterGUI(dishPrinterBox.Tag.ToString(), dishPrinterBox.Text);
                    gui.ShowDialog();
                }
            }
            catch (Exception ex)
            {
                logs.Write(ex.Message, ex.StackTrace);
            }
        }

        /// <summary>
        /// Same pattern, for the duplicate dish printer.
        /// </summary>
        private void secondDishPrinterBox_MouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            try
            {
                if (!string.IsNullOrEmpty(secondDishPrinterBox.Text))
                {
                    CashRegisterGUI gui = new CashRegisterGUI(secondDishPrinterBox.Tag.ToString(), secondDishPrinterBox.Text);
                    gui.ShowDialog();
                }
            }
            catch (Exception ex)
            {
                logs.Write(ex.Message, ex.StackTrace);
            }
        }

        /// <summary>
        /// Same pattern, for the report printer.
        /// </summary>
        private void reportPrinterBox_MouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            try
            {
                if (!string.IsNullOrEmpty(reportPrinterBox.Text))
                {
                    CashRegisterGUI gui = new CashRegisterGUI(reportPrinterBox.Tag.ToString(), reportPrinterBox.Text);
                    gui.ShowDialog();
                }
            }
            catch (Exception ex)
            {
                logs.Write(ex.Message, ex.StackTrace);
            }
        }

        /// <summary>
        /// Same pattern, for the reserve printer.
        /// </summary>
        private void reservePrinterBox_MouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            try
            {
                if (!string.IsNullOrEmpty(reservePrinterBox.Text))
                {
                    CashRegisterGUI gui = new CashRegisterGUI(reservePrinterBox.Tag.ToString(), reservePrinterBox.Text);
                    gui.ShowDialog();
                }
            }
            catch (Exception ex)
            {
                logs.Write(ex.Message, ex.StackTrace);
            }
        }

        /// <summary>
        /// Same pattern, for the barcode or label printer.
        /// </summary>
        private void barcodePrinterBox_MouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            try
            {
                if (!string.IsNullOrEmpty(barcodePrinterBox.Text))
                {
                    CashRegisterGUI gui = new CashRegisterGUI(barcodePrinterBox.Tag.ToString(), barcodePrinterBox.Text);
                    gui.ShowDialog();
                }
            }
            catch (Exception ex)
            {
                logs.Write(ex.Message, ex.StackTrace);
            }
        }

        /// <summary>
        /// Opens the selected terminal's CashRegisterGUI. A click on a header or an empty area
        /// leaves SelectedItem null, and nothing opens.
        /// </summary>
        private void terminalsGrid_MouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            try
            {
                // If the event source is not a DataGrid, the as cast gives null and the member
                // access throws. The catch then logs it through logs.Write.
                terminals terminalInfo = (e.Source as DataGrid).SelectedItem as terminals;

                if (terminalInfo != null)
                {
                    string terminalID = terminalInfo.id;

                    // A null id marks a terminal whose entity lookup failed in getActiveTerminals,
                    // so there is nothing to open.
                    if (terminalID != null)
                    {
                        CashRegisterGUI gui = new CashRegisterGUI(terminalID, terminalInfo.friendlyName);
                        gui.ShowDialog();
                    }
                }
            }
            catch (Exception ex)
            {
                logs.Write(ex.Message, ex.StackTrace);
            }
        }

        #endregion
    }

}
