/*
 * Copies reservation data from an old database file into a new one, after checking that both files
 * hold the same CafeSetup entity Id. start reads the new copy's reserve Ids and order Ids, then
 * loads the old copy's Reserves, ReservesTables and FrontEntities rows into memory as strings. For
 * each reserve Id present in both copies it deletes, in the new copy, the FrontEntities row keyed
 * by the reserve's order Id, its ReservesTables rows and the Reserves row. It then inserts, for
 * every old reserve, its front entities, table links and the reserve itself, typing each Reserves
 * parameter through addParameter and GetColumnDbType. Statements run one by one with no
 * transaction around them.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using OrderCheck.Entity;
using OrderCheck.Methods.mainPageMethods;

namespace OrderCheck.Windows.diagnostic.dbFixScripts.frontToolsMethods
{
    class fixReserve
    {
        /// <summary>
        /// Builds a parameter but leaves adding it to the command to the caller, as the Reserves
        /// insert does with cmd.Parameters.Add. Its DbType comes from a schema query on tableName,
        /// so every call costs one extra query; one Reserves row makes 26 of them.
        /// </summary>
        public static IDbDataParameter addParameter(IDbCommand myComamand, string name, object value, IDbConnection connection, string columnName, string tableName)
        {
            var param = myComamand.CreateParameter();
            param.ParameterName = name;
            param.DbType = GetColumnDbType(connection, columnName, tableName);
            param.Value = value;
            return param;
        }

        /// <summary>
        /// Adds the parameter straight to the command and turns null into DBNull.Value; no DbType
        /// is set, so the provider infers it from the value.
        /// </summary>
        private static void addValue(IDbCommand cmd, string name, object value)
        {
            var param = cmd.CreateParameter();
            param.ParameterName = name;
            param.Value = value ?? DBNull.Value;
            cmd.Parameters.Add(param);
        }

        /// <summary>
        /// Looks up the DbType of one column by running a schema-only query against the table and
        /// scanning the returned schema rows for a case-insensitive name match. If no row matches,
        /// DbType.Object is returned; if the provider gives no schema table, NotSupportedException
        /// is thrown.
        /// </summary>
        public static DbType GetColumnDbType(IDbConnection connection, string columnName, string tableName)
        {
            // Column and table names are spliced into the SQL text, not bound, because identifiers
            // cannot be parameters; for example columnName "Comment" and tableName "Reserves" give
            // "SELECT Comment FROM Reserves LIMIT 1".
            string query = $"SELECT {columnName} FROM {tableName} LIMIT 1";
            DbType dbType = DbType.Object;

            // The connection is closed afterwards only if this method opened it, so a caller that
            // passes an already open connection keeps it open.
            bool shouldCloseConnection = connection.State == ConnectionState.Closed;

            try
            {
                if (shouldCloseConnection)
                {
                    connection.Open();
                }

                using (IDbCommand command = connection.CreateCommand())
                {
                    command.CommandText = query;
                    // SchemaOnly asks the provider for column metadata without reading rows, so an
                    // empty table still reports its column types.
                    using (IDataReader reader = command.ExecuteReader(CommandBehavior.SchemaOnly))
                    {
                        DataTable schemaTable = reader.GetSchemaTable();
                        if (schemaTable != null)
                        {
                            foreach (DataRow row in schemaTable.Rows)
                            {
                                string currentColumnName = row["ColumnName"]?.ToString();

                                if (currentColumnName.Equals(columnName, StringComparison.OrdinalIgnoreCase))
                                {
                                    // DataType holds the CLR type of the column as the provider
                                    // reports it; GetDbTypeFromType maps that to a DbType.
                                    Type columnType = row["DataType"] as Type;
                                    dbType = GetDbTypeFromType(columnType);
                                    return dbType;
                                }
                            }
                        }
                        else
                        {
                            throw new NotSupportedException("Провайдер не поддерживает IDataReader.GetSchemaTable().");
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure, including the NotSupportedException above, is written to the
                // console and rethrown unchanged, so no parameter is built from a guessed type.
                Console.WriteLine($"Ошибка при получении DbType столбца: {ex.Message}");
                throw;
            }
            finally
            {
                if (shouldCloseConnection && connection.State == ConnectionState.Open)
                {
                    connection.Close();
                }
            }

            // Reached only when the schema table has no row named columnName; the value is then
            // still DbType.Object.
            return dbType;
        }

        /// <summary>
        /// Unwraps Nullable&lt;T&gt; first, so int? maps like int to DbType.Int32; any type not
        /// listed, such as TimeSpan, falls back to DbType.Object.
        /// </summary>
        private static DbType GetDbTypeFromType(Type type)
        {
            Type underlyingType = Nullable.GetUnderlyingType(type) ?? type;

            if (underlyingType == typeof(bool)) return DbType.Boolean;
            if (underlyingType == typeof(byte)) return DbType.Byte;
            if (underlyingType == typeof(short)) return DbType.Int16;
            if (underlyingType == typeof(int)) return DbType.Int32;
            if (underlyingType == typeof(long)) return DbType.Int64;
            if (underlyingType == typeof(float)) return DbType.Single;
            if (underlyingType == typeof(double)) return DbType.Double;
            if (underlyingType == typeof(decimal)) return DbType.Decimal;
            if (underlyingType == typeof(string)) return DbType.String;
            if (underlyingType == typeof(DateTime)) return DbType.DateTime;
            if (underlyingType == typeof(Guid)) return DbType.Guid;
            if (underlyingType == typeof(byte[])) return DbType.Binary;

            return DbType.Object;
        }

        /// <summary>
        /// Both paths must be non-empty and point at existing files; a null path fails File.Exists
        /// and also takes the error branch at the end.
        /// </summary>
        public static void start(string NewDB, string OldDB)
        {
            if (NewDB != "" && File.Exists(NewDB) && OldDB != "" && File.Exists(OldDB))
            {
                string query;
                // helpers.CheckConnection supplies the wrapper objects; SQLUsage.getText takes the
                // wrapper, while the raw dbConnection of each is used below for direct commands.
                SQLConnectionClass myoldconn = helpers.CheckConnection(OldDB);
                SQLConnectionClass mynewconn = helpers.CheckConnection(NewDB);

                query = @"SELECT [Id] FROM [Entities] where [type] = 'Resto.CashServer.Data.CafeSetup'";
                logs.Write(query, "");
                string oldCheck = SQLUsage.getText(query, myoldconn);
                string newCheck = SQLUsage.getText(query, mynewconn);

                IDbConnection newConnection = null;
                IDbConnection oldConnection = null;

                newConnection = mynewconn.dbConnection;
                oldConnection = myoldconn.dbConnection;

                // A CafeSetup Id mismatch ends the run silently, before any row is read or
                // changed.
                if (oldCheck != newCheck)
                {
                    return;
                }

                // Every column is kept as a string: Convert.ToString turns DBNull.Value into an
                // empty string, which is why the insert below maps empty strings back to
                // DBNull.Value.
                List<ShortReserves> ShortReservesData = new List<ShortReserves>();
                List<Reserves> ReservesData = new List<Reserves>();
                List<ReservesTables> ReservesTablesData = new List<ReservesTables>();
                List<EntityFront> EntityFrontData = new List<EntityFront>();

                //Удаляем существующие банкеты(они будут записаны из старой бд)
                query = @"SELECT [Id],[OrderId] FROM [Reserves]";
                logs.Write(query, "");
                // Only the new copy's Id and OrderId are needed, because they decide what gets
                // deleted; the FrontEntities delete uses this new OrderId, not the old one.
                using (IDbCommand cmd = newConnection.CreateCommand())
                {
                    cmd.CommandText = query;
                    using (IDataReader reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            ShortReservesData.Add(new ShortReserves(
                                Convert.ToString(reader[0]),
                                Convert.ToString(reader[1])));
                        }
                    }
                }

                // The 26 columns are read by position, so the SELECT list order must match the
                // Reserves constructor's argument order that the getters in the insert rely on.
                query = @"SELECT [Id],[Created],[LastChangedTerminalId],[Revision],[LocalRevision],[SyncRevision],
                                        [DateTime],[ActivityType],[GuestsCount],[Duration],[Comment],
                                        [ShouldRemind],[CreatedByUserId],[ModifiedByUserId],[Modified],
                                        [GuestComing],[GuestGoOut],[Status],[CancelCause],[OrderId],
                                        [ExternalId],[Number],[IsBanquet],[CustomerId],[Phone],[Email] FROM [Reserves]";
                logs.Write(query, "");
                using (IDbCommand cmd = oldConnection.CreateCommand())
                {
                    cmd.CommandText = query;
                    using (IDataReader reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            ReservesData.Add(new Reserves(
                            Convert.ToString(reader[0]),
                            Convert.ToString(reader[1]),
                            Convert.ToString(reader[2]),
                            Convert.ToString(reader[3]),
                            Convert.ToString(reader[4]),
                            Convert.ToString(reader[5]),
                            Convert.ToString(reader[6]),
                            Convert.ToString(reader[7]),
                            Convert.ToString(reader[8]),
                            Convert.ToString(reader[9]),
                            Convert.ToString(reader[10]),
                            Convert.ToString(reader[11]),
                            Convert.ToString(reader[12]),
                            Convert.ToString(reader[13]),
                            Convert.ToString(reader[14]),
                            Convert.ToString(reader[15]),
                            Convert.ToString(reader[16]),
                            Convert.ToString(reader[17]),
                            Convert.ToString(reader[18]),
                            Convert.ToString(reader[19]),
                            Convert.ToString(reader[20]),
                            Convert.ToString(reader[21]),
                            Convert.ToString(reader[22]),
                            Convert.ToString(reader[23]),
                            Convert.ToString(reader[24]),
                            Convert.ToString(reader[25])));
                        }
                    }
                }

                query = @"SELECT [ReserveId],[TableId] FROM [ReservesTables]";
                logs.Write(query, "");
                using (IDbCommand cmd = oldConnection.CreateCommand())
                {
                    cmd.CommandText = query;
                    using (IDataReader reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            ReservesTablesData.Add(new ReservesTables(
                            Convert.ToString(reader[0]),
                            Convert.ToString(reader[1])));
                        }
                    }
                }

                // All FrontEntities rows are loaded; they are matched to reserves later by
                // comparing their Id with a reserve's OrderId.
                query = @"SELECT [Id],[Type],[Xml] FROM [FrontEntities]";
                logs.Write(query, "");
                using (IDbCommand cmd = oldConnection.CreateCommand())
                {
                    cmd.CommandText = query;
                    using (IDataReader reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            EntityFrontData.Add(new EntityFront(
                            Convert.ToString(reader[0]),
                            Convert.ToString(reader[1]),
                            Convert.ToString(reader[2]),
                            true));
                        }
                    }
                }

                // Nested scan of new reserves against old ones by string equality of Id; a reserve
                // found only in the new copy is left untouched, and one found only in the old copy
                // gets no delete.
                foreach (ShortReserves r in ShortReservesData)
                {
                    foreach (Reserves re in ReservesData)
                    {
                        if (r.getId() == re.getId())
                        {
                            //Удаление FrontEntities
                            query = "DELETE FROM [FrontEntities] WHERE [Id] = @id";
                            logs.Write(query, "");
                            using (IDbCommand cmd = newConnection.CreateCommand())
                            {
                                cmd.CommandText = query;
                                var param = cmd.CreateParameter();
                                param.ParameterName = "@id";
                                param.Value = r.getOrderId();
                                cmd.Parameters.Add(param);
                                cmd.ExecuteNonQuery();
                            }
                            //Удаление ReservesTables
                            query = "DELETE FROM [ReservesTables] WHERE [ReserveId] = @id";
                            logs.Write(query, "");
                            using (IDbCommand cmd = newConnection.CreateCommand())
                            {
                                cmd.CommandText = query;
                                addValue(cmd, "@id", r.getId());
                                cmd.ExecuteNonQuery();
                            }
                            //Удаление Reserves
                            query = "DELETE FROM [Reserves] WHERE [Id] = @id";
                            logs.Write(query, "");
                            using (IDbCommand cmd = newConnection.CreateCommand())
                            {
                                cmd.CommandText = query;
                                var param = cmd.CreateParameter();
                                param.ParameterName = "@id";
                                param.Value = r.getId();
                                cmd.Parameters.Add(param);
                                cmd.ExecuteNonQuery();
                            }
                        }
                    }
                }

                //Перенос старых банкетов

                foreach (Reserves re in ReservesData)
                {
                    foreach (EntityFront fe in EntityFrontData)
                    {
                        // Example: an old reserve with OrderId X causes each loaded FrontEntities
                        // row whose Id is X to be inserted, with Id, Type and Xml passed as
                        // strings.
                        if (fe.getId() == re.getOrderId())
                        {
                            query = "INSERT INTO [FrontEntities] ([Id],[Type],[Xml]) VALUES (@id, @type, @xml)";
                            logs.Write(query, "");
                            using (IDbCommand cmd = newConnection.CreateCommand())
                            {
                                cmd.CommandText = query;
                                addValue(cmd, "@id", fe.getId());
                                addValue(cmd, "@type", fe.getType());
                                addValue(cmd, "@xml", fe.getXml());
                                cmd.ExecuteNonQuery();
                            }
                        }
                    }

                    foreach (ReservesTables rt in ReservesTablesData)
                    {
                        // All table links of the reserve are copied, so a reserve placed on three
                        // tables gets three ReservesTables rows.
                        if (rt.getReserveId() == re.getId())
                        {
                            query = "INSERT INTO [ReservesTables] ([ReserveId],[TableId]) VALUES (@reserveId, @tableId)";
                            logs.Write(query, "");
                            using (IDbCommand cmd = newConnection.CreateCommand())
                            {
                                cmd.CommandText = query;
                                addValue(cmd, "@reserveId", rt.getReserveId());
                                addValue(cmd, "@tableId", rt.getTableId());
                                cmd.ExecuteNonQuery();
                            }
                        }
                    }

                    // Parameter names match the columns one to one; each value below is bound with
                    // the DbType of the same-named column in the new copy.
                    query = @"INSERT INTO [Reserves]([Id],[Created],[LastChangedTerminalId],
                                            [Revision],[LocalRevision],[SyncRevision],[DateTime],[ActivityType],[GuestsCount],
                                            [Duration],[Comment],[ShouldRemind],[CreatedByUserId],[ModifiedByUserId],
                                            [Modified],[GuestComing],[GuestGoOut],[Status],[CancelCause],[OrderId],
                                            [ExternalId],[Number],[IsBanquet],[CustomerId],[Phone],[Email]) VALUES 
                                            (
@Id,
@Created,
@LastChangedTerminalId,
@Revision,
@LocalRevision,
@SyncRevision,
@DateTime,
@ActivityType,
@GuestsCount,
@Duration,
@Comment,
@ShouldRemind,
@CreatedByUserId,
@ModifiedByUserId,
@Modified,
@GuestComing,
@GuestGoOut,
@Status,
@CancelCause,
@OrderId,
@ExternalId,
@Number,
@IsBanquet,
@CustomerId,
@Phone,
@Email
)";
                    logs.Write(query, "");
                    using (IDbCommand cmd = newConnection.CreateCommand())
                    {
                        cmd.CommandText = query;
                        // Id, Created, the revision columns and others without an empty check are
                        // passed as strings even when empty; only the columns checked below are
                        // stored as NULL.
                        cmd.Parameters.Add(addParameter(cmd, "@Id", re.getId(), newConnection, "Id", "Reserves"));
                        cmd.Parameters.Add(addParameter(cmd, "@Created", re.getCreated(), newConnection, "Created", "Reserves"));
                        cmd.Parameters.Add(addParameter(cmd, "@LastChangedTerminalId", re.getLastChangedTerminalId(), newConnection, "LastChangedTerminalId", "Reserves"));
                        cmd.Parameters.Add(addParameter(cmd, "@Revision", re.getRevision(), newConnection, "Revision", "Reserves"));
                        cmd.Parameters.Add(addParameter(cmd, "@LocalRevision", re.getLocalRevision(), newConnection, "LocalRevision", "Reserves"));
                        cmd.Parameters.Add(addParameter(cmd, "@SyncRevision", re.getSyncRevision(), newConnection, "SyncRevision", "Reserves"));
                        cmd.Parameters.Add(addParameter(cmd, "@DateTime", re.getDateTime(), newConnection, "DateTime", "Reserves"));
                        cmd.Parameters.Add(addParameter(cmd, "@ActivityType", re.getActivityType(), newConnection, "ActivityType", "Reserves"));
                        cmd.Parameters.Add(addParameter(cmd, "@GuestsCount", re.getGuestsCount(), newConnection, "GuestsCount", "Reserves"));
                        // Example: an old NULL Duration became "" when loaded and is written back
                        // as DBNull.Value; a genuine empty string is written as NULL too.
                        if (re.getDuration() != "")
                            cmd.Parameters.Add(addParameter(cmd, "@Duration", re.getDuration(), newConnection, "Duration", "Reserves"));
                        else
                            cmd.Parameters.Add(addParameter(cmd, "@Duration", DBNull.Value, newConnection, "Duration", "Reserves"));
                        // The conditional form has the same effect as the if/else pairs: an empty
                        // string becomes DBNull.Value, anything else is passed as text.
                        cmd.Parameters.Add(addParameter(cmd, "@Comment", re.getComment() != "" ? (object)re.getComment() : DBNull.Value, newConnection, "Comment", "Reserves"));
                        cmd.Parameters.Add(addParameter(cmd, "@ShouldRemind", re.getShouldRemind(), newConnection, "ShouldRemind", "Reserves"));
                        if (re.getCreatedByUserId() != "")
                            cmd.Parameters.Add(addParameter(cmd, "@CreatedByUserId", re.getCreatedByUserId(), newConnection, "CreatedByUserId", "Reserves"));
                        else
                            cmd.Parameters.Add(addParameter(cmd, "@CreatedByUserId", DBNull.Value, newConnection, "CreatedByUserId", "Reserves"));
                        if (re.getModifiedByUserId() != "")
                            cmd.Parameters.Add(addParameter(cmd, "@ModifiedByUserId", re.getModifiedByUserId(), newConnection, "ModifiedByUserId", "Reserves"));
                        else
                            cmd.Parameters.Add(addParameter(cmd, "@ModifiedByUserId", DBNull.Value, newConnection, "ModifiedByUserId", "Reserves"));
                        cmd.Parameters.Add(addParameter(cmd, "@Modified", re.getModified(), newConnection, "Modified", "Reserves"));
                        if (re.getGuestComing() != "")
                            cmd.Parameters.Add(addParameter(cmd, "@GuestComing", re.getGuestComing(), newConnection, "GuestComing", "Reserves"));
                        else
                            cmd.Parameters.Add(addParameter(cmd, "@GuestComing", DBNull.Value, newConnection, "GuestComing", "Reserves"));
                        if (re.getGuestGoOut() != "")
                            cmd.Parameters.Add(addParameter(cmd, "@GuestGoOut", re.getGuestGoOut(), newConnection, "GuestGoOut", "Reserves"));
                        else
                            cmd.Parameters.Add(addParameter(cmd, "@GuestGoOut", DBNull.Value, newConnection, "GuestGoOut", "Reserves"));
                        cmd.Parameters.Add(addParameter(cmd, "@Status", re.getStatus() != "" ? (object)re.getStatus() : DBNull.Value, newConnection, "Status", "Reserves"));
                        cmd.Parameters.Add(addParameter(cmd, "@CancelCause", re.getCancelCause() != "" ? (object)re.getCancelCause() : DBNull.Value, newConnection, "CancelCause", "Reserves"));
                        cmd.Parameters.Add(addParameter(cmd, "@OrderId", re.getOrderId(), newConnection, "OrderId", "Reserves"));
                        cmd.Parameters.Add(addParameter(cmd, "@ExternalId", re.getExternalId() != "" ? (object)re.getExternalId() : DBNull.Value, newConnection, "ExternalId", "Reserves"));
                        cmd.Parameters.Add(addParameter(cmd, "@Number", re.getNumber() != "" ? (object)re.getNumber() : DBNull.Value, newConnection, "Number", "Reserves"));
                        cmd.Parameters.Add(addParameter(cmd, "@IsBanquet", re.getIsBanquet(), newConnection, "IsBanquet", "Reserves"));
                        if (re.getCustomerId() != "")
                            cmd.Parameters.Add(addParameter(cmd, "@CustomerId", re.getCustomerId(), newConnection, "CustomerId", "Reserves"));
                        else
                            cmd.Parameters.Add(addParameter(cmd, "@CustomerId", DBNull.Value, newConnection, "CustomerId", "Reserves"));
                        if (re.getPhone() != "")
                            cmd.Parameters.Add(addParameter(cmd, "@Phone", re.getPhone(), newConnection, "Phone", "Reserves"));
                        else
                            cmd.Parameters.Add(addParameter(cmd, "@Phone", DBNull.Value, newConnection, "Phone", "Reserves"));
                        if (re.getEmail() != "")
                            cmd.Parameters.Add(addParameter(cmd, "@Email", re.getEmail(), newConnection, "Email", "Reserves"));
                        else
                            cmd.Parameters.Add(addParameter(cmd, "@Email", DBNull.Value, newConnection, "Email", "Reserves"));
                        // Each reserve is inserted by its own statement; an exception here leaves
                        // start with the earlier deletes and inserts already written.
                        cmd.ExecuteNonQuery();
                        logs.Write("Запись " + re.getId() + " вставлена.", "");
                    }
                }
                // Logged once after the loop, whether or not any reserve was moved.
                logs.Write("Банкеты восстановлены", "");

            }
            else
            {
                // Reached when either path is empty, null or names a file that does not exist.
                logs.Write("Ошибка", "");
            }
        }
    }
}
