/*
 * Deletes duplicate kitchen-order rows from FrontEntities: it reads every KitchenOrder row, takes
 * baseOrderId from each row's XML, and for each baseOrderId held by more than one row deletes all
 * but the first row read. Reads and deletes share one transaction, so either all deletes commit or
 * none do, and the outcome is logged through OrderCheck.logs.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Xml;
using System.Xml.Linq;

public class kitchenOrderFix
{
    public static int RemoveDuplicateKitchenOrders(IDbConnection connection)
    {
        int result = 0;

        // Ensure that the connection is open
        if (connection.State != System.Data.ConnectionState.Open)
        {
            connection.Open();
        }

        // Each command is given this transaction, since SqlClient rejects a command without it
        // while a local transaction is pending.
        using (var transaction = connection.BeginTransaction())
        {
            try
            {
                var xmlRecords = new List<(string Id, string BaseOrderId)>();

                // The reader is closed before any delete runs, as many providers refuse a second
                // command while a reader is open on the connection.
                using (IDbCommand selectCommand = connection.CreateCommand())
                {
                    selectCommand.CommandText = "SELECT Id, Xml FROM FrontEntities WHERE Type = 'Resto.CashServer.Data.Kitchen.KitchenOrder'";
                    selectCommand.Transaction = transaction;
                    using (IDataReader reader = selectCommand.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            string id = reader.GetValue(0).ToString();
                            string xml = reader.GetString(1);

                            // Rows with unparsable XML or no baseOrderId are skipped and never
                            // deleted; a failure reading the Xml column itself falls to the outer
                            // rollback.
                            try
                            {
                                var doc = XDocument.Parse(xml);
                                string baseOrderId = doc.Root?.Element("baseOrderId")?.Value;
                                if (!string.IsNullOrEmpty(baseOrderId))
                                {
                                    // Lowercased so ids differing only in case group together.
                                    xmlRecords.Add((id, baseOrderId.ToLower()));
                                }
                            }
                            catch
                            {
                                // Ignore invalid XML format
                                continue;
                            }
                        }
                    }
                }

                var duplicateGroups =
                    from record in xmlRecords
                    group record by record.BaseOrderId
                    into g
                    where g.Count() > 1
                    select g;

                int count = 0;

                // Delete duplicate kitchen orders
                foreach (var group in duplicateGroups)
                {
                    // The first record read in each group survives; three rows sharing an id give
                    // two deletes.
                    var idsToDelete =
                        group.Skip(1)
                             .Select(g => g.Id)
                             .ToList();

                    foreach (var id in idsToDelete)
                    {
                        using (IDbCommand deleteCommand = connection.CreateCommand())
                        {
                            deleteCommand.CommandText = "DELETE FROM FrontEntities WHERE Id = @id";
                            deleteCommand.Transaction = transaction;

                            var param = deleteCommand.CreateParameter();
                            param.ParameterName = "@id";
                            param.Value = id;
                            deleteCommand.Parameters.Add(param);

                            deleteCommand.ExecuteNonQuery();
                            count++;
                        }
                    }
                }

                transaction.Commit();
                OrderCheck.logs.Write($"RemoveDuplicateKitchenOrders found {count} errors", "");

                result = count;
            }
            catch (Exception ex)
            {
                // Any failure undoes every delete and result stays 0, the same value a run with no
                // duplicates returns.
                transaction.Rollback();
                OrderCheck.logs.Write("RemoveDuplicateKitchenOrders error: " + ex.Message, "");
            }
            return result;
        }        
    }
}
