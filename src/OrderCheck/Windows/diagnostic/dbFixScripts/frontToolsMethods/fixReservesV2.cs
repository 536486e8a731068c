/*
 * Moves reservations one by one from an old database file into a new one, under one transaction
 * held in a static field. start checks both files, opens both connections, compares the CafeSetup
 * entity Id of each copy, and only then begins the transaction. For each old Reserves row it reads
 * the FrontEntities row whose Id equals the reserve's OrderId and checks its XML against the
 * reserve Id; a reserve that passes has its rows in the new copy deleted and replaced by the old
 * rows, table links included. DeleteRecord and InsertDataFromReader enlist through the static
 * field, so runs must not overlap.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using OrderCheck.Methods.mainPageMethods;

namespace OrderCheck.Windows.diagnostic.dbFixScripts.frontToolsMethods
{
    class fixReservesV2
    {
        // The new copy's transaction, which every delete and insert there joins.
        private static IDbTransaction transaction;

        /// <summary>
        /// Reserves with no front entity, or whose XML does not carry the reserve Id, are logged
        /// and skipped rather than failing the run.
        /// </summary>
        public static void start(string NewDB, string OldDB)
        {
            if (string.IsNullOrEmpty(NewDB) || !File.Exists(NewDB) || string.IsNullOrEmpty(OldDB) || !File.Exists(OldDB))
            {
                logs.Write("Ошибка: базы данных не найдены.", "");
                return;
            }

            SQLConnectionClass oldConn_Obj = helpers.CheckConnection(OldDB);
            SQLConnectionClass newConn_Obj = helpers.CheckConnection(NewDB);
            IDbConnection oldCon = oldConn_Obj.dbConnection;
            IDbConnection newCon = newConn_Obj.dbConnection;

            try
            {
                if (oldCon.State == ConnectionState.Closed) oldCon.Open();
                if (newCon.State == ConnectionState.Closed) newCon.Open();

                string cafeQuery = @"SELECT [Id] FROM [Entities] where [type] = 'Resto.CashServer.Data.CafeSetup'";
                // ExecuteScalar gives the first column of the first row, or null when there is
                // none, so two copies that both lack a CafeSetup row compare equal and the move
                // goes ahead.
                string oldVal = GetScalarString(oldCon, cafeQuery);
                string newVal = GetScalarString(newCon, cafeQuery);

                // This return happens before BeginTransaction, so the catch and finally blocks
                // find no transaction and only close the connections.
                if (oldVal != newVal) { logs.Write("CafeSetup не совпадает. Перенос отменен.", ""); return; }
                transaction = newCon.BeginTransaction();

                using (IDbCommand selectCmd = oldCon.CreateCommand())
                {
                    selectCmd.CommandText = "SELECT * FROM [Reserves]";
                    using (IDataReader reader = selectCmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            // ToString turns a NULL column into an empty string, which is then
                            // compared and used as the key below.
                            string currentReserveId = reader["Id"].ToString();
                            string linkedOrderId = reader["OrderId"].ToString();

                            // The front-entity lookup runs on the old connection while the outer
                            // Reserves reader is still open on it.
                            using (IDbCommand feCmd = oldCon.CreateCommand())
                            {
                                feCmd.CommandText = "SELECT * FROM [FrontEntities] WHERE [Id] = @id";
                                AddParam(feCmd, "@id", linkedOrderId);

                                using (IDataReader feReader = feCmd.ExecuteReader())
                                {
                                    if (feReader.Read())
                                    {
                                        string xmlContent = feReader["Xml"].ToString();

                                        // The first element named reserveId, or else the first
                                        // named id, in any case, is compared as text.
                                        if (!IsXmlReserveIdValid(xmlContent, currentReserveId))
                                        {
                                            logs.Write($"Внимание: В Reserve {currentReserveId} orderId не совпадает с <reserveId> в XML. Пропускаем.", "");
                                            // continue leaves the using blocks, disposing feReader
                                            // and feCmd, and moves the outer reader on to the next
                                            // reserve.
                                            continue;
                                        }

                                        // --- НАЧАЛО: ОЧИСТКА И ВСТАВКА В НОВУЮ БАЗУ ---

                                        // 1. Удаление из новой базы (в обратном порядке зависимостей)
                                        DeleteRecord(newCon, "ReservesTables", "ReserveId", currentReserveId);
                                        // The front entity is deleted by the old copy's OrderId,
                                        // so one referenced only by the new copy's reserve row is
                                        // not touched.
                                        DeleteRecord(newCon, "FrontEntities", "Id", linkedOrderId);
                                        DeleteRecord(newCon, "Reserves", "Id", currentReserveId);

                                        // 2. Вставка из старой базы в новую
                                        InsertDataFromReader(newCon, "Reserves", reader);
                                        InsertDataFromReader(newCon, "FrontEntities", feReader);

                                        // 3. Перенос столов
                                        TransferReservesTables(oldCon, newCon, currentReserveId);

                                        logs.Write($"Резерв {currentReserveId} успешно перенесен.", "");
                                    }
                                    else
                                    {
                                        logs.Write($"Для резерва {currentReserveId} не найден FrontEntity (OrderId: {linkedOrderId}). Пропуск.", "");
                                    }
                                }
                            }
                        }
                    }
                }

                // Nothing is committed until every reserve has been handled; one failure anywhere
                // undoes them all.
                transaction.Commit();
                logs.Write("Процесс переноса завершен.", "");
            }
            catch (Exception ex)
            {
                // Every move is rolled back together, and the error is passed on to the caller.
                transaction?.Rollback();
                logs.Write("Критическая ошибка: " + ex.Message, "");
                throw;
            }
            finally
            {
                // Clearing the field keeps a later run from reusing a finished transaction.
                transaction = null;
                if (oldCon.State == ConnectionState.Open) oldCon.Close();
                if (newCon.State == ConnectionState.Open) newCon.Close();
            }
        }

        /// <summary>
        /// Copies every ReservesTables row of one reserve from the old copy into the new one,
        /// inside the shared transaction.
        /// </summary>
        private static void TransferReservesTables(IDbConnection source, IDbConnection dest, string reserveId)
        {
            using (IDbCommand rtCmd = source.CreateCommand())
            {
                rtCmd.CommandText = "SELECT * FROM [ReservesTables] WHERE [ReserveId] = @rid";
                AddParam(rtCmd, "@rid", reserveId);
                using (IDataReader rtReader = rtCmd.ExecuteReader())
                {
                    while (rtReader.Read())
                    {
                        InsertDataFromReader(dest, "ReservesTables", rtReader);
                    }
                }
            }
        }

        private static void InsertDataFromReader(IDbConnection connection, string tableName, IDataReader reader)
        {
            List<string> columns = new List<string>();
            List<string> values = new List<string>();
            IDbCommand cmd = connection.CreateCommand();
            cmd.Transaction = transaction;

            for (int i = 0; i < reader.FieldCount; i++)
            {
                string colName = reader.GetName(i);
                columns.Add($"[{colName}]");
                string paramName = $"@p{i}";
                values.Add(paramName);
                object val = reader.GetValue(i);
                AddParam(cmd, paramName, val);
            }

            cmd.CommandText = $"INSERT INTO [{tableName}] ({string.Join(",", columns)}) VALUES ({string.Join(",", values)})";
            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Deletes every row whose colName equals id; the id is bound as a string and the statement
        /// joins the shared transaction.
        /// </summary>
        private static void DeleteRecord(IDbConnection connection, string tableName, string colName, string id)
        {
            using (IDbCommand cmd = connection.CreateCommand())
            {
                cmd.Transaction = transaction;
                cmd.CommandText = $"DELETE FROM [{tableName}] WHERE [{colName}] = @id";
                AddParam(cmd, "@id", id);
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// True only when the chosen element's text equals the expected Id exactly; blank,
        /// unparsable or tagless XML gives false. Example:
        /// &lt;order&gt;&lt;reserveId&gt;42&lt;/reserveId&gt;&lt;/order&gt; with 42 gives true;
        /// &lt;order&gt;&lt;id&gt;7&lt;/id&gt;&lt;/order&gt; with 42 gives false.
        /// </summary>
        private static bool IsXmlReserveIdValid(string xml, string expectedReserveId)
        {
            try
            {
                if (string.IsNullOrWhiteSpace(xml)) return false;

                XDocument doc = XDocument.Parse(xml);
                var element = doc.Descendants()
                    .FirstOrDefault(x => x.Name.LocalName.Equals("reserveId", StringComparison.OrdinalIgnoreCase)) ??
                    doc.Descendants()
                    .FirstOrDefault(x => x.Name.LocalName.Equals("id", StringComparison.OrdinalIgnoreCase));

                if (element != null)
                {
                    return element.Value == expectedReserveId;
                }

                // Если тег не найден, возможно, в XML нет информации о резерве (не совпадение)
                return false;
            }
            catch
            {
                // Если XML битый, считаем что не совпадает
                return false;
            }
        }

        /// <summary>
        /// Returns the first column of the first row as text, or null when the query yields no row.
        /// </summary>
        private static string GetScalarString(IDbConnection conn, string query)
        {
            using (IDbCommand cmd = conn.CreateCommand())
            {
                cmd.CommandText = query;
                return cmd.ExecuteScalar()?.ToString();
            }
        }

        /// <summary>
        /// null becomes DBNull.Value; no DbType is set, so the provider infers it from the value.
        /// </summary>
        private static void AddParam(IDbCommand cmd, string name, object value)
        {
            var p = cmd.CreateParameter();
            p.ParameterName = name;
            p.Value = value ?? DBNull.Value;
            cmd.Parameters.Add(p);
        }
    }
}
