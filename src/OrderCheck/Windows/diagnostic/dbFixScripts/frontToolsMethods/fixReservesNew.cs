/*
 * Restores reservations by copying three tables from an old database file into a new one inside a
 * single transaction on the new connection. start checks both files, opens both connections, and
 * stops if the CafeSetup entity Id text differs. SyncTableData then reads every source row of
 * Reserves, ReservesTables and the reserve-related FrontEntities, deletes the destination rows
 * sharing each key once, and inserts the source row with columns taken from the reader. Any error
 * rolls the whole transaction back and is rethrown after logging; both connections are closed in
 * every case.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using OrderCheck.Entity;
using OrderCheck.Methods.mainPageMethods;

namespace OrderCheck.Windows.diagnostic.dbFixScripts.frontToolsMethods
{
    class fixReservesNew
    {
        public static void start(string NewDB, string OldDB)
        {
            if (string.IsNullOrEmpty(NewDB) || !File.Exists(NewDB) || string.IsNullOrEmpty(OldDB) || !File.Exists(OldDB))
            {
                logs.Write("Ошибка: файлы БД не найдены.", "");
                return;
            }

            SQLConnectionClass oldConnection = helpers.CheckConnection(OldDB);
            SQLConnectionClass newConnection = helpers.CheckConnection(NewDB);
            IDbConnection oldConn = oldConnection.dbConnection;
            IDbConnection newConn = newConnection.dbConnection;

            try
            {
                // Exceptions from Open are discarded, so a connection that is already open does
                // not abort the run.
                try { oldConn.Open(); newConn.Open(); } catch { }

                string cafeQuery = @"SELECT [Id] FROM [Entities] where [type] = 'Resto.CashServer.Data.CafeSetup'";
                string oldCheck = SQLUsage.getText(cafeQuery, oldConnection);
                string newCheck = SQLUsage.getText(cafeQuery, newConnection);

                if (oldCheck != newCheck)
                {
                    logs.Write("Конфигурации БД не совпадают. Отмена.", "");
                    return;
                }

                // Only writes to the new copy join the transaction; the old copy is only read,
                // outside it.
                using (IDbTransaction transaction = newConn.BeginTransaction())
                {
                    try
                    {
                        logs.Write("Синхронизация Reserves...", "");
                        // Each call copies one table fully before the next begins: Reserves first,
                        // then their table links keyed by ReserveId, then the front entities.
                        SyncTableData(oldConn, newConn, transaction, "Reserves", "Id");

                        logs.Write("Синхронизация ReservesTables...", "");
                        SyncTableData(oldConn, newConn, transaction, "ReservesTables", "ReserveId");

                        logs.Write("Синхронизация FrontEntities...", "");
                        SyncTableData(oldConn, newConn, transaction, "FrontEntities", "Id");

                        transaction.Commit();
                        logs.Write("Банкеты успешно восстановлены (Транзакция завершена).", "");
                    }
                    catch (Exception ex)
                    {
                        // Rollback undoes every delete and insert across all three tables before
                        // the exception goes on to the caller.
                        transaction.Rollback();
                        logs.Write("Ошибка при переносе данных: " + ex.Message, "");
                        throw;
                    }
                }
            }
            finally
            {
                if (oldConn.State == ConnectionState.Open) oldConn.Close();
                if (newConn.State == ConnectionState.Open) newConn.Close();
            }
        }

        /// <summary>
        /// Column names come from the source reader, so the destination table needs columns of the
        /// same names; destination rows whose key never appears in the source are left as they are.
        /// </summary>
        private static void SyncTableData(IDbConnection source, IDbConnection dest, IDbTransaction trans, string tableName, string keyColumn)
        {
            using (IDbCommand sourceCmd = source.CreateCommand())
            {
                // Специальный запрос для FrontEntities
                string selectQuery = $"SELECT * FROM [{tableName}]";
                if (tableName == "FrontEntities")
                {
                    // Only FrontEntities rows whose xml text contains the literal tag <reserveId>
                    // are copied; the other tables are copied whole.
                    selectQuery = $"SELECT * FROM [{tableName}] WHERE xml LIKE '%<reserveId>%'";
                }

                sourceCmd.CommandText = selectQuery;
                using (IDataReader reader = sourceCmd.ExecuteReader())
                {
                    string insertSql = null;
                    List<string> fieldNames = new List<string>();
                    HashSet<string> deletedKeys = new HashSet<string>();

                    while (reader.Read())
                    {
                        // The insert is built once from the first row's column names and reused.
                        // Example: columns Id and Type give INSERT INTO [FrontEntities]
                        // ([Id],[Type]) VALUES (@Id,@Type). An empty source table builds nothing
                        // and deletes nothing.
                        if (insertSql == null)
                        {
                            for (int i = 0; i < reader.FieldCount; i++) fieldNames.Add(reader.GetName(i));
                            string columns = string.Join(",", fieldNames.Select(c => $"[{c}]"));
                            string parameters = string.Join(",", fieldNames.Select(c => $"@{c}"));
                            insertSql = $"INSERT INTO [{tableName}] ({columns}) VALUES ({parameters})";
                        }

                        // A NULL key reaches the set as an empty string, because DBNull.ToString
                        // returns one.
                        object keyValue = reader[keyColumn];

                        // 1. ВСЕГДА УДАЛЯЕМ СТАРУЮ ВЕРСИЮ
                        // once per key, so that a reserve with several tables keeps them all
                        if (deletedKeys.Add(keyValue.ToString()))
                        using (IDbCommand deleteCmd = dest.CreateCommand())
                        {
                            string deleteSql = $"DELETE FROM [{tableName}] WHERE [{keyColumn}] = @id";
                            deleteCmd.Transaction = trans;
                            deleteCmd.CommandText = deleteSql;

                            var p = deleteCmd.CreateParameter();
                            p.ParameterName = "@id";
                            p.Value = keyValue;
                            deleteCmd.Parameters.Add(p);
                            deleteCmd.ExecuteNonQuery();
                            // Each key is logged once, when its destination rows are deleted.
                            logs.Write(keyValue.ToString(), "");
                        }

                        // 2. ВСЕГДА ВСТАВЛЯЕМ ВЕРСИЮ ИЗ СТАРОЙ БАЗЫ
                        using (IDbCommand insertCmd = dest.CreateCommand())
                        {
                            insertCmd.Transaction = trans;
                            insertCmd.CommandText = insertSql;
                            for (int i = 0; i < reader.FieldCount; i++)
                            {
                                var param = insertCmd.CreateParameter();
                                param.ParameterName = "@" + fieldNames[i];
                                object value = reader.GetValue(i);
                                // NULL columns arrive from GetValue as DBNull.Value and pass
                                // through unchanged; the null check only covers a plain null.
                                param.Value = value == null ? DBNull.Value : value;
                                insertCmd.Parameters.Add(param);
                            }
                            insertCmd.ExecuteNonQuery();
                        }
                    }
                }
            }
        }
    }
}
