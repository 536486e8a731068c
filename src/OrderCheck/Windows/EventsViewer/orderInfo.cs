/*
 * Builds an OrderFullDetails view of one order from its id. The header, sums and positive payment
 * amounts are read from OrderPaymentEvents, and the sold items from ItemSaleEvents, both on the
 * events connection. An optional entities connection supplies product names keyed by GUID, which
 * replace raw dish ids in the item list.
 */
using OrderCheck.language;
using System;
using System.Collections.Generic;
using System.Data;

namespace OrderCheck.Windows.EventsViewer
{
    public class orderInfo
    {
        /// <summary>
        /// The connections are used as given and are not opened here, so callers must pass open
        /// ones. entitiesConn is optional; without it, no product names are loaded.
        /// </summary>
        public OrderFullDetails GetOrderVisualization(string orderId, IDbConnection eventsConn, IDbConnection entitiesConn = null)
        {
            OrderFullDetails result = new OrderFullDetails { OrderId = orderId };
            langModel VM_Lang = VM._dataContext.lang;

            // 1. Order header and payments (EventsDB)
            using (var cmdHead = eventsConn.CreateCommand())
            {
                cmdHead.CommandText = @"
        SELECT OrderNum, CloseTime, OrderSum, OrderSumAfterDiscount, SumPrepay, SumCash, SumCard, DiscountSum
        FROM OrderPaymentEvents 
        WHERE OrderId = @id";
                var p = cmdHead.CreateParameter();
                p.ParameterName = "@id";
                p.Value = orderId;
                cmdHead.Parameters.Add(p);

                using (var reader = cmdHead.ExecuteReader())
                {
                    // Only the first matching row is read. If there is none, the header fields
                    // keep their defaults and the payment list stays empty.
                    if (reader.Read())
                    {
                        result.OrderNum = reader["OrderNum"].ToString();
                        result.CloseTime = Convert.ToDateTime(reader["CloseTime"]);
                        // TotalSum takes the amount after discount, not the plain OrderSum.
                        result.TotalSum = Convert.ToDecimal(reader["OrderSumAfterDiscount"]);
                        result.PrepaySum = Convert.ToDecimal(reader["SumPrepay"]);
                        result.DiscountSum = Convert.ToDecimal(reader["DiscountSum"]);

                        decimal cash = Convert.ToDecimal(reader["SumCash"]);
                        decimal card = Convert.ToDecimal(reader["SumCard"]);

                        // A payment kind is listed only when its amount is above zero. For
                        // example, cash 0 and card 350 give a single card entry.
                        if (cash > 0) result.Payments.Add(new PaymentDetail { Type = VM_Lang?.oi_Cash ?? "Наличные", Sum = cash });
                        if (card > 0) result.Payments.Add(new PaymentDetail { Type = VM_Lang?.oi_Card ?? "Карта", Sum = card });
                    }
                }
            }

            // 2. Product names
            var productDict = new Dictionary<string, string>();
            if (entitiesConn != null)
            {
                using (var cmdProd = entitiesConn.CreateCommand())
                {
                    cmdProd.CommandText = "SELECT Id, NameValue FROM Products";
                    using (var reader = cmdProd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            // Keys are lower-cased so that the lower-cased dish GUIDs below match
                            // regardless of letter case. A repeated Id overwrites the earlier name
                            // rather than failing.
                            productDict[reader["Id"].ToString().ToLower()] = reader["NameValue"].ToString();
                        }
                    }
                }
            }

            // 3. Order items
            using (var cmdItems = eventsConn.CreateCommand())
            {
                cmdItems.CommandText = @"
        SELECT Dish, DishAmount, DishPrice, DishSum, DiscountSum 
        FROM ItemSaleEvents 
        WHERE OrderId = @id";
                var p = cmdItems.CreateParameter();
                p.ParameterName = "@id";
                p.Value = orderId;
                cmdItems.Parameters.Add(p);

                using (var reader = cmdItems.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // Without a product name, an item shows "ID: " followed by the first 8
                        // characters of its lower-cased GUID.
                        string dishGuid = reader["Dish"].ToString().ToLower();
                        result.Items.Add(new OrderItemView
                        {
                            Name = productDict.ContainsKey(dishGuid) ? productDict[dishGuid] : "ID: " + dishGuid.Substring(0, 8),
                            Amount = Convert.ToDecimal(reader["DishAmount"]),
                            Price = Convert.ToDecimal(reader["DishPrice"]),
                            Sum = Convert.ToDecimal(reader["DishSum"]),
                            Discount = Convert.ToDecimal(reader["DiscountSum"])
                        });
                    }
                }
            }

            return result;
        }
    }

}
