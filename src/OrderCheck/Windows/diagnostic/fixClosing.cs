/*
 * Moves every front entity whose xml holds a CLOSING status back to BILL, and returns how many
 * rows it rewrote.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using static OrderCheck.Windows.diagnostic.findFiscals;

namespace OrderCheck.Windows.diagnostic
{
    class fixClosing
    {
        public static int run()
        {
            int returnable = 0;
            ObservableCollection<OrdersDB> closingStatusOrders = SQLUsage.GetDatabase("SELECT * FROM [FrontEntities] where xml like '%<status>CLOSING</status>%'", MainWindow.SQLConnectionClass);
            if(closingStatusOrders != null && closingStatusOrders.Count > 0)
            {
                foreach(OrdersDB item in closingStatusOrders)
                {
                    // The C# check is ordinal and case-sensitive, so only rows with exactly this
                    // tag are rewritten, and every occurrence in them is replaced.
                    if (item.xml.Contains("<status>CLOSING</status>"))
                    {
                        string replacedXML = item.xml.Replace("<status>CLOSING</status>", "<status>BILL</status>");
                        string id = item.id;
                        // Quotes are doubled because the xml is placed inside a quoted SQL
                        // literal.
                        if (replacedXML.Contains("'"))
                        {
                            replacedXML = replacedXML.Replace("'", "''");
                        }
                        SQLUsage.RunRawAndReturn("UPDATE FrontEntities SET xml = '" + replacedXML + "' WHERE id = '" + fixCafeSession.EscapeSql(id) + "';", MainWindow.SQLConnectionClass);
                        logs.Write("fixClosing, fixed " + item.id, "");
                        // Counted for each update sent, whatever RunRawAndReturn returns.
                        returnable++;
                    }
                }
            }
            return returnable;
        }
    }
}
