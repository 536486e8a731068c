/*
 * Keeps only a reservation's id and order id as two strings fixed at construction. Reserves holds
 * the same pair along with its other fields.
 */
using System;

namespace OrderCheck.Entity
{
    class ShortReserves
    {
        private String id;
        private String orderid;
        public ShortReserves(String id, String orderid)
        {
            this.id = id;
            this.orderid = orderid;
        }

        public String getId()
        {
            return id;
        }

        public String getOrderId()
        {
            return orderid;
        }
    }
}
