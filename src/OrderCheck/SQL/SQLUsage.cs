using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Data.Common;
using System.Data.SQLite;
using System.Data.SqlServerCe;
using System.Linq;
using System.Threading.Tasks;
using System.Xml;
using OrderCheck.Methods.mainPageMethods;
using OrderCheck.SQL;
using OrderCheck.Windows.Images;

namespace OrderCheck
{
    /// <summary>
    /// The opened database: a SqlCeConnection for an .sdf file, an SQLiteConnection for a .db file,
    /// or null when the open failed.
    /// </summary>
    public class SQLConnectionClass
    {
        public IDbConnection dbConnection { get; set; }
        public bool sqlCe { get; set; }
    }

    /// <summary>
    /// Data access over the opened database. A SQL CE connection goes to the matching method of
    /// SQL/SQLCe.cs; an SQLite connection gets the same work here.
    /// </summary>
    public class SQLUsage
    {
        public class infoSize
        {
            public int count { get; set; }
        }

        public static ObservableCollection<OrdersDB> GetDatabase(string sql, SQLConnectionClass connection)
        {
            if (connection.dbConnection is SqlCeConnection sqlCe) return SQLCe.GetDatabase(sqlCe, sql);
            return ReadEntities(sql, connection.dbConnection, "Resto.CashServer.Data.");
        }

        /// <summary>As GetDatabase, with the type as it is stored.</summary>
        public static ObservableCollection<OrdersDB> GetDatabaseRAW(string sql, SQLConnectionClass connection)
        {
            if (connection.dbConnection is SqlCeConnection sqlCe) return SQLCe.GetDatabaseRAW(sqlCe, sql);
            return ReadEntities(sql, connection.dbConnection, null);
        }

        /// <summary>The last field of the last row, or null when there is none or on error.</summary>
        public static string GetDataTable(string sql, SQLConnectionClass connection)
        {
            if (connection.dbConnection is SqlCeConnection sqlCe) return SQLCe.GetDataTable(sql, sqlCe);
            try
            {
                return LastField(connection.dbConnection, sql);
            }
            catch (Exception e)
            {
                logs.Write(e.Message, e.StackTrace);
                return null;
            }
        }

        /// <summary>One string per row, its fields joined by ";"; null on error.</summary>
        public static List<string> GetDataTables(string sql, SQLConnectionClass connection)
        {
            if (connection.dbConnection is SqlCeConnection sqlCe) return SQLCe.GetDataTables(sql, sqlCe);
            return Rows(connection.dbConnection, sql, row => string.Join(";", Enumerable.Range(0, row.FieldCount).Select(i => row[i])))?.ToList();
        }

        /// <summary>The first field of the first row, or null when there is no row.</summary>
        public static string getText(string sql, SQLConnectionClass connection)
        {
            using (var reader = Command(connection.dbConnection, sql).ExecuteReader())
            {
                return reader.Read() ? Text(reader[0]) : null;
            }
        }

        /// <summary>ExecuteScalar as text.</summary>
        public static string RunAndReturn(string sql, SQLConnectionClass connection)
        {
            if (connection.dbConnection is SqlCeConnection sqlCe) return SQLCe.RunAndReturn(sqlCe, sql);
            return Command(connection.dbConnection, sql).ExecuteScalar()?.ToString();
        }

        /// <summary>The number of rows the statement changed, as text.</summary>
        public static string RunRawAndReturn(string sql, SQLConnectionClass connection)
        {
            if (connection.dbConnection is SqlCeConnection sqlCe) return SQLCe.RunRAWAndReturn(sqlCe, sql);
            return Command(connection.dbConnection, sql).ExecuteNonQuery().ToString();
        }

        /// <summary>The number of rows the statement changed, or "ERROR: " and the message.</summary>
        public static string RunUpdate(string sql, SQLConnectionClass connection)
        {
            if (connection.dbConnection is SqlCeConnection sqlCe) return SQLCe.RunUpdate(sqlCe, sql);
            try
            {
                return Command(connection.dbConnection, sql).ExecuteNonQuery().ToString();
            }
            catch (SQLiteException e)
            {
                Console.WriteLine(e.Message);
                return "ERROR: " + e.Message;
            }
        }

        /// <summary>The rows of the query, or null on error.</summary>
        public static async Task<DataTable> PullData(string sql, SQLConnectionClass connection)
        {
            if (connection.dbConnection is SqlCeConnection sqlCe) return await SQLCe.PullData(sql, sqlCe);
            try
            {
                var dt = new DataTable { CaseSensitive = false };
                dt.Load(await ((DbCommand)Command(connection.dbConnection, sql)).ExecuteReaderAsync());
                return dt;
            }
            catch (Exception)
            {
                return null;
            }
        }

        public static ObservableCollection<productDB> GetDatabaseProducts(string sql, progressChange progressList, bool loadItemCode, SQLConnectionClass connection)
        {
            if (connection.dbConnection is SqlCeConnection sqlCe) return SQLCe.GetDatabaseProducts(sqlCe, sql, progressList, loadItemCode);
            try
            {
                IProgress<int> progress = progressList.progress;
                IProgress<string> progressName = progressList.name;
                var collect = new ObservableCollection<productDB>();
                int count = int.Parse(RunAndReturn("select count(*) from Products;", connection));
                ((IProgress<int>)progressList.max).Report(count);
                var columns = typeof(productDB).GetProperties().Where(p => p.Name != nameof(productDB.itemCode)).ToList();
                using (var reader = Command(connection.dbConnection, sql).ExecuteReader())
                {
                    while (reader.Read())
                    {
                        var product = new productDB();
                        columns.ForEach(p => p.SetValue(product, Text(reader[p.Name])));
                        product.itemCode = ProductInfo.getItemCode(product.Id, loadItemCode);
                        collect.Add(product);
                        if (collect.Count % 100 == 0)
                        {
                            progressName.Report(collect.Count + " of " + count);
                            progress.Report(collect.Count);
                        }
                    }
                }
                logs.Write(collect.Count == 0 ? "No data found." : "Found " + collect.Count + " products", "");
                return collect;
            }
            catch (SQLiteException ex)
            {
                logs.Write(ex.Message, ex.StackTrace);
                return null;
            }
        }

        /// <summary>The bytes of the Image column of the last row, or null when there is no row.</summary>
        public static byte[] GetByteTable(string sql, SQLConnectionClass connection)
        {
            if (connection.dbConnection is SqlCeConnection sqlCe) return SQLCe.GetByteTable(sql, sqlCe);
            byte[] image = null;
            using (var reader = Command(connection.dbConnection, sql).ExecuteReader())
            {
                while (reader.Read())
                {
                    image = (byte[])reader["Image"];
                }
            }
            return image;
        }

        /// <summary>
        /// The price lists the query finds, each with the product's price, menu flag, category prices,
        /// categories with non-base menu inclusion and time intervals.
        /// </summary>
        public static ObservableCollection<PriceListDB> GetPriceLists(string sql, string productId, SQLConnectionClass connection)
        {
            if (connection.dbConnection is SqlCeConnection sqlCe) return SQLCe.GetPriceLists(sqlCe, sql, productId);
            try
            {
                var conn = connection.dbConnection;
                var collect = new ObservableCollection<PriceListDB>();
                var rows = new List<(PriceListDB row, string intervalsXml)>();
                using (var reader = Command(conn, sql).ExecuteReader())
                {
                    while (reader.Read())
                    {
                        rows.Add((new PriceListDB { Id = Text(reader["Id"]), Name = Text(reader["Name"]), DateFrom = Text(reader["DateFrom"]), DateTo = Text(reader["DateTo"]) }, Text(reader["IntervalsString"])));
                    }
                }
                foreach (var (row, intervalsXml) in rows)
                {
                    string item(string column) => LastField(conn, "SELECT " + column + " FROM MenuChangeDocumentItems where DocumentId like @p0 and Product like @p1;", row.Id, productId);
                    row.IsIncludedInMenu = item("IsIncludedInMenu");
                    row.Price = item("Price");
                    row.PricesByCategoriesString = new List<PricesByCategoriesStringDB>();
                    row.CategoriesWithNonBaseMenuInclusionString = new CategoriesWithNonBaseMenuInclusionStringDB();
                    row.IntervalsString = new PriceListsIntervalsDB();
                    try
                    {
                        var prices = StoredXml(item("PricesByCategoriesString"));
                        var keys = prices.SelectNodes("/r/k").Cast<XmlNode>().Select(k => k.InnerText).ToList();
                        var values = prices.SelectNodes("/r/v").Cast<XmlNode>().Select(v => v.InnerText).ToList();
                        var names = keys.SelectMany(k => helpers.xmlFormat(LastField(conn, "SELECT xml FROM Entities WHERE id like @p0;", k)).SelectNodes("/r/name/val").Cast<XmlNode>()
                            .Select(n => new { k, name = n.InnerText })).ToList();
                        foreach (var price in keys.Zip(values, (k, v) => new { k, v }))
                        {
                            row.PricesByCategoriesString.Add(new PricesByCategoriesStringDB { id = price.k, price = price.v, name = names.First(n => n.k == price.k).name });
                        }
                    }
                    catch (Exception e) { Console.WriteLine(e.Message + "\r" + e.StackTrace); }
                    try
                    {
                        row.CategoriesWithNonBaseMenuInclusionString.id = StoredXml(item("CategoriesWithNonBaseMenuInclusionString")).SelectNodes("/r/i").Cast<XmlNode>().Select(i => i.InnerText).ToList();
                    }
                    catch (Exception e) { Console.WriteLine(e.Message + "\r" + e.StackTrace); }
                    try
                    {
                        var intervals = StoredXml(intervalsXml);
                        foreach (XmlNode k in intervals.SelectNodes("/r/k"))
                        {
                            row.IntervalsString.from = k["from"]?.InnerText;
                            row.IntervalsString.to = k["to"]?.InnerText;
                        }
                        row.IntervalsString.days = intervals.SelectNodes("/r/v/i").Cast<XmlNode>().Select(i => i.InnerText).ToList();
                    }
                    catch (Exception e) { Console.WriteLine(e.Message + "\r" + e.StackTrace); }
                    collect.Add(row);
                }
                logs.Write(collect.Count == 0 ? "No data found." : collect.Count + " prices found.", "");
                return collect;
            }
            catch (SQLiteException ex)
            {
                logs.Write(ex.Message, ex.StackTrace);
                return null;
            }
        }

        /// <summary>The users the query finds, each with its main role's name, or the role's name resource when the name is shorter than three characters.</summary>
        public static ObservableCollection<UserDB> GetUsers(string sql, SQLConnectionClass connection)
        {
            if (connection.dbConnection is SqlCeConnection sqlCe) return SQLCe.GetUsers(sqlCe, sql);
            var users = Rows(connection.dbConnection, sql, row =>
            {
                var user = new UserDB { Id = Text(row["Id"]), NameValue = Text(row["NameValue"]), Pin = Text(row["Pin"]), MainRoleId = Text(row["MainRoleId"]), CardSlip = Text(row["CardSlip"]) };
                try
                {
                    string role(string column) => LastField(connection.dbConnection, "SELECT " + column + " FROM Roles where id like @p0;", user.MainRoleId);
                    string name = role("NameValue");
                    user.MainRoleName = name.Length > 2 ? name : role("NameResourceId");
                }
                catch (Exception e) { Console.WriteLine(e.Message + "\r" + e.StackTrace); }
                return user;
            });
            if (users != null)
            {
                logs.Write(users.Count == 0 ? "No data found." : users.Count + " users found.", "");
            }
            return users;
        }

        /// <summary>The opened bottles the query finds; Total is what was poured from each, in cocktails and closed orders.</summary>
        public static ObservableCollection<OpenForBottling> GetAlcohol(string sql, SQLConnectionClass connection)
        {
            if (connection.dbConnection is SqlCeConnection sqlCe) return SQLCe.GetAlcohol(sqlCe, sql);
            return Rows(connection.dbConnection, sql, row =>
            {
                var bottle = new OpenForBottling
                {
                    Id = Text(row["Id"]), ProductId = Text(row["ProductId"]), Name = Text(row["Name"]), ExciseStamp = Text(row["ExciseStamp"]), Ean = Text(row["Ean"]),
                    OpeningDate = Value(() => Convert.ToDateTime(row["OpeningDate"])), Volume = Value(() => Convert.ToDouble(row["Volume"])),
                    CocktailsVolume = Value(() => Convert.ToDouble(row["CocktailsVolume"])), VolumeInClosedOrder = Value(() => Convert.ToDouble(row["VolumeInClosedOrder"]))
                };
                bottle.Total = bottle.CocktailsVolume + bottle.VolumeInClosedOrder;
                ReadActive(bottle, row);
                return bottle;
            });
        }

        /// <summary>The products of the query, by Name and ProductId.</summary>
        public static ObservableCollection<OpenForBottling> GetAlcoholItems(string sql, SQLConnectionClass connection)
        {
            if (connection.dbConnection is SqlCeConnection sqlCe) return SQLCe.GetAlcoholItems(sqlCe, sql);
            return Rows(connection.dbConnection, sql, row => new OpenForBottling { ProductId = Text(row["ProductId"]), Name = Text(row["Name"]) });
        }

        /// <summary>The sales of an excise stamp that the query finds, from either engine.</summary>
        public static ObservableCollection<markSaleData> GetSaleData(string sql, SQLConnectionClass connection)
        {
            return Rows(connection.dbConnection, sql, row => new markSaleData
            {
                OrderId = Text(row["OrderId"]), ClosedVolume = Value(() => Convert.ToDouble(row["ClosedVolume"])), CocktailsVolume = Value(() => Convert.ToDouble(row["CocktailsVolume"])),
                IsSentToServer = Value(() => Convert.ToBoolean(row["IsSentToServer"])), ChequeDate = Value(() => Convert.ToDateTime(row["ChequeDate"]))
            });
        }

        /// <summary>As GetDataTables; the engine follows the connection, which CheckConnectionNew opened by the same extension as isSqlite.</summary>
        public static List<string> GetDataTables(string sql, SQLConnectionClass connection, bool isSqlite)
        {
            return GetDataTables(sql, connection);
        }

        /// <summary>Sets the volume of the opened bottles with the stamp, in any case, to the capacity; false when there is none.</summary>
        public static bool UpdateVolume(string markSigned, double capacity, SQLConnectionClass connection)
        {
            return Command(connection.dbConnection, "UPDATE OpenForBottling SET Volume = @p0 WHERE UPPER(ExciseStamp) = UPPER(@p1);", capacity, markSigned).ExecuteNonQuery() > 0;
        }

        /// <summary>Fills the bottle's active-in-front and active-in-UTM flags; a flag that can't be read sets its error flag.</summary>
        internal static void ReadActive(OpenForBottling bottle, IDataRecord row)
        {
            try { bottle.IsActiveInFront = Convert.ToBoolean(row["IsActiveInFront"]); } catch { bottle.IsActiveInFrontError = true; }
            try { bottle.IsActiveInUtm = Convert.ToBoolean(row["IsActiveInUtm"]); } catch { bottle.IsActiveInUtmError = true; }
        }

        /// <summary>The number of rows the query gives, or null on error.</summary>
        public static infoSize GetDatabaseItemsCount(string sql, SQLConnectionClass connection)
        {
            if (connection.dbConnection is SqlCeConnection sqlCe) return SQLCe.GetDatabaseItemsCount(sqlCe, sql);
            var rows = Rows(connection.dbConnection, sql, row => 0);
            if (rows == null) return null;
            Console.WriteLine("SQL: " + sql);
            logs.Write(rows.Count == 0 ? "No data found." : rows.Count + " items found.", "");
            return new infoSize { count = rows.Count };
        }

        /// <summary>
        /// Runs a statement typed by the user: its rows and their number, or null and the number of rows it
        /// changed when it gives no data set. Both engines go through ADO.NET's common classes; errors are thrown.
        /// </summary>
        public static async Task<(DataTable rows, int count)> RunScript(string sql, SQLConnectionClass connection)
        {
            using (var reader = await ((DbCommand)Command(connection.dbConnection, sql)).ExecuteReaderAsync())
            {
                if (reader.FieldCount == 0) return (null, reader.RecordsAffected);
                var rows = new DataTable { CaseSensitive = false };
                rows.Load(reader);
                return (rows, rows.Rows.Count);
            }
        }

        /// <summary>A column that holds <r><xml>…</xml></r> keeps a second document as the text of xml.</summary>
        private static XmlDocument StoredXml(string column)
        {
            string inner = null;
            foreach (XmlNode node in helpers.xmlFormat(column).SelectNodes("/r"))
            {
                inner = node["xml"]?.InnerText;
            }
            return helpers.xmlFormat(inner);
        }

        private static ObservableCollection<OrdersDB> ReadEntities(string sql, IDbConnection conn, string typePrefix)
        {
            var collect = Rows(conn, sql, row => new OrdersDB { id = Text(row["id"]), type = typePrefix == null ? Text(row["type"]) : Text(row["type"]).Replace(typePrefix, ""), xml = Text(row["xml"]) });
            if (collect != null)
            {
                Console.WriteLine("SQL: " + sql);
                logs.Write(collect.Count == 0 ? "No data found." : collect.Count + " items found.", "");
            }
            return collect;
        }

        /// <summary>The last field of the last row, with the values bound to @p0, @p1, …</summary>
        private static string LastField(IDbConnection conn, string sql, params object[] values)
        {
            string result = null;
            using (var reader = Command(conn, sql, values).ExecuteReader())
            {
                while (reader.Read())
                {
                    if (reader.FieldCount > 0) result = Text(reader[reader.FieldCount - 1]);
                }
            }
            return result;
        }

        private static IDbCommand Command(IDbConnection conn, string sql, params object[] values)
        {
            if (conn.State != ConnectionState.Open) conn.Open();
            var command = conn.CreateCommand();
            command.CommandText = sql;
            for (int i = 0; i < values.Length; i++)
            {
                var parameter = command.CreateParameter();
                parameter.ParameterName = "@p" + i;
                parameter.Value = values[i] ?? string.Empty;
                command.Parameters.Add(parameter);
            }
            return command;
        }

        private static string Text(object value) => value == DBNull.Value ? string.Empty : value.ToString();

        /// <summary>One item per row of the query, or null on a database error.</summary>
        private static ObservableCollection<T> Rows<T>(IDbConnection conn, string sql, Func<IDataRecord, T> item)
        {
            try
            {
                var collect = new ObservableCollection<T>();
                using (var reader = Command(conn, sql).ExecuteReader())
                {
                    while (reader.Read()) collect.Add(item(reader));
                }
                return collect;
            }
            catch (DbException ex)
            {
                logs.Write(ex.Message, ex.StackTrace);
                return null;
            }
        }

        /// <summary>The value read, or the type's default when it is empty or can't be converted.</summary>
        private static T Value<T>(Func<T> read)
        {
            try { return read(); } catch { return default; }
        }
    }
}
