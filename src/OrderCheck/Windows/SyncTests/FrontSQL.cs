using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SQLite;
using System.Data.SqlServerCe;
using System.IO;
using System.Linq;
using System.Text;

namespace OrderCheck.DataBaseSyncCS
{
    /// <summary>
    /// Front databases for the sync page: which engine a file is, and the sync itself, the same
    /// ADO.NET work for SQL Server Compact (DatabaseSyncer) and SQLite (SQLiteSyncer).
    /// </summary>
    public static class FrontSQL
    {
        public enum DatabaseType { SqlCe, SQLite }

        /// <summary>A file that starts with SQLite's header is SQLite; any other is taken for SQL Server Compact.</summary>
        public static DatabaseType IdentifyDatabase(string path)
        {
            var header = new byte[16];
            using (var file = File.OpenRead(path))
            {
                file.Read(header, 0, header.Length);
            }
            return Encoding.ASCII.GetString(header) == "SQLite format 3\0" ? DatabaseType.SQLite : DatabaseType.SqlCe;
        }

        /// <summary>
        /// Brings the rows of the first database's tables into the same tables of the second, by Id:
        /// a row that the second lacks is inserted; a row that both hold stays, or with deleteBeforeSync
        /// is deleted from the second and written again from the first. In a table without an Id
        /// column a row that the second lacks (all its columns equal) is inserted and nothing is
        /// replaced. Each table is one transaction.
        /// </summary>
        internal static void Sync(DbConnection first, DbConnection second, bool deleteBeforeSync)
        {
            try
            {
                using (first)
                using (second)
                {
                    first.Open();
                    second.Open();
                    foreach (DataRow table in first.GetSchema("Tables").Rows)
                    {
                        string name = table["TABLE_NAME"].ToString();
                        if (!string.Equals(table["TABLE_TYPE"].ToString(), "table", StringComparison.OrdinalIgnoreCase)) continue;
                        try
                        {
                            logs.Write(name + ": " + SyncTable(first, second, name, deleteBeforeSync));
                        }
                        catch (Exception ex)
                        {
                            logs.Write(name + ": " + ex.Message);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                logs.Write(ex.Message, ex.StackTrace);
            }
        }

        private static string SyncTable(DbConnection first, DbConnection second, string table, bool deleteBeforeSync)
        {
            var rows = new List<object[]>();
            string[] columns;
            using (var reader = Command(first, null, "SELECT * FROM [" + table + "]").ExecuteReader())
            {
                columns = Enumerable.Range(0, reader.FieldCount).Select(reader.GetName).ToArray();
                while (reader.Read())
                {
                    var values = new object[reader.FieldCount];
                    reader.GetValues(values);
                    rows.Add(values);
                }
            }
            int id = Array.FindIndex(columns, c => c.Equals("Id", StringComparison.OrdinalIgnoreCase));

            string insert = "INSERT INTO [" + table + "] (" + string.Join(",", columns.Select(c => "[" + c + "]")) + ") VALUES (" + string.Join(",", columns.Select((c, i) => "@p" + i)) + ")";
            int added = 0, replaced = 0;
            using (var transaction = second.BeginTransaction())
            {
                foreach (var row in rows)
                {
                    // Without an Id column the second holds a row when all its columns are equal.
                    string where = id >= 0 ? "[Id] = @p0" : string.Join(" AND ", columns.Select((c, i) => "[" + c + "]" + (row[i] is DBNull ? " IS NULL" : " = @p" + i)));
                    bool held = Convert.ToInt32(Command(second, transaction, "SELECT COUNT(*) FROM [" + table + "] WHERE " + where, id >= 0 ? new[] { row[id] } : row).ExecuteScalar()) > 0;
                    if (held && (id < 0 || !deleteBeforeSync)) continue;
                    if (held) Command(second, transaction, "DELETE FROM [" + table + "] WHERE [Id] = @p0", row[id]).ExecuteNonQuery();
                    Command(second, transaction, insert, row).ExecuteNonQuery();
                    if (held) replaced++; else added++;
                }
                transaction.Commit();
            }
            return added + " added, " + replaced + " replaced";
        }

        private static DbCommand Command(DbConnection conn, DbTransaction transaction, string sql, params object[] values)
        {
            var command = conn.CreateCommand();
            command.Transaction = transaction;
            command.CommandText = sql;
            for (int i = 0; i < values.Length; i++)
            {
                var parameter = command.CreateParameter();
                parameter.ParameterName = "@p" + i;
                parameter.Value = values[i];
                command.Parameters.Add(parameter);
            }
            return command;
        }
    }

    /// <summary>Syncs two SQL Server Compact front databases.</summary>
    public class DatabaseSyncer
    {
        public void SyncDatabases(string firstConnectionString, string secondConnectionString, bool deleteBeforeSync)
        {
            FrontSQL.Sync(new SqlCeConnection(firstConnectionString), new SqlCeConnection(secondConnectionString), deleteBeforeSync);
        }
    }

    /// <summary>Syncs two SQLite front databases.</summary>
    public class SQLiteSyncer
    {
        public void SyncDatabases(string firstConnectionString, string secondConnectionString, bool deleteBeforeSync)
        {
            FrontSQL.Sync(new SQLiteConnection(firstConnectionString), new SQLiteConnection(secondConnectionString), deleteBeforeSync);
        }
    }
}
