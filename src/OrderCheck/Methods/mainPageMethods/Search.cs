/*
 * Reads orders, cash register sessions and the details of one order from a SQLite point-of-sale
 * database and publishes the results through the shared VM._dataContext. Most rows keep their
 * payload as XML text: each one goes through helpers.ToPrettyXml, is parsed by helpers.xmlFormat,
 * and its root element r is read. Ids found in that XML lead to further single-value lookups in
 * the Entities, Products, Users and Reserves tables. List results replace orderList or
 * cafeSessions in one assignment, while the per-order readers append lines to the orderInfo text.
 * Most failures are caught per record and printed or logged, so a bad row is dropped or left with
 * empty fields and the run continues.
 */
using System;
using System.Collections.ObjectModel;
using System.Data.SQLite;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Xml;

namespace OrderCheck.Methods.mainPageMethods
{
    /// <summary>
    /// Every member is static and the class keeps no fields; the only shared state is
    /// VM._dataContext and MainWindow.fixreserveSQL, which the methods write to.
    /// </summary>
    public class Search
    {
        /// <summary>
        /// Builds one OrdersInfo per FrontEntities order row and replaces VM._dataContext.orderList
        /// with the new collection, tagging each entry with the current language object and the
        /// given button.
        /// </summary>
        public static void FindAllOrdersInDatabase(Button bttn, SQLConnectionClass sqlConnection)
        {
            var _sqlConnection = sqlConnection;
            try
            {
                // LIKE '%rder%' matches any Type that contains "rder", such as a hypothetical
                // "Ns.DeliveryOrder", and SQLite compares ASCII letters without regard to case
                // here; the one kitchen order type is excluded by exact text.
                ObservableCollection<OrdersDB> database = SQLUsage.GetDatabase("SELECT * " +
                                                                               "FROM FrontEntities " +
                                                                               "WHERE Type like '%rder%' " +
                                                                               "AND Type NOT LIKE 'Resto.CashServer.Data.Kitchen.KitchenOrder';", sqlConnection);
                ObservableCollection<OrdersInfo> orderList = new ObservableCollection<OrdersInfo>();
                foreach (var order in database)
                {
                    try
                    {
                        OrdersInfo orders = new OrdersInfo();
                        XmlDocument doc = new XmlDocument();
                        var prettyXML = helpers.ToPrettyXml(order.xml, null); // Start XML formatting using the selected order
                        XmlWriterSettings settings = new XmlWriterSettings();
                        settings.Encoding = Encoding.UTF8;
                        settings.CheckCharacters = false;
                        // The path is absolute, so it matches the document element only when that
                        // element is named r, giving at most one node; with no match the loop body
                        // is skipped and the entry keeps default fields.
                        foreach (XmlNode node in helpers.xmlFormat(prettyXML).DocumentElement.SelectNodes("/r"))
                        {
                            // Only the first ten characters of openTime are kept. A missing
                            // openTime, status or number node, or an openTime shorter than ten
                            // characters, throws here, and the catch further down skips the whole
                            // row.
                            string openTime = node["openTime"].InnerText.Substring(0, 10);
                            string status = node["status"].InnerText;
                            string number = node["number"].InnerText;
                            string waiter = "";
                            SolidColorBrush color;
                            try
                            {
                                // A missing waiter node is caught and leaves waiter as the empty
                                // string; a failed name lookup makes it null instead.
                                string waiterId = node["waiter"].InnerText;
                                waiter = checkWaiterName(_sqlConnection, waiterId);
                            }
                            catch (Exception ex)
                            {
                                Console.WriteLine($"{ex.Message}\r{ex.StackTrace}");
                            }
                            // Red marks a syncRevision of exactly "0" and black any other value;
                            // without a syncRevision node the brush stays null.
                            color = null;
                            try
                            {
                                if (node["syncRevision"].InnerText == "0")
                                {
                                    color = Brushes.Red;
                                }
                                else
                                {
                                    color = Brushes.Black;
                                }
                            }
                            catch (Exception ex)
                            {
                                Console.WriteLine($"{ex.Message}\r{ex.StackTrace}");
                            }
                            try
                            {
                                // The second dot-separated part of the row type is taken and
                                // "Order" is removed from it, so "Ns.DeliveryOrder" gives
                                // "Delivery"; a type without a dot throws, and the entry keeps its
                                // default type.
                                orders.type = order.type.Split('.')[1].Replace("Order", "");
                            }
                            catch (Exception ex)
                            {
                                Console.WriteLine($"{ex.Message}\r{ex.StackTrace}");
                            }
                            orders.openTime = openTime;
                            orders.number = number;
                            orders.status = status;
                            orders.id = order.id;
                            orders.brush = color;
                            orders.waiter = waiter;

                            orders.lang = VM._dataContext.lang;
                            orders.btn = bttn;

                        }
                        // The entry is added even when no r node matched, but not when a required
                        // field above threw.
                        orderList.Add(orders);
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine($"{ex.Message}\r{ex.StackTrace}");
                    }
                }
                // The collection is assigned once, after the loop. If the query itself fails, the
                // catch below runs first and the previous orderList stays in place.
                VM._dataContext.orderList = orderList;
            }
            catch (Exception ex)
            {
                logs.Write($"{ex.Message}", ex.StackTrace);
            }
        }

        /// <summary>
        /// Builds one CashRegister per CafeSession row, enriches it from that register's entity and
        /// the cashier map, and replaces VM._dataContext.cafeSessions; a null connection returns at
        /// once and leaves the old list.
        /// </summary>
        public static void FindAllCashRegistersInDatabase(SQLConnectionClass sqlConnection)
        {
            var _sqlConnection = sqlConnection;
            if (_sqlConnection == null)
            {
                return;
            }
            try
            {
                // The pattern has no wildcards, so LIKE only matches this exact type text, apart
                // from ASCII letter case.
                ObservableCollection<OrdersDB> database = SQLUsage.GetDatabase("SELECT * " +
                                                                               "FROM FrontEntities " +
                                                                               "WHERE Type like 'Resto.CashServer.Data.CafeSession';", sqlConnection);
                ObservableCollection<CashRegister> cashRegisters = new ObservableCollection<CashRegister>();
                foreach (var ordersDB in database)
                {
                    try
                    {
                        CashRegister cashRegister = new CashRegister();
                        XmlDocument doc = new XmlDocument();
                        var prettyXML = helpers.ToPrettyXml(ordersDB.xml, null); // Start XML formatting using the selected order
                        XmlWriterSettings settings = new XmlWriterSettings();
                        settings.Encoding = Encoding.UTF8;
                        settings.CheckCharacters = false;
                        foreach (XmlNode node in helpers.xmlFormat(prettyXML).DocumentElement.SelectNodes("/r"))
                        {

                            // A missing cashRegister, number, openDate or id node, or an openDate
                            // under ten characters, throws out of this loop, and the silent catch
                            // below drops the session.
                            string cashRegisterID = node["cashRegister"].InnerText;
                            cashRegister.Number = node["number"].InnerText;
                            cashRegister.openDate = node["openDate"].InnerText.Substring(0, 10);
                            cashRegister.cafeSessionId = node["id"].InnerText;

                            try
                            {
                                // The session's cashRegister value is used as an Entities id. That
                                // entity's XML supplies the fiscal protocol version, the register
                                // id and its display name.
                                string cashRegisterRow = helpers.ToPrettyXml(SQLUsage.GetDataTable("SELECT xml FROM Entities where id like '" + EscapeSql(cashRegisterID) + "';", _sqlConnection), null);
                                var cashRegisterXml = helpers.xmlFormat(cashRegisterRow).DocumentElement;
                                foreach (XmlNode node1 in cashRegisterXml.SelectNodes("/r"))
                                {
                                    try
                                    {
                                        // ofdProtocolVersion is read before id, so if it is
                                        // missing the id is never set and the cashier mode lookup
                                        // below is skipped.
                                        cashRegister.ffd = node1["ofdProtocolVersion"].InnerText;
                                        cashRegister.id = node1["id"].InnerText;
                                    }
                                    catch (Exception ex)
                                    {
                                        Console.WriteLine($"{ex.Message}\r{ex.StackTrace}");
                                    }
                                }
                                // When several name/val entries exist, the last one wins.
                                foreach (System.Xml.XmlNode node1 in cashRegisterXml.SelectNodes("/r/name"))
                                {
                                    cashRegister.name = node1["val"].InnerText;
                                }

                                // GetCashierMode is keyed by the register entity id, not by the
                                // session id read above.
                                if (!string.IsNullOrEmpty(cashRegister.id))
                                {
                                    cashRegister.CashierMode = GetCashierMode(_sqlConnection, cashRegister.id);
                                }
                            }
                            catch (Exception ex)
                            {
                                Console.WriteLine($"{ex.Message}\r{ex.StackTrace}");
                            }
                        }
                        // A session is still added when the register lookup fails; it then has
                        // only number, open date and session id.
                        cashRegisters.Add(cashRegister);
                    }
                    catch (Exception)
                    {
                    }
                }
                // The collection is assigned once, after the loop. If the query throws, the old
                // list stays.
                VM._dataContext.cafeSessions = cashRegisters;
            }
            catch (Exception ex)
            {
                logs.Write($"{ex.Message}", ex.StackTrace);
            }
        }

        /// <summary>
        /// Looks up the register id in the k/v map cafeSessionsWithCashier inside the CafeSessions
        /// row and turns the matching entry into a localized text; with no matching entry it
        /// returns the current-cashier text.
        /// </summary>
        public static string GetCashierMode(SQLConnectionClass sqlConnection, string cashRegisterId)
        {
            var lang = VM._dataContext.lang;
            // The current-cashier text is the default. It is returned when the map is absent or
            // empty, when no key matches, and after any parse error.
            string defaultResult = lang.cash_CurrentCashier;
            try
            {
                // Запрашиваем XML по ключу CafeSessions
                string xml = SQLUsage.GetDataTable(
                    "SELECT xml FROM FrontEntities WHERE Type = 'Resto.CashServer.Data.CafeSessions'",
                    sqlConnection
                );

                // An empty or null result means the settings row is absent; this is the only case
                // that returns a different text.
                if (string.IsNullOrEmpty(xml))
                    return lang.cash_SettingsNotFound;

                var doc = helpers.xmlFormat(helpers.ToPrettyXml(xml, null));
                var root = doc.DocumentElement;
                // The descendant search finds the map at any depth; only its first occurrence is
                // used.
                var mapNode = root.SelectSingleNode("//cafeSessionsWithCashier");

                if (mapNode == null || !mapNode.HasChildNodes)
                    return defaultResult;

                // The map's children alternate between k and v. kKey remembers the last k seen, so
                // each v is judged by the key just before it. For children k=A, v, k=B, v and the
                // id B, only the second v is read.
                string kKey = "";
                foreach (XmlNode child in mapNode.ChildNodes)
                {
                    if (child.Name == "k")
                    {
                        kKey = child.InnerText;
                    }
                    else if (child.Name == "v" && kKey == cashRegisterId)
                    {
                        // нашли нужную сессию
                        var selectedCashier = child["selectedCashier"];
                        // A non-empty selectedCashier comes first and is placed into the
                        // cash_CashierSet format string. Otherwise isEmployeeOpenedCafeSession set
                        // to "true", in any case, selects the employee-opened text, and anything
                        // else gives the current-cashier text.
                        if (selectedCashier != null && !string.IsNullOrEmpty(selectedCashier.InnerText))
                        {
                            return string.Format(lang.cash_CashierSet, selectedCashier.InnerText);
                        }

                        var isEmployeeOpened = child["isEmployeeOpenedCafeSession"];
                        if (isEmployeeOpened != null && isEmployeeOpened.InnerText.ToLower() == "true")
                            return lang.cash_EmployeeOpened;

                        return lang.cash_CurrentCashier;
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("Error parsing CashierMode: " + ex.Message);
            }

            return defaultResult;
        }

        // extract Marking code from raw xml
        public static string checkMark(XmlNode childnode)
        {
            // Returns the text of the first barcodeString element in the item's inner XML, but
            // only when that XML contains "#x1D;"; otherwise, or when no barcodeString is present,
            // it returns null.
            string XmlizedString = null;
            string XMLRaw = childnode.InnerXml.ToString();
            if (XMLRaw.Contains("#x1D;"))
            {
                // The lazy group stops at the first closing tag, and [\s\S] lets the match span
                // line breaks.
                string pattern = "<barcodeString>([\\s\\S]*?)</barcodeString>";
                Match matches = Regex.Match(XMLRaw, pattern);
                if (matches.Success)
                {
                    // The match value includes both tags, so they are stripped to leave only the
                    // barcode text.
                    return matches.Value.Replace("<barcodeString>", "").Replace("</barcodeString>", "");
                }

            }

            return XmlizedString;
        }

        // get item category code and sale price of the dish
        public static string checkItemCategory(Dish dishItem, SQLConnectionClass searchConnection, string dish)
        {
            // Returns the code of the product's item category and, as a side effect, copies the
            // product's SalePrice onto dishItem; each step fails on its own, and a category
            // failure returns null.
            string itemCategory = null;
            try
            {
                // The inner select turns the product id into its ItemCategory id, and the outer
                // select loads that category's entity XML.
                string resultSchema = SQLUsage.GetDataTable("SELECT xml from Entities " +
                                                                        "where id in (SELECT ItemCategory FROM Products " +
                                                                        "where id like '" + EscapeSql(dish) + "');", searchConnection);
                XmlElement root = helpers.xmlFormat(resultSchema).DocumentElement;
                // Only one r node can match, so itemCategory is its code, or stays null when the
                // code node is missing because the exception is swallowed.
                foreach (XmlNode node1 in root.SelectNodes("/r"))
                {
                    itemCategory = node1["code"].InnerText;
                }
            }
            catch { }
            try
            {
                // CreateDishFromNode calls this before it applies fixedPrice, so a fixed price on
                // the order item overrides the price written here.
                string SalePrice = SQLUsage.GetDataTable("SELECT SalePrice from Products " +
                                                                        "where id like '" + EscapeSql(dish) + "';", searchConnection);
                dishItem.SalePrice = SalePrice;
            }
            catch { }
            return itemCategory;
        }

        // check if Dish has MDLP mark
        public static string checkMark(SQLConnectionClass searchConnection, string dish)
        {
            // Returns the isMarked text of the entity named by the product's
            // OuterEconomicActivityNomenclatureCode, "false" when that code is three characters or
            // shorter, and "false" on any failure.
            string mark = null;
            try
            {
                string resultSchema = SQLUsage.GetDataTable("SELECT OuterEconomicActivityNomenclatureCode FROM Products " +
                                                                        "where id like '" + EscapeSql(dish) + "'", searchConnection);
                // A null result throws on Length and ends in the catch, which also gives "false".
                if (resultSchema.Length > 3)
                {
                    XmlElement root = helpers.xmlFormat(SQLUsage.GetDataTable("SELECT xml FROM Entities " +
                                                                        "where id like '" + EscapeSql(resultSchema) + "'", searchConnection)).DocumentElement;
                    foreach (XmlNode node1 in root.SelectNodes("/r"))
                    {
                        // If the entity XML has no r root, mark stays null rather than "false".
                        mark = node1["isMarked"].InnerText;
                    }
                }
                else
                {
                    mark = "false";
                }
            }
            catch
            {
                mark = "false";
            }
            return mark;
        }

        // find all payments in order check
        public static void getPaymentsInfo(XmlElement root, XmlNodeList nodes, SQLConnectionClass searchConnection)
        {
            // Appends one line per payment to VM._dataContext.orderInfo with the payment type
            // name, the prepay flag and the sum. Each field failure is contained, so one bad field
            // still leaves the others on the line.
            try
            {
                XmlNodeList payments = root.SelectNodes("/r/payments");
                foreach (XmlNode childnode in nodes)
                {
                    try
                    {
                        // The XPath is absolute, so it selects the payments of the whole document
                        // and not only those under childnode.
                        foreach (XmlNode childnode1 in childnode.SelectNodes("/r/payments/i"))
                        {
                            // A missing prepay node leaves "false"; a missing sum leaves null,
                            // which shows as empty text on the line.
                            string prepay = "false";
                            string sum = null;
                            try
                            {
                                prepay = childnode1["prepay"].InnerText;
                            }
                            catch (Exception ex)
                            {
                                Console.WriteLine($"{ex.Message}\r{ex.StackTrace}");
                            }
                            try
                            {
                                sum = childnode1["sum"].InnerText;
                            }
                            catch (Exception ex)
                            {
                                Console.WriteLine($"{ex.Message}\r{ex.StackTrace}");
                            }

                            string name = null;
                            string baseType = null;
                            try
                            {
                                try
                                {
                                    baseType = childnode1["baseType"].InnerText;
                                }
                                catch (Exception ex)
                                {
                                    Console.WriteLine($"{ex.Message}\r{ex.StackTrace}");
                                }
                                // baseType is an Entities id, and that entity's name/val gives the
                                // readable payment name; if several vals exist, the last one is
                                // kept.
                                string resultSchema = SQLUsage.GetDataTable("SELECT xml FROM Entities " +
                                                                            "where id like '" + EscapeSql(baseType) + "'", searchConnection);
                                XmlElement nameNode = helpers.xmlFormat(resultSchema).DocumentElement;

                                foreach (XmlNode node in nameNode.SelectNodes("/r/name"))
                                {
                                    try
                                    {
                                        name = node["val"].InnerText;
                                    }
                                    catch (Exception ex)
                                    {
                                        Console.WriteLine($"{ex.Message}\r{ex.StackTrace}");
                                    }
                                }
                                // The finished line has the form "name: X | prepay: Y | sum: Z"
                                // using localized labels and ends with a carriage return.
                                VM._dataContext.orderInfo += $"{VM._dataContext.lang.name}: {name} | {VM._dataContext.lang.isPrepay}: {prepay} | {VM._dataContext.lang.sum}: {sum}" + "\r";
                            }
                            catch (Exception ex)
                            {
                                logs.Write($"{ex.Message}", ex.StackTrace);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        logs.Write($"{ex.Message}", ex.StackTrace);
                    }
                }
            }
            catch (Exception ex)
            {
                logs.Write($"{ex.Message}", ex.StackTrace);
            }
        }

        /// <summary>
        /// Load all dishes from order (including deleted ones)
        /// </summary>
        public static ObservableCollection<Dish> LoadAllDishesFromOrder(System.Xml.XmlNode root, SQLConnectionClass searchConnection)
        {
            // Returns active dishes first and then deleted ones, so deleted entries always follow
            // the active ones in the result.
            ObservableCollection<Dish> resultDishes = new ObservableCollection<Dish>();
            
            try
            {
                // Load active dishes from items
                var activeDishes = getItems(root, searchConnection, isDeleted: false);
                // Each add has its own catch, so one failure does not stop the rest.
                foreach (var dish in activeDishes)
                {
                    try
                    {
                        resultDishes.Add(dish);
                    }
                    catch { }
                }

                // Load deleted dishes from removedOrderItems
                var deletedDishes = getItems(root, searchConnection, isDeleted: true);
                // The deleted pass uses the same reader with isDeleted true, so these entries
                // carry "True" in their deleted field.
                foreach (var dish in deletedDishes)
                {
                    try
                    {
                        resultDishes.Add(dish);
                    }
                    catch { }
                }
            }
            catch (Exception ex)
            {
                // Dishes added before a failure are still returned.
                logs.Write($"!!!FATAL ERROR during order parsing!!! {ex.Message}", ex.StackTrace);
            }

            return resultDishes;
        }

        /// <summary>
        /// Universal method to get items from order (includes modifiers, high-level modifiers, deleted items)
        /// </summary>
        public static ObservableCollection<Dish> getItems(XmlNode orderNode, SQLConnectionClass searchConnection, bool isDeleted)
        {
            // Flattens the order's item nodes into one list. Each item can add its own dish, then
            // its primaryComponent, then the modifiers inside that component, and finally its
            // commonModifiers.
            ObservableCollection<Dish> resultDishes = new ObservableCollection<Dish>();
            
            // Select path based on whether we're reading deleted items or active items
            string xpath = isDeleted ? "/r/removedOrderItems/i" : "/r/items/i";
            // The path is absolute, so items are read from the root of orderNode's document
            // whatever node is passed in.
            XmlNodeList items = orderNode.SelectNodes(xpath);
            
            if (items == null)
                return resultDishes;

            // An exception in one item is logged and the loop goes on. Entries that item already
            // added stay in the list.
            foreach (XmlNode childnode in items)
            {
                try
                {
                    // Process basic dish
                    if (childnode["dish"] != null)
                    {
                        // Items without a dish child add nothing here but may still add components
                        // or modifiers below.
                        Dish dish = CreateDishFromNode(childnode, searchConnection, isDeleted);
                        if (dish != null)
                        {
                            resultDishes.Add(dish);
                        }
                    }

                    // Process primaryComponent (with high-level modifiers)
                    XmlNode primaryComponent = childnode.SelectSingleNode(".//primaryComponent");
                    // Only the first primaryComponent at any depth under the item is used.
                    if (primaryComponent != null)
                    {
                        // Add primary component as modifier
                        Dish primaryModifier = CreateDishFromNode(primaryComponent, searchConnection, isDeleted);
                        if (primaryModifier != null)
                        {
                            // The component's type from Products is overwritten, so it is listed
                            // as a modifier.
                            primaryModifier.type = "modifier";
                            resultDishes.Add(primaryModifier);
                        }

                        // Process modifiers inside primaryComponent
                        XmlNodeList primaryModifiers = primaryComponent.SelectNodes(".//modifiers/i");
                        if (primaryModifiers != null)
                        {
                            // The descendant search collects modifiers at any depth inside the
                            // component; entries without a dish id are skipped.
                            foreach (XmlNode modifierNode in primaryModifiers)
                            {
                                Dish modifier = CreateDishFromNode(modifierNode, searchConnection, isDeleted);
                                if (modifier != null)
                                {
                                    resultDishes.Add(modifier);
                                }
                            }
                        }
                    }

                    // Process commonModifiers (high-level modifiers at item level)
                    XmlNodeList commonModifiers = childnode.SelectNodes(".//commonModifiers/i");
                    // This is also a descendant search, so it matches commonModifiers lists at any
                    // depth under the item.
                    if (commonModifiers != null)
                    {
                        foreach (XmlNode modifierNode in commonModifiers)
                        {
                            Dish modifier = CreateDishFromNode(modifierNode, searchConnection, isDeleted);
                            if (modifier != null)
                            {
                                resultDishes.Add(modifier);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // This logs and goes on with the next item.
                    logs.Write($"!!!ERROR processing order item!!! {ex.Message}", ex.StackTrace);
                }
            }

            return resultDishes;
        }

        /// <summary>
        /// Helper method to create Dish object from XML node
        /// </summary>
        private static Dish CreateDishFromNode(XmlNode node, SQLConnectionClass searchConnection, bool isDeleted)
        {
            // Returns null when the node has no dish child or the id is empty; callers skip such
            // entries.
            string dish = node["dish"]?.InnerText;
            if (string.IsNullOrEmpty(dish))
                return null;

            // bool.ToString gives "True" or "False", so deleted holds one of those two strings;
            // type is the product's Type column, or null if the lookup fails.
            Dish dishItem = new Dish
            {
                itemId = dish,
                deleted = isDeleted.ToString(),
                type = checkType(searchConnection, dish)
            };

            // checkNames reads amount and fixedPrice from the node. checkOrderItems then runs the
            // product lookups, which also set SalePrice, so the fixed-price override must come
            // after both.
            checkNames(dishItem, node);
            dishItem = checkOrderItems(dishItem, node, dish, searchConnection);
            
            // For example, a fixedPrice of "150" replaces whatever SalePrice the Products row
            // supplied.
            if (!string.IsNullOrEmpty(dishItem.fixedPrice))
            {
                dishItem.SalePrice = dishItem.fixedPrice;
            }

            return dishItem;
        }

        // getReservesInfo
        public static void getReservesInfo(XmlNode node, SQLConnectionClass searchConnection)
        {
            try
            {
                // Appends the reservation details for the order's reserveId to orderInfo and
                // prepares the reserve reset statement; a missing reserveId node throws and is
                // silently ignored.
                string reserveId = node["reserveId"].InnerText;
                // Ids of two characters or fewer are taken to mean no reservation, and nothing is
                // added.
                if (reserveId.Length > 2)
                {
                    try
                    {
                        // The reserve marker is written before any lookup, so it appears even if
                        // every later query fails.
                        VM._dataContext.orderInfo += $"{VM._dataContext.lang.hasReserve}: true";

                        try
                        {
                            // Each column is read by its own query, so one failed or empty column
                            // does not block the others. Empty values are left out of the line.
                            string created = SQLUsage.GetDataTable("SELECT Created FROM Reserves where id like '" + EscapeSql(reserveId) + "';", searchConnection);
                            // As in the other checks below, an empty value is not shown.
                            if (!string.IsNullOrEmpty(created))
                            {
                                VM._dataContext.orderInfo += $" | {VM._dataContext.lang.created}: " + created;
                            }
                        }
                        catch (Exception ex)
                        {
                            Console.WriteLine($"{ex.Message}\r{ex.StackTrace}");
                        }

                        try
                        {
                            string dateTime = SQLUsage.GetDataTable("SELECT DateTime FROM Reserves where id like '" + EscapeSql(reserveId) + "';", searchConnection);
                            if (!string.IsNullOrEmpty(dateTime))
                            {
                                VM._dataContext.orderInfo += " | DateTime: " + dateTime;
                            }
                        }
                        catch (Exception ex)
                        {
                            Console.WriteLine($"{ex.Message}\r{ex.StackTrace}");
                        }

                        try
                        {
                            string guestsCount = SQLUsage.GetDataTable("SELECT GuestsCount FROM Reserves where id like '" + EscapeSql(reserveId) + "';", searchConnection);
                            if (!string.IsNullOrEmpty(guestsCount))
                            {
                                VM._dataContext.orderInfo += $" | {VM._dataContext.lang.GuestsCount}: " + guestsCount;
                            }
                        }
                        catch (Exception ex)
                        {
                            Console.WriteLine($"{ex.Message}\r{ex.StackTrace}");
                        }

                        try
                        {
                            string comment = SQLUsage.GetDataTable("SELECT Comment FROM Reserves where id like '" + EscapeSql(reserveId) + "';", searchConnection);
                            if (!string.IsNullOrEmpty(comment))
                            {
                                VM._dataContext.orderInfo += $" | {VM._dataContext.lang.comment}: " + comment;
                            }
                        }
                        catch (Exception ex)
                        {
                            Console.WriteLine($"{ex.Message}\r{ex.StackTrace}");
                        }

                        try
                        {
                            string banquet = SQLUsage.GetDataTable("SELECT IsBanquet FROM Reserves where id like '" + EscapeSql(reserveId) + "';", searchConnection);
                            if (!string.IsNullOrEmpty(banquet))
                            {
                                VM._dataContext.orderInfo += $" | {VM._dataContext.lang.isBanquet}: " + banquet;
                            }
                        }
                        catch (Exception ex)
                        {
                            Console.WriteLine($"{ex.Message}\r{ex.StackTrace}");
                        }

                        try
                        {
                            string phone = SQLUsage.GetDataTable("SELECT Phone FROM Reserves where id like '" + EscapeSql(reserveId) + "';", searchConnection);
                            if (!string.IsNullOrEmpty(phone))
                            {
                                VM._dataContext.orderInfo += $" | {VM._dataContext.lang.phone}: " + phone;
                            }
                        }
                        catch (Exception ex)
                        {
                            Console.WriteLine($"{ex.Message}\r{ex.StackTrace}");
                        }

                        try
                        {
                            string email = SQLUsage.GetDataTable("SELECT Email FROM Reserves where id like '" + EscapeSql(reserveId) + "';", searchConnection);
                            if (!string.IsNullOrEmpty(email))
                            {
                                VM._dataContext.orderInfo += " | Email: " + email;
                            }
                        }
                        catch (Exception ex)
                        {
                            Console.WriteLine($"{ex.Message}\r{ex.StackTrace}");
                        }

                        try
                        {
                            // int.Parse throws on an empty or non-numeric status; the catch then
                            // skips both the status text and the reset setup.
                            int status = int.Parse(SQLUsage.GetDataTable("SELECT Status FROM Reserves where id like '" + EscapeSql(reserveId) + "';", searchConnection));
                            string statusS = getReserveStatus(status);
                            VM._dataContext.orderInfo += "\rReserve status: " + statusS + " (" + status + ")";

                            // fix "start reserve" button
                            MainWindow.fixreserveSQL = $"UPDATE Reserves SET Status = 1, CancelCause = 0, GuestComing = NULL WHERE id='{EscapeSql(reserveId)}'";
                            // The UPDATE is only stored on MainWindow and the reset button is made
                            // visible; nothing here runs the statement.
                            VM._dataContext.fixReserveVisiblity = Visibility.Visible;

                        }
                        catch (Exception ex)
                        {
                            Console.WriteLine($"{ex.Message}\r{ex.StackTrace}");
                        }

                        // The reservation block always ends with a line break, even when only the
                        // marker was written.
                        VM._dataContext.orderInfo += "\r";
                    }
                    catch { }
                }
            }
            catch
            {
            }
        }

        // interpret reserve state (0-5)
        public static string getReserveStatus(int status)
        {
            // Maps the reserve status codes 0 to 5 to localized texts, for example 3 to
            // resArrived; any other value, negative ones included, gives resUnknown.
            var lang = VM._dataContext.lang;

            switch (status)
            {
                case 0: return lang.resActive;
                case 1: return lang.resStarted;
                case 2: return lang.resLate;
                case 3: return lang.resArrived;
                case 4: return lang.resProcessed;
                case 5: return lang.resCancelled;
                default: return lang.resUnknown;
            }
        }

        // find all applied discounts/extracharges (from order-scheme.xml /r/discounts/fixedAppliedDiscounts/)
        public static void getDiscountsInfo(XmlNode node, SQLConnectionClass searchConnection)
        {
            try
            {
                // Writes one line per fixed applied discount with its name and net sum, then a
                // signed total. Discounts add to the total and extra charges subtract from it.
                XmlNodeList fixedAppliedDiscounts = node.SelectNodes("/r/discounts/fixedAppliedDiscounts/i");
                double appliedDiscounts = 0;
                // The header appears only when at least one applied discount exists.
                if (fixedAppliedDiscounts.Count >= 1)
                {
                    VM._dataContext.orderInfo += $"\r{VM._dataContext.lang.appliedDiscounts}" + "\r";
                }
                foreach (XmlNode childnode in fixedAppliedDiscounts)
                {
                    XmlNodeList discounts = childnode.SelectNodes("discount/type");
                    string discountName = null;
                    double sum = 0;
                    foreach (var xmlNode in discounts)
                    {
                        string discount = ((XmlNode)xmlNode).InnerText;
                        // Each discount/type value is an Entities id; when there are several, the
                        // name of the last one found is kept.
                        XmlElement root = helper.getXML("SELECT xml FROM Entities where id like '" + EscapeSql(discount) + "';", searchConnection);
                        XmlNodeList nodes = root.SelectNodes("/r");
                        foreach (var node1 in root)
                        {
                            foreach (var node2 in ((XmlNode)node1).SelectNodes("/r/name/val"))
                            {
                                discountName = ((XmlNode)node2).InnerText;
                            }
                        }
                    }
                    // Each discountSums/v holds one amount; they are summed into the net value for
                    // this discount.
                    XmlNodeList discountsSum = childnode.SelectNodes("discountSums/v");
                    bool isNegative = false;
                    foreach (var xmlNode in discountsSum)
                    {
                        string litr = (((XmlNode)xmlNode).InnerText).Replace('.', ',');
                        bool valueNegative = false;
                        if (litr.StartsWith("-"))
                        {
                            // A negative stored sum counts against the discount.
                            valueNegative = true;
                            litr = litr.Replace("-", "");
                        }
                        // All discountSums values are added with their signs, so the net amount
                        // of all lines is kept.
                        sum += valueNegative ? -Convert.ToDouble(litr) : Convert.ToDouble(litr);

                    }
                    // A negative net sum is treated as an extra charge. The sign is removed, so
                    // the value shown is always positive.
                    if (sum < 0)
                    {
                        isNegative = true;
                        sum = -sum;
                    }
                    if (isNegative)
                    {
                        VM._dataContext.orderInfo += $"{discountName}"
                                       + $" ({VM._dataContext.lang.extraCharge})"
                                       + $": {sum.ToString()}" + "\r";
                        // Extra charges lower the total; for example, a discount with sums "10.5"
                        // and "-3" gives 7.5, and a charge with "-4" shows 4, leaving a total of
                        // 3.5.
                        appliedDiscounts -= sum;
                    }
                    else
                    {
                        VM._dataContext.orderInfo += $"{discountName}"
                                        + $" ({VM._dataContext.lang.discount})"
                                        + $": {sum.ToString()}" + "\r";
                        appliedDiscounts += sum;
                    }
                    
                }
                // The total line is left out when discounts and charges cancel to zero, and it has
                // no trailing line break.
                if (appliedDiscounts != 0)
                {
                    VM._dataContext.orderInfo += $"{VM._dataContext.lang.total}" +
                                           $": {appliedDiscounts.ToString()}";
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine($"{ex.Message}\r{ex.StackTrace}");
            }
        }

        // check Marking code, MDLP code, dish name, type for
        public static Dish checkOrderItems(Dish dishItem, XmlNode childnode, string dish, SQLConnectionClass searchConnection)
        {
            // Fills in the name, the marked flag, the category code and the sale price from the
            // Products data, then the marking code from the item's own XML, and returns the same
            // Dish object it received.
            dishItem.Name = checkName(searchConnection, dish);
            dishItem.HasMark = checkMark(searchConnection, dish);
            dishItem.itemCode = checkItemCategory(dishItem, searchConnection, dish);
            string markCode = checkMark(childnode);
            if (!string.IsNullOrEmpty(markCode))
            {
                dishItem.markCodeRAW = markCode;
                // When a marking code exists, a Button whose Content is the dish itself is stored
                // on it; creating a WPF Button needs a thread that can create UI elements.
                Button bt = new Button();
                bt.Content = dishItem;
                dishItem.markCodeBtnVisible = Visibility.Visible;
                dishItem.markCode = bt;
            }
            else
            {
                // Without a marking code, markCode is left unchanged and only the visibility is
                // set to Collapsed.
                dishItem.markCodeBtnVisible = Visibility.Collapsed;
            }

            return dishItem;
        }

        /// <summary>
        /// Copies amount and fixedPrice from the item node. A missing node is printed and leaves
        /// that field unchanged, so a later fixedPrice check sees it as empty.
        /// </summary>
        public static Dish checkNames(Dish dishItem, XmlNode childnode)
        {

            try
            {
                dishItem.Amount = childnode["amount"].InnerText;
            }
            catch (Exception ex)
            {
                Console.WriteLine($"{ex.Message}\r{ex.StackTrace}");
            }

            try
            {
                dishItem.fixedPrice = childnode["fixedPrice"].InnerText;
            }
            catch (Exception ex)
            {
                Console.WriteLine($"{ex.Message}\r{ex.StackTrace}");
            }

            return dishItem;
        }

        /// <summary>
        /// Returns the product's NameValue, or null if the query throws.
        /// </summary>
        public static string checkName(SQLConnectionClass searchConnection, string dish)
        {
            string name = null;
            try
            {
                name = SQLUsage.GetDataTable("SELECT NameValue FROM Products where id like '" + EscapeSql(dish) + "'", searchConnection);

            }
            catch (Exception ex)
            {
                Console.WriteLine($"{ex.Message}\r{ex.StackTrace}");
            }
            return name;
        }

        /// <summary>
        /// Returns the user's NameValue for the waiter id, or null if the query throws.
        /// </summary>
        public static string checkWaiterName(SQLConnectionClass searchConnection, string waiter)
        {
            string name = null;
            try
            {
                name = SQLUsage.GetDataTable("SELECT NameValue FROM Users where id like '" + EscapeSql(waiter) + "'", searchConnection);

            }
            catch (Exception ex)
            {
                Console.WriteLine($"{ex.Message}\r{ex.StackTrace}");
            }
            return name;
        }

        /// <summary>
        /// Returns the product's Type column, or null if the query throws; CreateDishFromNode
        /// stores it as the dish type.
        /// </summary>
        public static string checkType(SQLConnectionClass searchConnection, string dish)
        {
            string type = null;
            try
            {
                type = SQLUsage.GetDataTable("SELECT Type FROM Products where id like '" + EscapeSql(dish) + "'", searchConnection);
            }
            catch (Exception ex)
            {
                Console.WriteLine($"{ex.Message}\r{ex.StackTrace}");
            }
            return type;
        }

        // quote a value for use inside a single-quoted SQL literal
        private static string EscapeSql(string value)
        {
            // Only single quotes are doubled, so "a'b" becomes "a''b", and null stays null.
            // Percent and underscore pass through unchanged and keep their pattern meaning in the
            // LIKE lookups.
            return value?.Replace("'", "''");
        }
    }
}
