/*
 * Gives a fresh item id to each active order that shares an item id with another active order. The
 * method reads matching rows from FrontEntities in one pass. It then pulls the item ids out of
 * each order's XML into a flat list of (order id, lower-cased item id) pairs and groups that list
 * by item id. For each group it runs one kitchen-order delete, then a read-replace-write cycle on
 * each affected order. All statements share the transaction opened at the start, so later reads
 * see the method's own earlier writes.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;

namespace OrderCheck.Windows.diagnostic.dbFixScripts
{
    /// <summary>
    /// Holds no state between calls, so each call starts from a fresh read of the table.
    /// </summary>
    internal class dbFixKitchenDublicates
    {
        /// <summary>
        /// Gives each active order that shares an item id with an earlier order a fresh id,
        /// deleting any kitchen orders that mention the shared id. Everything runs in one
        /// transaction. On error it rolls back, logs, and returns 0, since none of the changes
        /// were kept.
        /// </summary>
        public static int FixDuplicateOrderItems(IDbConnection connection)
        {
            // Counts order rewrites, not distinct orders: an order that sits in two duplicate
            // groups is updated and counted once per group.
            int fixedCount = 0;

            // Opened here only if not already open, and never closed or disposed by this method,
            // so the caller keeps ownership of the connection.
            if (connection.State != ConnectionState.Open)
            {
                connection.Open();
            }

            // Every command below sets Transaction to this object, because SqlClient rejects a
            // command on a connection whose transaction is pending.
            using (var transaction = connection.BeginTransaction())
            {
                try
                {
                    // Holds one entry per item element, so an order holding the same id twice adds
                    // two entries; grouping later counts distinct orders, not entries.
                    var activeOrders = new List<(string orderId, string itemIdString)>();

                    // The LIKE filters match raw text, so a status tag anywhere in the XML, even a
                    // nested one, qualifies the row. The Type conditions keep order and delivery
                    // types and leave out kitchen and generic entity types.
                    string queryOrders = "SELECT id, type, xml FROM FrontEntities WHERE (xml LIKE '%<sessionId>%' AND (xml LIKE '%<status>New</status>%' OR xml LIKE '%<status>Confirmed</status>%' OR xml LIKE '%<status>CookingStarted</status>%' OR xml LIKE '%<status>CookingCompleted</status>%' OR xml LIKE '%<status>Delivered</status>%' OR xml LIKE '%<status>Packed</status>%' OR xml LIKE '%<status>Waiting</status>%' OR xml LIKE '%<status>OnWay</status>%' OR xml LIKE '%<status>NEW</status>%'  OR xml LIKE '%<status>BILL</status>%' OR xml LIKE '%<status>CLOSING</status>%') AND (Type like '%rder%' AND Type NOT LIKE 'Resto.CashServer.Data.Kitchen%' AND Type NOT LIKE '%Resto.CashServer.Data.Entities%' AND (Type LIKE 'Resto.CashServer.Data.Orders%' OR Type LIKE 'Resto.CashServer.Data.Deliveries%')));";

                    using (var cmd = connection.CreateCommand())
                    {
                        cmd.CommandText = queryOrders;
                        cmd.Transaction = transaction;

                        using (var reader = cmd.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                // Column 0 is the id and column 2 the XML; the selected type
                                // column is never read.
                                string orderId = reader.GetValue(0).ToString();
                                string orderXml = reader.GetString(2);

                                try
                                {
                                    // A row whose XML fails to parse is dropped whole, so its
                                    // items can neither form nor join a duplicate group.
                                    XDocument doc = XDocument.Parse(orderXml);
                                    // Elements named i or item at any depth are inspected. They
                                    // are matched by local name, so a namespace prefix does not
                                    // hide them.
                                    foreach (var el in doc.Descendants().Where(e => e.Name.LocalName == "i" || e.Name.LocalName == "item"))
                                    {
                                        // eid wins over id when both exist. Lower-casing puts
                                        // 'AB12' and 'ab12' in the same group.
                                        string id = el.Attribute("eid")?.Value ?? el.Attribute("id")?.Value;
                                        if (!string.IsNullOrEmpty(id))
                                        {
                                            activeOrders.Add((orderId, id.ToLower()));
                                        }
                                    }
                                }
                                catch
                                {
                                    // Skip unparseable XML
                                }
                            }
                        }
                    }

                    // An item id repeated only inside a single order does not form a group here,
                    // so neither that order nor its kitchen orders are touched.
                    var duplicateGroups = activeOrders
                        .GroupBy(x => x.itemIdString)
                        .Where(g => g.Select(x => x.orderId).Distinct().Count() > 1)
                        .ToList();

                    // GroupBy keeps entries in the order the reader returned them. This is what
                    // decides which order counts as first for an id.
                    foreach (var group in duplicateGroups)
                    {
                        string oldGuidStr = group.Key;

                        // 1. First, delete all KitchenOrders containing this problematic ItemId
                        using (var kitchenCmd = connection.CreateCommand())
                        {
                            // The whole group's kitchen orders are deleted before any order is
                            // touched, including those tied to the order that keeps the id.
                            // Wildcards are added to the parameter value, so id 'ab-12' becomes
                            // the pattern '%ab-12%'.
                            kitchenCmd.CommandText = "DELETE FROM FrontEntities WHERE Type = 'Resto.CashServer.Data.Kitchen.KitchenOrder' AND xml LIKE @oldGuidStr";
                            kitchenCmd.Transaction = transaction;
                            var kParam = kitchenCmd.CreateParameter();
                            kParam.ParameterName = "@oldGuidStr";
                            kParam.Value = "%" + oldGuidStr + "%";
                            kitchenCmd.Parameters.Add(kParam);
                            // Logged only when at least one kitchen row was removed.
                            int kDeleted = kitchenCmd.ExecuteNonQuery();
                            if (kDeleted > 0)
                            {
                                logs.Write($"Deleted {kDeleted} KitchenOrder(s) containing problematic ItemId: {oldGuidStr}");
                            }
                        }

                        // Distinct keeps the first position of each order id, so the Skip(1) below
                        // drops exactly the first order read. For example, entries for orders [A,
                        // B, A, C] give [A, B, C], and B and C are rewritten.
                        var orderIdsForThisItem = group.Select(x => x.orderId).Distinct().ToList();

                        // Skip the first Order that claimed it, fix the rest
                        var ordersToModify = orderIdsForThisItem.Skip(1).ToList();

                        // Each order gets its own new GUID, so three orders sharing one id end up
                        // with two different new ids, not one shared replacement.
                        foreach (var orderId in ordersToModify)
                        {
                            // Generate a completely fresh GUID for this order's item
                            string newGuidStr = Guid.NewGuid().ToString().ToLower();

                            string currentXml = "";
                            using (var cmd = connection.CreateCommand())
                            {
                                cmd.Transaction = transaction;
                                // The XML is re-read here rather than reused from the first pass,
                                // so changes that an earlier group made to the same order are
                                // kept.
                                cmd.CommandText = "SELECT xml FROM FrontEntities WHERE Id = @orderId";
                                var p = cmd.CreateParameter();
                                p.ParameterName = "@orderId";
                                p.Value = orderId;
                                cmd.Parameters.Add(p);

                                // ExecuteScalar returns null when no row exists, which the check
                                // below treats like empty and skips without counting.
                                currentXml = cmd.ExecuteScalar()?.ToString();
                            }

                            // The old id is used below as a regex pattern, and every occurrence in
                            // the order's text is replaced, including ones outside item elements.
                            // A GUID contains only hex digits and hyphens, so it matches
                            // literally.
                            if (!string.IsNullOrEmpty(currentXml))
                            {
                                // Case-insensitive replacement of the old GUID with the fresh, structurally valid GUID
                                string replacedXml = Regex.Replace(currentXml, oldGuidStr, newGuidStr, RegexOptions.IgnoreCase);

                                using (var updateCmd = connection.CreateCommand())
                                {
                                    updateCmd.Transaction = transaction;
                                    updateCmd.CommandText = "UPDATE FrontEntities SET xml = @newXml WHERE Id = @orderId";

                                    var pXml = updateCmd.CreateParameter();
                                    pXml.ParameterName = "@newXml";
                                    pXml.Value = replacedXml;
                                    updateCmd.Parameters.Add(pXml);

                                    var pId = updateCmd.CreateParameter();
                                    pId.ParameterName = "@orderId";
                                    pId.Value = orderId;
                                    updateCmd.Parameters.Add(pId);

                                    updateCmd.ExecuteNonQuery();
                                    // Counted after the update runs, whatever row count that
                                    // update reports.
                                    fixedCount++;
                                    logs.Write($"Replaced ItemId {oldGuidStr} -> {newGuidStr} in Order {orderId}");
                                }
                            }
                        }
                    }

                    transaction.Commit();
                    logs.Write($"FixDuplicateOrderItems completed. Successfully generated and replaced {fixedCount} duplicate GUIDs.");
                }
                catch (Exception ex)
                {
                    // The rollback discards the deletes and updates of every group, including ones
                    // already logged above. Earlier log lines can therefore describe changes that
                    // were not kept.
                    transaction.Rollback();
                    logs.Write($"FixDuplicateOrderItems error: {ex.Message}");
                    fixedCount = 0;
                }
            }

            return fixedCount;
        }
    }
}
