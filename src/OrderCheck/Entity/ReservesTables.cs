/*
 * Pairs a reservation id with a table id as two strings fixed at construction. Nothing here stops
 * several instances from sharing one ReserveId.
 */
using System;

namespace OrderCheck.Entity
{
    class ReservesTables
    {
        private String ReserveId;
        private String TableId;
        public ReservesTables(String ReserveId, String TableId)
        {
            this.ReserveId = ReserveId;
            this.TableId = TableId;
        }

        public String getReserveId()
        {
            return ReserveId;
        }

        public String getTableId()
        {
            return TableId;
        }

    }
}
