/*
 * Looks up one order by id or by its number in the front database and fills VM._dataContext with
 * what it finds: an orderInfo text block, the dish list, and the shared OrderXml and OrderId.
 * Searching first clears the previous result and checks that a database is selected and that more
 * than one character was typed. It then opens its own connection to _databasePath. The order's XML
 * is parsed and each field is read in its own try, so missing elements leave placeholders instead
 * of ending the search. Reserve, discount and payment details and the dish list come from the
 * Search helpers.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows.Controls;
using System.Xml;
using static OrderCheck.MainWindow;

namespace OrderCheck.Methods.mainPageMethods
{
    public class orderItemsSearch
    {
        private static void CheckSearch()
        {
        }

        public static void Searching(SQLConnectionClass sqlCeConnection)
        {
            // Cleared up front so an early return or a failed lookup leaves no data from the
            // previous order.
            OrderXml = null;
            OrderId = null;
            VM._dataContext.dishList = new ObservableCollection<Dish>();
            VM._dataContext.fixReserveVisiblity = System.Windows.Visibility.Collapsed;
            // A null or very short path means no database was chosen; the message is shown and
            // nothing is queried.
            if (_databasePath == null)
            {
                VM._dataContext.orderInfo = VM._dataContext.lang.databaseNotSelected + "   ";
                return;
            }
            if (_databasePath.Length < 3)
            {
                VM._dataContext.orderInfo = VM._dataContext.lang.databaseNotSelected + "   ";
                return;
            }
            // One character or less is rejected; longer input has all spaces removed, so "12 34"
            // is searched as "1234".
            if (VM._dataContext.orderNumberOrId.Length > 1)
            {
                VM._dataContext.orderNumberOrId = VM._dataContext.orderNumberOrId.Replace(" ", "");
            }
            else
            {
                VM._dataContext.orderInfo = VM._dataContext.lang.messageWriteNumber;
                return;
            }
            // Opens a connection chosen by the path's extension (see helpers.CheckConnection);
            // every query below uses it.
            SQLConnectionClass closedConnection = helpers.CheckConnection(_databasePath);
            try
            {
                string SQLRequest = null;
                if (VM._dataContext.orderNumberOrId.Length > 1)
                {
                    // Matches the input either as the entity id or as an exact number element, and
                    // keeps only order and delivery types, excluding kitchen orders and
                    // Data.Entities types; quotes are doubled for the SQL literal.
                    SQLRequest = "SELECT xml FROM FrontEntities WHERE (id LIKE '" + VM._dataContext.orderNumberOrId.Replace("'", "''") + "' OR xml LIKE '%<number>" + VM._dataContext.orderNumberOrId.Replace("'", "''") + "</number>%') AND (Type NOT LIKE '%Resto.CashServer.Data.Kitchen.KitchenOrder%' AND Type NOT LIKE '%Resto.CashServer.Data.Entities%' AND (Type LIKE 'Resto.CashServer.Data.Orders%' OR Type LIKE 'Resto.CashServer.Data.Deliveries%'));";
                }
                VM._dataContext.orderInfo = "";
                string DT = SQLUsage.GetDataTable(SQLRequest, closedConnection);
                // Null means no matching row; the message is shown and the dish list stays empty.
                if (DT == null)
                {
                    VM._dataContext.orderInfo = VM._dataContext.lang.messageCannotFindOrder;
                    return;
                }
                XmlDocument xmlDoc = new XmlDocument();
                // Both calls yield the same indented text: tmpXml is parsed below, while OrderXml
                // keeps it for other code.
                var tmpXml = helpers.ToPrettyXml(DT);
                OrderXml = helpers.ToPrettyXml(DT);
                VM._dataContext.orderOpened = System.Windows.Visibility.Visible;
                XmlWriterSettings settings = new XmlWriterSettings();
                settings.Encoding = System.Text.Encoding.UTF8;
                settings.CheckCharacters = false;

                XmlElement doc = helpers.xmlFormat(tmpXml).DocumentElement;
                // The absolute path /r selects the root element only when it is named r, so this
                // loop and the dish loop run at most once.
                XmlNodeList nodeList = doc.SelectNodes("/r");

                foreach (XmlNode node in nodeList)
                {
                    #region variables
                    // "NULL" stays for any field whose element is missing, because node["x"] is
                    // then null and reading InnerText throws into the catch.
                    string status = "NULL";
                    string number = "NULL";
                    string openTime = "NULL";
                    #endregion
                    try
                    {
                        status = node["status"].InnerText;
                    }
                    catch (Exception ex) { Console.WriteLine(ex.Message + "\r" + ex.StackTrace); }

                    try
                    {
                        // The search field is replaced with the real id, so a search by number
                        // leaves the id in the box afterwards.
                        OrderId = node["id"].InnerText;
                        VM._dataContext.orderNumberOrId = OrderId;
                    }
                    catch (Exception ex) { Console.WriteLine(ex.Message + "\r" + ex.StackTrace); }

                    try
                    {
                        number = node["number"].InnerText;
                    }
                    catch (Exception ex) { Console.WriteLine(ex.Message + "\r" + ex.StackTrace); }

                    try
                    {
                        openTime = node["openTime"].InnerText;
                    }
                    catch (Exception ex) { Console.WriteLine(ex.Message + "\r" + ex.StackTrace); }
                    string waiterName = "";
                    string waiter = "";
                    try
                    {
                        waiter = node["waiter"].InnerText;
                        // The waiter name is looked up only for values longer than one character;
                        // any failure leaves waiterName empty and the status line without a waiter
                        // part.
                        if (waiter.Length > 1)
                        {
                            waiterName = Search.checkWaiterName(closedConnection, waiter);
                            waiterName = " | " + VM._dataContext.lang.waiter + ": " + waiterName;
                        }
                    }
                    catch
                    { }
                    try
                    {
                        string syncRevision = node["syncRevision"].InnerText;
                        // A syncRevision of "0" adds a warning line ahead of the status line.
                        if (syncRevision == "0")
                        {
                            VM._dataContext.orderInfo += "Error syncRevision is 0, delete this order!\r";
                        }
                    }
                    catch (Exception ex) { Console.WriteLine(ex.Message + "\r" + ex.StackTrace); }
                    // For status CLOSED and a resolved waiter W this appends the status label, ":
                    // CLOSED | ", the waiter label, ": W" and a line break, with labels from the
                    // current language.
                    VM._dataContext.orderInfo += VM._dataContext.lang.status + ": " + status + waiterName + "\r";
                    try
                    {
                        string orderType = node["orderType"].InnerText;
                        // The order type id is resolved to an Entities row whose /r/name/val
                        // values hold its names.
                        XmlElement orderTypeXML = helper.getXML("SELECT Xml FROM Entities WHERE id like '" + orderType.Replace("'", "''") + "'", closedConnection);
                        XmlNodeList orderTypeNodeList = orderTypeXML.SelectNodes("/r/name/val");
                        foreach (XmlNode ordertypenode in orderTypeNodeList)
                        {
                            // Names are appended only when some value is longer than three
                            // characters; each such value appends every name again, each followed
                            // by " | ", on the same line as the number that comes next.
                            if (ordertypenode.InnerText.Length > 3)
                            {
                                orderTypeNodeList = orderTypeXML.SelectNodes("/r/name/val");
                                foreach (XmlNode ordertypenode1 in orderTypeNodeList)
                                {
                                    VM._dataContext.orderInfo += VM._dataContext.lang.deliveryType + ": " + ordertypenode1.InnerText + " | ";
                                }
                            }
                        }
                    }
                    catch (Exception ex) { Console.WriteLine(ex.Message + "\r" + ex.StackTrace); }
                    VM._dataContext.orderInfo += VM._dataContext.lang.number + ": " + number + "\r";
                    VM._dataContext.orderInfo += VM._dataContext.lang.openTime + ": " + openTime + "\r";
                    // Called outside any try, so an exception here ends the loop; the outer
                    // handler logs it and dishList stays empty.
                    Search.getReservesInfo(node, closedConnection);
                    Search.getDiscountsInfo(node, closedConnection);
                    try
                    {
                        // The price category id is resolved like the order type; each name gets
                        // its own line, and a missing element is ignored silently.
                        string priceCat = node["defaultPriceCategory"].InnerText;
                        XmlDocument xmldoc = helpers.xmlFormat(SQLUsage.GetDataTable("SELECT xml FROM Entities WHERE id like '" + priceCat.Replace("'", "''") + "';", closedConnection));
                        XmlNodeList nodeListDiscounts = xmldoc.DocumentElement.SelectNodes("/r/name/val");
                        foreach (XmlNode nodeDiscount in nodeListDiscounts)
                        {
                            
                            VM._dataContext.orderInfo += VM._dataContext.lang.priceCategory + ": " + nodeDiscount.InnerText + "\r";
                        }
                    }
                    catch { }
                }
                // Starts empty, so an order without items, or one whose loading throws, yields an
                // empty list.
                ObservableCollection<Dish> dishes = new ObservableCollection<Dish>();
                try
                {
                    XmlNodeList lst = doc.SelectNodes("/r/items");
                    // Each node in nodeList is passed to LoadAllDishesFromOrder, and its result
                    // replaces dishes.
                    foreach (XmlNode lstnode in nodeList)
                    {
                        try
                        {
                            dishes = Search.LoadAllDishesFromOrder(lstnode, closedConnection);
                        }
                        catch { }
                    }
                }
                catch { }

                try
                {
                    // Payment details get both the root element and the node list; failures are
                    // ignored.
                    Search.getPaymentsInfo(doc, nodeList, closedConnection);
                }
                catch
                { }
                // Assigned last so the UI receives the complete collection in one change.
                VM._dataContext.dishList = dishes;
            }
            catch(Exception ex)
            {
                // Any other failure is logged with its stack trace; orderInfo text added before
                // the failure stays shown.
                logs.Write(ex.Message, ex.StackTrace);
            }
            
        }
    }
}
