/*
 * Gives a waiter to common orders that lack one. The method loads every common-order row without a
 * reserveId into memory and picks one user id from Users whose role holds CAN_HAVE_ORDERS and who
 * meets the listed account conditions. It appends a waiter element holding that id to each order
 * without one, then writes back only the orders it changed. The return value is the number of
 * UPDATE statements issued.
 */
using OrderCheck.Entity;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Windows;
using System.Xml;

namespace OrderCheck.Windows.diagnostic.dbFixScripts.frontToolsMethods
{
    class fixOrderWitoutWaiter
    {
        public static int run()
        {
            int counter = 0;
            IDbConnection connection = dbCheckErrors.idbConverter();
            // Only a Closed connection is opened, and it is left open when the method returns.
            if (connection != null && connection.State == System.Data.ConnectionState.Closed)
                connection.Open();
            // Orders whose XML text contains reserveId anywhere are excluded.
            string sql = "SELECT * FROM [FrontEntities] WHERE [Type] = 'Resto.CashServer.Data.Orders.CommonOrder' AND [Xml] NOT LIKE '%<reserveId>%'";
            List<EntityFront> list = new List<EntityFront>();
            using (IDbCommand command = connection.CreateCommand())
            {
                command.CommandText = sql;
                IDataReader reader = command.ExecuteReader();
                while (reader.Read())
                {
                    // SELECT * is read by position, so the table's first three columns feed the
                    // EntityFront constructor in that order.
                    list.Add(new EntityFront(reader[0].ToString(), reader[1].ToString(), reader[2].ToString(), true));
                }
            }
            // Getting User
            sql = "SELECT TOP 1 [Id] FROM [Users] where [MainRoleId] in (SELECT [Id] FROM [Roles] WHERE [id] IN (SELECT [PermissionOwnerId] FROM [Permissions] WHERE [Permission] = 'CAN_HAVE_ORDERS')) AND [Deleted] = 0 AND [Pin] !='' AND [OnlyForPlugins] = 0 AND [AssignedToCurrentDepartment] = 1  AND [NameResourceId] IS NULL";
            // The branches differ in paging syntax, TOP 1 versus LIMIT 1, chosen by
            // MainWindow.SQLCe. The second branch selects every column, so reader[0] below is
            // whatever column comes first in Users.
            if (!MainWindow.SQLCe)
            {
                sql = "SELECT * FROM [Users] where [MainRoleId] in (SELECT [Id] FROM [Roles] WHERE [id] IN (SELECT [PermissionOwnerId] FROM [Permissions] WHERE [Permission] = 'CAN_HAVE_ORDERS')) AND [Deleted] = 0 AND [Pin] !='' AND [OnlyForPlugins] = 0 AND [AssignedToCurrentDepartment] = 1  AND [NameResourceId] IS NULL LIMIT 1";
            }
            // Stays null when no user qualifies. The loop keeps the last row read, which is the
            // only row given the one-row limit.
            string waiter = null;
            using (IDbCommand command = connection.CreateCommand())
            {
                command.CommandText = sql;
                IDataReader reader = command.ExecuteReader();
                while (reader.Read())
                {
                    waiter = reader[0].ToString();
                }
            }

            // Filling
            foreach (EntityFront item in list)
            {
                // Check order
                bool waiterFound = false;
                XmlDocument xm = new XmlDocument();
                // LoadXml throws on malformed XML and nothing here catches it. One bad order
                // therefore ends the method before the write pass begins.
                xm.LoadXml(item.getXml());
                // Only children of the document element are inspected, so a waiter nested deeper
                // is not found and a second one gets added. Non-element nodes at either level
                // never match the name and are passed over.
                foreach (XmlNode node in xm)
                {
                    foreach (XmlNode el in node)
                    {
                        if (el.Name == "waiter")
                        {
                            waiterFound = true;
                        }
                    }
                }
                if (!waiterFound)
                {
                    var element = xm.CreateElement("waiter");
                    // InnerXml parses the value as markup; a plain user id becomes the element's
                    // text.
                    element.InnerXml = waiter;
                    xm.DocumentElement.AppendChild(element);
                    item.setXml(xm.InnerXml);
                    // Marks the entry so the write pass updates it; entries left unmarked are
                    // skipped there.
                    item.setFalseCorrectXml();
                }
            }
            // запись
            counter = 0;
            foreach (EntityFront item in list)
            {
                if (!item.getCorrectXml())
                {
                    logs.Write("Fix order without waiter: " + item.getId());
                    sql = "UPDATE [FrontEntities] SET [Xml] = @Xml WHERE [Id] = @Id;";
                    using (IDbCommand update = connection.CreateCommand())
                    {
                        update.CommandText = sql;
                        update.Parameters.Add(fixReserve.addParameter(update, "@Id", item.getId(), connection, "Id", "FrontEntities"));
                        update.Parameters.Add(fixReserve.addParameter(update, "@Xml", item.getXml(), connection, "Xml", "FrontEntities"));
                        update.ExecuteNonQuery();
                        // Counts one per UPDATE sent, not per row the update affected.
                        counter++;
                    }
                }
            }
            return counter;
        }
    }
}
