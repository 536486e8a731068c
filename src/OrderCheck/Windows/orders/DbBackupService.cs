/*
 * Deletes rows from a table and returns a SQL script that can put them back. Both public methods
 * open the connection if needed. Inside one transaction they select the matching rows, render each
 * as an INSERT through GenerateInsertStatement and FormatSqlValue, delete with the same condition
 * and commit. Any exception rolls the transaction back and is rethrown, so nothing is deleted and
 * no script is returned. The connection is left open for the caller.
 */
using System;
using System.Data;
using System.Globalization;
using System.Text;

namespace OrderCheck.Windows.orders
{
    public class DbBackupService
    {
        // Функция бекапа и удаления id, на входе коннект, имя таблицы, столбец для поиска и id
        public string CreateBackupAndDelete(IDbConnection connection, string tableName, string searchColumn, string searchId)
        {
            // Not closed afterwards, so the caller keeps ownership of the connection's state.
            if (connection.State != ConnectionState.Open)
            {
                connection.Open(); // Открываем соединение, если оно закрыто
            }
            StringBuilder backupSql = new StringBuilder();
            // The using statement covers the whole try/catch below, so the transaction is disposed
            // after commit or after rollback and rethrow.
            using (var transaction = connection.BeginTransaction())

                try
                {
                    // Table and column names are joined into the text, while the id is passed as
                    // @searchParam. For example, table Orders, column Id and id 42 give SELECT *
                    // FROM Orders WHERE Id = @searchParam with 42 bound. The DELETE uses the same
                    // condition, so it targets the rows that were just backed up.
                    string selectCommandText = "SELECT * FROM " + tableName + " WHERE " + searchColumn + " = @searchParam";
                    using (var command = connection.CreateCommand())
                    {
                        // Commands must be enlisted in the transaction explicitly; providers such
                        // as SqlClient reject commands on a connection with a pending transaction
                        // otherwise.
                        command.Transaction = transaction;
                        command.CommandText = selectCommandText;

                        var parameter = command.CreateParameter();
                        parameter.ParameterName = "@searchParam";
                        parameter.Value = searchId;
                        command.Parameters.Add(parameter);


                        // The reader is disposed before the DELETE runs on the same connection,
                        // since many providers allow only one open reader per connection.
                        using (var reader = command.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                // Each row gives one INSERT line. With no matching rows the result
                                // is an empty string, and the DELETE still runs with nothing to
                                // remove.
                                backupSql.AppendLine(GenerateInsertStatement(tableName, reader));
                            }
                        }
                    }


                    string deleteCommandText = "DELETE FROM " + tableName + " WHERE " + searchColumn + " = @searchParam";
                    using (var command = connection.CreateCommand())
                    {
                        command.Transaction = transaction;
                        command.CommandText = deleteCommandText;

                        var parameter = command.CreateParameter();
                        parameter.ParameterName = "@searchParam";
                        parameter.Value = searchId;
                        command.Parameters.Add(parameter);

                        command.ExecuteNonQuery();
                    }


                    // Reached only after both the SELECT and the DELETE succeed.
                    transaction.Commit();
                }
                catch
                {
                    transaction.Rollback();
                    throw;
                }

            return backupSql.ToString();
        }

        public string CreateBackupAndDeleteReservesTables(IDbConnection connection, string tableName, string searchId)
        {
            if (connection.State != ConnectionState.Open)
            {
                connection.Open(); // Открываем соединение, если оно закрыто
            }
            StringBuilder backupSql = new StringBuilder();
            using (var transaction = connection.BeginTransaction())

                try
                {
                    // Selects the rows of tableName whose ReserveId belongs to any Reserves row
                    // with OrderId equal to searchId. The DELETE repeats this subquery, so the
                    // script and the deletion cover the same rows.
                    string selectCommandText = "SELECT * FROM " + tableName + " WHERE ReserveId IN (SELECT id FROM Reserves WHERE OrderId = @searchParam)";
                    using (var command = connection.CreateCommand())
                    {
                        command.Transaction = transaction;
                        command.CommandText = selectCommandText;

                        var parameter = command.CreateParameter();
                        parameter.ParameterName = "@searchParam";
                        parameter.Value = searchId;
                        command.Parameters.Add(parameter);


                        using (var reader = command.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                backupSql.AppendLine(GenerateInsertStatement(tableName, reader));
                            }
                        }
                    }


                    string deleteCommandText = "DELETE FROM " + tableName + " WHERE ReserveId IN (SELECT id FROM Reserves WHERE OrderId = @searchParam)";
                    using (var command = connection.CreateCommand())
                    {
                        command.Transaction = transaction;
                        command.CommandText = deleteCommandText;

                        var parameter = command.CreateParameter();
                        parameter.ParameterName = "@searchParam";
                        parameter.Value = searchId;
                        command.Parameters.Add(parameter);

                        command.ExecuteNonQuery();
                    }


                    transaction.Commit();
                }
                catch
                {
                    transaction.Rollback();
                    throw;
                }

            return backupSql.ToString();
        }

        /// <summary>
        /// Column names and values are listed in the reader's field order, so a row with Id 5 and
        /// Name it's yields INSERT INTO Items (Id, Name) VALUES (5, 'it''s');.
        /// </summary>
        private string GenerateInsertStatement(string tableName, IDataReader reader)
        {
            var columns = new System.Collections.Generic.List<string>();
            var values = new System.Collections.Generic.List<string>();

            for (int i = 0; i < reader.FieldCount; i++)
            {
                var columnName = reader.GetName(i);
                var value = reader.GetValue(i);

                columns.Add(columnName);
                values.Add(FormatSqlValue(value));
            }

            return $"INSERT INTO {tableName} ({string.Join(", ", columns)}) VALUES ({string.Join(", ", values)});";
        }

        private string FormatSqlValue(object value)
        {
            if (value == null || value == DBNull.Value)
            {
                return "NULL";
            }
            else if (value is string stringValue)
            {
                return $"'{stringValue.Replace("'", "''")}'"; // Заменяем одиночные кавычки на двойные
            }
            else if (value is DateTime dateValue)
            {
                // Fractional seconds are not written, so restored times are cut to whole seconds.
                return $"'{dateValue:yyyy-MM-dd HH:mm:ss}'"; // Формат даты для SQL
            }
            else if (value is bool boolValue)
            {
                return boolValue ? "1" : "0"; // Преобразуем bool в 1/0 для SQL
            }
            else if (value is byte[])
            {
                // Binary columns are written as NULL, so their content is not kept in the script.
                return "NULL";
            }
            else
            {
                // Invariant culture writes numbers such as 1.5 with a dot, whatever the user's
                // regional settings.
                return Convert.ToString(value, CultureInfo.InvariantCulture);
            }
        }
    }
}
