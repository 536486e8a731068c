/*
 * Removes duplicate FiscalizedBeforePaymentFull long-running operations, keeping one per open
 * common order. For each order that is neither STORNING nor CLOSED, it reads the operations whose
 * xml mentions the order id, together with their localRevision. All but the one with the highest
 * revision are deleted. Returns the number of deletions that reported one affected row.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using static OrderCheck.Windows.diagnostic.findFiscals;

namespace OrderCheck.Windows.diagnostic
{
    class fixFiscalizedBeforePaymentFull
    {
        public static int run()
        {
            int returnable = 0;
            try
            {
                ObservableCollection<OrdersDB> openedOrders = SQLUsage.GetDatabase("SELECT * FROM FrontEntities WHERE Type LIKE '%Resto.CashServer.Data.Orders.CommonOrder%' AND (xml NOT LIKE '%<status>STORNING</status>%' AND xml NOT LIKE '%<status>CLOSED</status>%');", MainWindow.SQLConnectionClass);
                if (openedOrders != null && openedOrders.Count > 0)
                {
                    foreach (OrdersDB openedOrder in openedOrders)
                    {
                        Dictionary<string, int> idsRevision = new Dictionary<string, int>();
                        ObservableCollection<OrdersDB> fiscalizedBeforePaymentFull = SQLUsage.GetDatabase("SELECT * FROM FrontEntities WHERE type LIKE '%Resto.CashServer.Data.LongRunningOperations.LongRunningOperation%' AND xml LIKE '%" + fixCafeSession.EscapeSql(openedOrder.id) + "%' AND xml LIKE '%<operationType>FiscalizedBeforePaymentFull</operationType>%';", MainWindow.SQLConnectionClass);
                        // One or no operation leaves nothing to remove, so revisions are gathered
                        // only when at least two exist.
                        if (fiscalizedBeforePaymentFull != null && fiscalizedBeforePaymentFull.Count > 1)
                        {
                            foreach (OrdersDB item in fiscalizedBeforePaymentFull)
                            {
                                try
                                {
                                    // A missing or non-numeric localRevision, or a repeated id
                                    // passed to Add, throws. That operation is logged and left
                                    // out, so it is neither kept nor deleted.
                                    int revision = int.Parse(fixCafeSession.GetRootItem(item.xml, "localRevision"));
                                    idsRevision.Add(item.id, revision);
                                }
                                catch (Exception ex)
                                {
                                    logs.Write("fixFiscalizedBeforePaymentFull ERROR: " + ex.Message + "\r" + ex.StackTrace, "");
                                }
                            }
                        }
                        // At least two parsed revisions are needed before anything is deleted.
                        // Example: revisions 3, 7 and 5 keep the 7 and delete the other two.
                        if (idsRevision != null && idsRevision.Count > 1)
                        {
                            // On a tie, the entry that comes first in the dictionary's enumeration
                            // is kept, since OrderByDescending keeps the input order of equal
                            // keys.
                            KeyValuePair<string, int> highestRevisionOrder = idsRevision.OrderByDescending(item => item.Value).First();
                            foreach (KeyValuePair<string, int> item in idsRevision)
                            {
                                if (item.Key != highestRevisionOrder.Key)
                                {
                                    // Matched with LIKE on the id and restricted to the
                                    // LongRunningOperation type.
                                    string res = SQLUsage.RunRawAndReturn("DELETE FROM FrontEntities WHERE id LIKE '%" + fixCafeSession.EscapeSql(item.Key) + "%' AND Type = 'Resto.CashServer.Data.LongRunningOperations.LongRunningOperation';", MainWindow.SQLConnectionClass);
                                    // Only a result of exactly "1" counts as a deletion; anything
                                    // else is logged as a failure.
                                    if (res != null && res == "1")
                                    {
                                        logs.Write(string.Format("Deleted bad LongRunningOperation with id {0} and with revision {1}", item.Key, item.Value), "");
                                        returnable++;
                                    }
                                    else
                                    {
                                        logs.Write(string.Format("FAILED deleting bad LongRunningOperation with id {0} and with revision {1}", item.Key, item.Value), "");
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch(Exception ex)
            {
                logs.Write("fixFiscalizedBeforePaymentFull ERROR: " + ex.Message + "\r" + ex.StackTrace, "");
            }
            return returnable;
        }
    }
}
