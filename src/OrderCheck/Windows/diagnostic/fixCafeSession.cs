/*
 * Repairs open orders whose session id is not one of the known cafe sessions, and holds the XML
 * helpers that the session lookup relies on. fix takes the valid ids from
 * VM._dataContext.cafeSessions. CheckAndReturnOrderXml then selects the active order and delivery
 * rows that carry any other session id, and findFiscals.run picks a replacement for each.
 * ReplaceSessionId writes the replacement into every sessionId tag before the row is updated. The
 * single-tag getters parse the whole xml on each call and return null when the tag is absent or
 * the xml is malformed, writing the parse error to the console.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Markup;
using System.Xml;
using System.Xml.Linq;
using System.Xml.XPath;
using static OrderCheck.Windows.diagnostic.findFiscals;

namespace OrderCheck.Windows.diagnostic
{
    class fixCafeSession
    {
        /// <summary>
        /// Returns how many order rows were updated; zero when the session list is null or empty.
        /// The catch wraps the whole loop, so an exception from any order, including one thrown by
        /// findFiscals.run, is logged and ends the loop; orders already updated stay counted.
        /// </summary>
        public static int fix()
        {
            int returnable = 0;
            if (VM._dataContext.cafeSessions != null)
            {
                if (VM._dataContext.cafeSessions.Count > 0)
                {
                    logs.Write("Start repair orders with old sessionId.", "");
                    // Only each session's cafeSessionId is kept; these are the ids treated as
                    // valid.
                    List<string> sessionIds = new List<CashRegister>(VM._dataContext.cafeSessions)
                   .Select(cr => cr.cafeSessionId)
                   .ToList();
                    try
                    {
                        List<OrdersDB> cashSessions = CheckAndReturnOrderXml(sessionIds);
                        if (cashSessions != null)
                        {
                            if (cashSessions.Count > 0)
                            {
                                foreach (OrdersDB item in cashSessions)
                                {
                                    // run already lower-cases the id. A null or empty result means
                                    // no session could be found, and the order is left unchanged.
                                    var x = findFiscals.run(item.xml)?.ToLower();
                                    if (!string.IsNullOrEmpty(x))
                                    {
                                        // Every sessionId tag gets the new id. Quotes are then
                                        // doubled because the xml is placed inside a quoted SQL
                                        // literal.
                                        string resultXmlString = ReplaceSessionId(item.xml, x).Replace("'", "''");
                                        // The id is matched exactly, so only this order's row is updated.
                                        string res = SQLUsage.RunRawAndReturn("UPDATE FrontEntities SET xml = '" + resultXmlString + "' WHERE id = '" + EscapeSql(item.id) + "';", MainWindow.SQLConnectionClass);
                                        // A non-null result from RunRawAndReturn is treated as
                                        // success.
                                        if (res != null)
                                        {
                                            logs.Write("fixCafeSession, fixed " + item.id + " sessionId = " + x, "");
                                            returnable++;
                                        }
                                        else
                                        {
                                            logs.Write("Failed: " + res, "");
                                        }
                                    }
                                    else
                                    {
                                        logs.Write("Failed: Cannot get cafeSession.", "");
                                    }
                                }
                            }
                        }
                    }
                    catch(Exception ex)
                    {
                        logs.Write("Error fixind FR: " + ex.Message + "\r" + ex.StackTrace + ")", "");
                    }
                }
            }
            logs.Write(string.Format("Done, fixed orders - {0}.", returnable), "");
            return returnable;
        }

        /// <summary>
        /// Doubles each single quote, so a'b becomes a''b inside a quoted SQL literal; null stays
        /// null.
        /// </summary>
        public static string EscapeSql(string value)
        {
            return value?.Replace("'", "''");
        }

        /// <summary>
        /// XDocument.Parse rejects characters below 0x20 other than tab, line feed and carriage
        /// return, whether raw or written as a character reference. So the &amp;#x1D; reference and
        /// the raw control characters are stripped before parsing, while tab, LF and CR are kept.
        /// </summary>
        public static string RemoveControlCharacters(string xml)
        {
            xml = Regex.Replace(xml, @"&#x1D;", "");
            return Regex.Replace(xml, @"[\u0000-\u0008\u000B\u000C\u000E-\u001F]", "", RegexOptions.Compiled);
        }

        /// <summary>
        /// Returns the active order and delivery rows that carry at least one session id not in
        /// sessionIdsToCompare. Three places are read: the root sessionId, the sessionId of the
        /// first payments transaction, and the sessionId of the first payments i element. Any
        /// non-empty one missing from the list flags the row, using an exact, case-sensitive
        /// comparison.
        /// </summary>
        public static List<OrdersDB> CheckAndReturnOrderXml(List<string> sessionIdsToCompare)
        {
            logs.Write(string.Format("Found {0} sessions: {1}", sessionIdsToCompare.Count, string.Join(",", sessionIdsToCompare)), "");
            List<OrdersDB> results = new List<OrdersDB>();
            // Narrows rows in SQL to those with a sessionId tag and one of the listed statuses.
            // The Type must fall under the Orders or Deliveries namespace and be neither a Kitchen
            // nor an Entities type.
            var items = SQLUsage.GetDatabaseRAW("SELECT * FROM FrontEntities WHERE (xml LIKE '%<sessionId>%' AND (xml LIKE '%<status>New</status>%' OR xml LIKE '%<status>Confirmed</status>%' OR xml LIKE '%<status>CookingStarted</status>%' OR xml LIKE '%<status>CookingCompleted</status>%' OR xml LIKE '%<status>Delivered</status>%' OR xml LIKE '%<status>Packed</status>%' OR xml LIKE '%<status>Waiting</status>%' OR xml LIKE '%<status>OnWay</status>%' OR xml LIKE '%<status>NEW</status>%'  OR xml LIKE '%<status>BILL</status>%' OR xml LIKE '%<status>CLOSING</status>%') AND (Type like '%rder%' AND Type NOT LIKE 'Resto.CashServer.Data.Kitchen%' AND Type NOT LIKE '%Resto.CashServer.Data.Entities%' AND (Type LIKE 'Resto.CashServer.Data.Orders%' OR Type LIKE 'Resto.CashServer.Data.Deliveries%')));".ToString(), MainWindow.SQLConnectionClass);
            foreach (OrdersDB item in items)
            {
                try
                {
                    string ss1 = null;
                    string ss2 = null;
                    string ss3 = null;
                    // A parse failure throws past the inner catches to the outer one, so that row
                    // is logged and skipped.
                    var doc = XDocument.Parse(RemoveControlCharacters(item.xml));
                    try
                    {
                        ss1 = doc.Root.Element("sessionId")?.Value;
                    }
                    catch (XmlException)
                    {

                    }
                    try
                    {
                        ss2 = doc.Descendants("payments").Descendants("transaction").FirstOrDefault()?.Element("sessionId")?.Value;
                    }
                    catch (XmlException)
                    {

                    }
                    try
                    {
                        ss3 = doc.Descendants("payments").Descendants("i").FirstOrDefault()?.Element("sessionId")?.Value;
                    }
                    catch (XmlException)
                    {

                    }
                    // Example: the list holds s1, the root sessionId is s1 and the transaction
                    // sessionId is s2. The second check sets this flag, so the row is returned.
                    bool toUpdate = false;
                    if (!string.IsNullOrEmpty(ss1))
                    {
                        if (!sessionIdsToCompare.Contains(ss1))
                        {
                            logs.Write("Check order sessionId1: " + ss1 + ", with id: " + item.id + ", result true", "");
                            toUpdate = true;
                        }
                    }
                    if (!string.IsNullOrEmpty(ss2))
                    {
                        if (!sessionIdsToCompare.Contains(ss2))
                        {
                            logs.Write("Check order sessionId2: " + ss2 + ", with id: " + item.id + ", result true", "");
                            toUpdate = true;
                        }
                    }
                    if (!string.IsNullOrEmpty(ss3))
                    {
                        if (!sessionIdsToCompare.Contains(ss3))
                        {
                            logs.Write("Check order sessionId3: " + ss3 + ", with id: " + item.id + ", result true", "");
                            toUpdate = true;
                        }
                    }
                    if (toUpdate)
                    {
                        results.Add(item);
                    }
                }
                catch (Exception e)
                {
                    logs.Write("CheckAndReturnOrderXml " + item.id + " ERROR: " + e.Message + "\r" +e.StackTrace, "");
                }
            }
            return results;
        }

        /// <summary>
        /// Takes the first allowFiscalGroupOverride element at any depth. Returns null for empty
        /// input, a missing element or malformed xml.
        /// </summary>
        public static string GetAllowFiscalGroupOverride(string xmlString)
        {
            if (string.IsNullOrEmpty(xmlString))
            {
                return null;
            }
            try
            {
                var doc = XDocument.Parse(xmlString);
                return doc.Descendants("allowFiscalGroupOverride").FirstOrDefault()?.Value;
            }
            catch (XmlException)
            {
                return null;
            }
        }

        /// <summary>
        /// Rewrites every non-empty sessionId element, nested ones included; for example
        /// &lt;sessionId&gt;a&lt;/sessionId&gt; becomes &lt;sessionId&gt;b&lt;/sessionId&gt;. Empty
        /// or self-closing sessionId tags do not match [^&lt;]+ and are left as they are.
        /// </summary>
        public static string ReplaceSessionId(string xml, string newId)
        {
            string tagPattern = @"<sessionId>[^<]+</sessionId>";
            string newTag = $"<sessionId>{newId}</sessionId>";
            return Regex.Replace(xml, tagPattern, newTag);
        }

        /// <summary>
        /// Looks targetId up as a k value in the fiscalGroupOverrideByCookingPlaceType map first,
        /// then in fiscalGroupOverrideByOrderType. It returns the text of each PointOfSale-class i
        /// element inside the v that follows the key. A key whose v holds no such element yields an
        /// empty list, not null. Null comes back for empty input, malformed xml, or a key found in
        /// neither map.
        /// </summary>
        public static List<string> GetFiscalGroupOverride(string xmlString, string targetId)
        {
            if (string.IsNullOrEmpty(xmlString) || string.IsNullOrEmpty(targetId))
            {
                return null;
            }

            try
            {
                var doc = XDocument.Parse(xmlString);
                var keyElement = doc.Descendants("fiscalGroupOverrideByCookingPlaceType")
                                    .Descendants("k")
                                    .FirstOrDefault(k => k.Value == targetId);
                if (keyElement != null)
                {
                    // The value is the first v sibling after the key; without one, the search
                    // moves on to the second map.
                    var valueNode = keyElement.ElementsAfterSelf("v").FirstOrDefault();
                    if (valueNode != null)
                    {
                        return valueNode.Descendants("i")
                                        .Where(i => (string)i.Attribute("cls") == "Resto.CashServer.Data.PointOfSale")
                                        .Select(i => i.Value)
                                        .ToList();
                    }
                }
                keyElement = doc.Descendants("fiscalGroupOverrideByOrderType")
                                    .Descendants("k")
                                    .FirstOrDefault(k => k.Value == targetId);
                if (keyElement != null)
                {
                    var valueNode = keyElement.ElementsAfterSelf("v").FirstOrDefault();
                    if (valueNode != null)
                    {
                        return valueNode.Descendants("i")
                                        .Where(i => (string)i.Attribute("cls") == "Resto.CashServer.Data.PointOfSale")
                                        .Select(i => i.Value)
                                        .ToList();
                    }
                }
            }
            catch (XmlException)
            {
                return null;
            }

            return null;
        }

        /// <summary>
        /// Root-level lastChangedTerminalId text or null; findFiscals.getAgentId uses it only when
        /// the owner terminal id is empty.
        /// </summary>
        public static string GetLastChangedTerminalId(string xml)
        {
            try
            {
                var doc = XDocument.Parse(xml);
                var element = doc.Root.Element("lastChangedTerminalId");
                if (element != null)
                {
                    return element.Value;
                }
            }
            catch (XmlException ex)
            {
                Console.WriteLine("Ошибка при разборе XML: " + ex.Message);
            }

            return null;
        }

        /// <summary>
        /// Not wrapped in a try, so malformed xml throws to the caller. Returns the text of each
        /// direct i child of the first pointsOfSale element, or an empty list when there is none.
        /// </summary>
        public static List<string> GetPointsOfSaleIds(string xml)
        {
            var doc = XDocument.Parse(xml);
            var pointsOfSaleElement = doc.Descendants("pointsOfSale").FirstOrDefault();

            if (pointsOfSaleElement == null)
            {
                return new List<string>();
            }

            return pointsOfSaleElement.Elements("i").Select(e => e.Value).ToList();
        }

        /// <summary>
        /// Builds one query for PointOfSale entities, escaping each id before quoting it; for
        /// example ids a and b give id IN ('a', 'b').
        /// </summary>
        public static string GenerateSql(List<string> ids)
        {
            string idList = string.Join(", ", ids.Select(id => $"'{EscapeSql(id)}'"));
            return $"SELECT * FROM Entities WHERE id IN ({idList}) AND type = 'Resto.CashServer.Data.PointOfSale';";
        }

        /// <summary>
        /// Generic form of the single-tag getters: returns the text of the named direct child of
        /// the root, so isDefault under the root gives "true". Only direct children count, so a
        /// nested element of the same name is not found.
        /// </summary>
        public static string GetRootItem(string xml, string itemName)
        {
            try
            {
                var doc = XDocument.Parse(xml);
                var element = doc.Root.Element(itemName);
                if (element != null)
                {
                    return element.Value;
                }
            }
            catch (XmlException ex)
            {
                Console.WriteLine("Ошибка при разборе XML: " + ex.Message);
            }

            return null;
        }

        /// <summary>
        /// Same root-child read as GetRootItem, for restaurantSection; findFiscals uses the value
        /// to find the group.
        /// </summary>
        public static string GetRestaurantSection(string xml)
        {
            try
            {
                var doc = XDocument.Parse(xml);
                var element = doc.Root.Element("restaurantSection");
                if (element != null)
                {
                    return element.Value;
                }
            }
            catch (XmlException ex)
            {
                Console.WriteLine("Ошибка при разборе XML: " + ex.Message);
            }

            return null;
        }

        /// <summary>
        /// Read first by findFiscals.getAgentId, which falls back to lastChangedTerminalId when
        /// this one is empty.
        /// </summary>
        public static string GetOwnerTerminalId(string xml)
        {
            try
            {
                var doc = XDocument.Parse(xml);
                var element = doc.Root.Element("ownerTerminalId");
                if (element != null)
                {
                    return element.Value;
                }
            }
            catch (XmlException ex)
            {
                Console.WriteLine("Ошибка при разборе XML: " + ex.Message);
            }

            return null;
        }

        /// <summary>
        /// Root orderType text, used as the key for the order-type override map.
        /// </summary>
        public static string GetOrderType(string xml)
        {
            try
            {
                var doc = XDocument.Parse(xml);
                var element = doc.Root.Element("orderType");
                if (element != null)
                {
                    return element.Value;
                }
            }
            catch (XmlException ex)
            {
                Console.WriteLine("Ошибка при разборе XML: " + ex.Message);
            }

            return null;
        }

        /// <summary>
        /// Root cookingPlace text or null, read the same way as GetRootItem.
        /// </summary>
        public static string GetCookingPlace(string xml)
        {
            try
            {
                var doc = XDocument.Parse(xml);
                var element = doc.Root.Element("cookingPlace");
                if (element != null)
                {
                    return element.Value;
                }
            }
            catch (XmlException ex)
            {
                Console.WriteLine("Ошибка при разборе XML: " + ex.Message);
            }

            return null;
        }

        /// <summary>
        /// Reads cookingPlaceType only from the root; GetFirstCookingPlaceType reads it from the
        /// first item instead.
        /// </summary>
        public static string GetCookingPlaceType(string xml)
        {
            try
            {
                var doc = XDocument.Parse(xml);
                var element = doc.Root.Element("cookingPlaceType");
                if (element != null)
                {
                    return element.Value;
                }
            }
            catch (XmlException ex)
            {
                Console.WriteLine("Ошибка при разборе XML: " + ex.Message);
            }

            return null;
        }

        /// <summary>
        /// Finds the k in the first defaultCookingPlaceMap whose text equals keyToFind, ignoring
        /// case, and returns the cookingPlace text inside the v that follows it. Every failure
        /// returns a descriptive message instead of null, so a null check cannot tell an id from an
        /// error.
        /// </summary>
        public static string GetCookingPlaceId(string xml, string keyToFind)
        {
            try
            {
                var doc = XDocument.Parse(xml);
                var element = doc.Descendants("defaultCookingPlaceMap").FirstOrDefault();
                if (element == null)
                {
                    return $"Element 'defaultCookingPlaceMap' not found.";
                }
                var kElement = element.Elements("k").FirstOrDefault(k => k.Value.Equals(keyToFind, StringComparison.OrdinalIgnoreCase));
                if (kElement == null)
                {
                    return $"Key '{keyToFind}' not found.";
                }
                var vElement = kElement.ElementsAfterSelf("v").FirstOrDefault();
                if (vElement == null)
                {
                    return $"Corresponding 'v' element not found.";
                }
                var cookingPlaceElement = vElement.Element("cookingPlace");
                if (cookingPlaceElement == null)
                {
                    return $"Element 'cookingPlace' not found inside 'v'.";
                }
                return cookingPlaceElement.Value;
            }
            catch (XmlException ex)
            {
                return $"Error parsing XML: {ex.Message}";
            }
        }

        /// <summary>
        /// Text of the first i under any tables element; null when there is none.
        /// </summary>
        public static string GetFirstTableId(string xml)
        {
            try
            {
                var doc = XDocument.Parse(xml);
                var element = doc.Descendants("tables").Elements("i").FirstOrDefault();
                if (element != null)
                {
                    return element.Value;
                }
            }
            catch (XmlException ex)
            {
                Console.WriteLine("Ошибка при разборе XML: " + ex.Message);
            }

            return null;
        }

        /// <summary>
        /// Dish of the first i under any items element; only that first item is looked at.
        /// </summary>
        public static string GetFirstDishId(string xml)
        {
            try
            {
                var doc = XDocument.Parse(xml);
                var firstItem = doc.Descendants("items").Elements("i").FirstOrDefault();
                if (firstItem != null)
                {
                    var dishElement = firstItem.Element("dish");
                    if (dishElement != null)
                    {
                        return dishElement.Value;
                    }
                }
            }
            catch (XmlException ex)
            {
                Console.WriteLine("Ошибка при разборе XML: " + ex.Message);
            }

            return null;
        }

        /// <summary>
        /// Like GetFirstDishId but reads cookingPlaceType; findFiscals treats this first item's
        /// value as the order's cooking place type.
        /// </summary>
        public static string GetFirstCookingPlaceType(string xml)
        {
            try
            {
                var doc = XDocument.Parse(xml);
                var firstItem = doc.Descendants("items").Elements("i").FirstOrDefault();
                if (firstItem != null)
                {
                    var cookingPlaceTypeElement = firstItem.Element("cookingPlaceType");
                    if (cookingPlaceTypeElement != null)
                    {
                        return cookingPlaceTypeElement.Value;
                    }
                }
            }
            catch (XmlException ex)
            {
                Console.WriteLine("Ошибка при разборе XML: " + ex.Message);
            }

            return null;
        }

        /// <summary>
        /// Builds a query for rows that carry a sessionId tag, are not CLOSED, and whose sessionId
        /// does not start with any of excludedIds. Example: ids a and b give (xml NOT LIKE
        /// '%&lt;sessionId&gt;a%' AND xml NOT LIKE '%&lt;sessionId&gt;b%'). Because this is a
        /// prefix match, an id that begins with an excluded id is excluded too.
        /// </summary>
        public static ObservableCollection<OrdersDB> ExecuteQueryWithDynamicIds(List<string> excludedIds)
        {
            var sqlQuery = new StringBuilder();

            int i = 0;
            if (excludedIds != null)
            {
                if (excludedIds.Any())
                {
                    foreach (var id in excludedIds)
                    {
                        // The first condition gets no leading AND; i only records whether one has
                        // been written.
                        if (i == 0)
                        {
                            sqlQuery.Append($"xml NOT LIKE '%<sessionId>{EscapeSql(id)}%'");
                            i++;
                        }
                        else
                        {
                            sqlQuery.Append($" AND xml NOT LIKE '%<sessionId>{EscapeSql(id)}%'");
                            i++;
                        }
                    }
                }
            }

            string sql = @"SELECT * FROM FrontEntities WHERE (" + sqlQuery + ") AND xml LIKE '%<sessionId>%' AND xml NOT LIKE '%<status>CLOSED</status>%';".ToString();
            return SQLUsage.GetDatabaseRAW(sql, MainWindow.SQLConnectionClass);
        }
    }

}
