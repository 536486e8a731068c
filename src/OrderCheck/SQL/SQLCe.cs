using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Data.Common;
using System.Data.SqlServerCe;
using System.Linq;
using System.Threading.Tasks;
using System.Xml;
using OrderCheck.Methods.mainPageMethods;

namespace OrderCheck.SQL
{
    class SQLCe
    {
        private static SqlCeCommand cmd;
        private static SqlCeDataAdapter adapter;


        public static DataTable GetAllTables(SqlCeConnection connection)
        {
            var table = connection.GetSchema("Tables");
            return table;
        }

        public static Byte[] GetByteTable(string sql, SqlCeConnection conn)
        {
            SqlCeCommand cmd = new SqlCeCommand(sql, conn);
            var reader = cmd.ExecuteReader();
            byte[] image = null;
            while (reader.Read())
            {
                image = (Byte[])(reader["Image"]);
            }
            return image;
        }

        public static async Task<DataTable> PullData(string sql, SqlCeConnection conn)
        {
            DataTable dt = new DataTable();
            dt.CaseSensitive = false;
            var t = dt.DataSet;
            try {
                SqlCeCommand cmd = new SqlCeCommand(sql, conn);
                DbDataReader reader = await cmd.ExecuteReaderAsync();
                dt.Load(reader);
                return dt;

            } catch (Exception e) {

                return null;
            }
        }




        public static String GetDataTable(string sql, SqlCeConnection conn)
        {
            try
            {
                string res = null;
                SqlCeCommand cmd = new SqlCeCommand(sql, conn);
                var reader = cmd.ExecuteReader();
                while (reader.Read())
                {
                    int fieldCount = reader.FieldCount;

                    string stuff1 = null;
                    for (int i = 0; i < fieldCount; i++)
                    {
                        if (i >= 1)
                        {
                            res = stuff1 + reader[i];
                        }
                        else
                        {
                            res = stuff1 + reader[i];
                        }
                    }
                }

                return res;
            }
            catch (Exception e)
            {

                logs.Write(e.Message, e.StackTrace);
                return null;

            }

        }

        private static String GetDataTable(string sql, SqlCeConnection conn, params object[] values)
        {
            try
            {
                string res = null;
                SqlCeCommand cmd = new SqlCeCommand(sql, conn);
                for (int p = 0; p < values.Length; p++)
                {
                    cmd.Parameters.AddWithValue("@p" + p, values[p] ?? string.Empty);
                }
                var reader = cmd.ExecuteReader();
                while (reader.Read())
                {
                    int fieldCount = reader.FieldCount;
                    for (int i = 0; i < fieldCount; i++)
                    {
                        res = string.Concat(reader[i]);
                    }
                }

                return res;
            }
            catch (Exception e)
            {
                logs.Write(e.Message, e.StackTrace);
                return null;
            }
        }

        public static List<string> GetDataTables(string sql, SqlCeConnection conn)
        {
            try
            {
                List<string> collect = new List<string>();
                SqlCeCommand cmd = new SqlCeCommand(sql, conn);
                var reader = cmd.ExecuteReader();
                while (reader.Read())
                {
                    int fieldCount = reader.FieldCount;

                    string stuff1 = null;
                    for (int i = 0; i < fieldCount; i++)
                    {
                        if (i >= 1)
                        {
                            stuff1 = stuff1 + ";" + reader[i];
                        }
                        else
                        {
                            stuff1 = stuff1 + reader[i];
                        }
                    }
                    if (stuff1 != null)
                    {
                        collect.Add(stuff1);
                    }
                }
                return collect;
            }
            catch (Exception e)
            {
                return null;
            }

        }

        public static ObservableCollection<OrdersDB> GetDatabase(SqlCeConnection conn, string sql)
        {
            try
            {
                {
                    ObservableCollection<OrdersDB> collect = new ObservableCollection<OrdersDB>();
                    conn = new SqlCeConnection(conn.ConnectionString);
                    checkCon(conn);
                    cmd = new SqlCeCommand(sql, conn);
                    using (SqlCeDataReader rdr = cmd.ExecuteReader())
                    {
                        int counts = 0;

                        while (rdr.Read())
                        {
                            String id = rdr["id"] == DBNull.Value ? string.Empty : rdr["id"].ToString();
                            String type = rdr["type"] == DBNull.Value ? string.Empty : rdr["type"].ToString().Replace("Resto.CashServer.Data.", "");
                            Console.WriteLine(type);
                            String xml = rdr["xml"] == DBNull.Value ? string.Empty : rdr["xml"].ToString();

                            collect.Add(new OrdersDB { id = id, type = type, xml = xml });


                            counts++;
                        }
                        rdr.Close();
                        if (counts == 0)
                        {
                            Console.WriteLine("SQL: " + sql);
                            logs.Write("No data found.", "");
                        }
                        else
                        {
                            Console.WriteLine("SQL: " + sql);
                            logs.Write(counts.ToString() + " items found.", "");
                        }
                        rdr.Close();
                        cmd.Dispose();
                        return collect;
                    }
                }
            }
            catch (SqlCeException ex)
            {
                logs.Write(ex.Message, ex.StackTrace);
                return null;
            }
        }
        public static SQLUsage.infoSize GetDatabaseItemsCount(SqlCeConnection conn, string sql)
        {
            try
            {
                {
                    SQLUsage.infoSize infoSize = new SQLUsage.infoSize();
                    conn = new SqlCeConnection(conn.ConnectionString);
                    checkCon(conn);
                    cmd = new SqlCeCommand(sql, conn);
                    using (SqlCeDataReader rdr = cmd.ExecuteReader())
                    {
                        int counts = 0;

                        while (rdr.Read())
                        {


                            counts++;
                        }
                        rdr.Close();
                        if (counts == 0)
                        {
                            Console.WriteLine("SQL: " + sql);
                            logs.Write("No data found.", "");
                        }
                        else
                        {
                            Console.WriteLine("SQL: " + sql);
                            logs.Write(counts.ToString() + " items found.", "");
                        }
                        rdr.Close();
                        cmd.Dispose();
                        infoSize.count = counts;
                        return infoSize;
                    }
                }
            }
            catch (SqlCeException ex)
            {
                logs.Write(ex.Message, ex.StackTrace);
                return null;
            }
        }
        public static ObservableCollection<OrdersDB> GetDatabaseRAW(SqlCeConnection conn, string sql)
        {
            try
            {
                {
                    ObservableCollection<OrdersDB> collect = new ObservableCollection<OrdersDB>();
                    conn = new SqlCeConnection(conn.ConnectionString);
                    checkCon(conn);
                    cmd = new SqlCeCommand(sql, conn);
                    using (SqlCeDataReader rdr = cmd.ExecuteReader())
                    {
                        int counts = 0;

                        while (rdr.Read())
                        {
                            String id = rdr["id"] == DBNull.Value ? string.Empty : rdr["id"].ToString();
                            String type = rdr["type"] == DBNull.Value ? string.Empty : rdr["type"].ToString();
                            String xml = rdr["xml"] == DBNull.Value ? string.Empty : rdr["xml"].ToString();

                            collect.Add(new OrdersDB { id = id, type = type, xml = xml });


                            counts++;
                        }
                        rdr.Close();
                        if (counts == 0)
                        {
                            Console.WriteLine("SQL: " + sql);
                            logs.Write("No data found.", "");
                        }
                        else
                        {
                            Console.WriteLine("SQL: " + sql);
                            logs.Write(counts.ToString() + " items found.", "");
                        }
                        rdr.Close();
                        cmd.Dispose();
                        return collect;
                    }
                }
            }
            catch (SqlCeException ex)
            {
                logs.Write(ex.Message, ex.StackTrace);
                return null;
            }
        }

        public static ObservableCollection<UserDB> GetUsers(SqlCeConnection conn, string sql)
        {
            try
            {
                {
                    ObservableCollection<UserDB> collect = new ObservableCollection<UserDB>();
                    conn = new SqlCeConnection(conn.ConnectionString);
                    checkCon(conn);
                    cmd = new SqlCeCommand(sql, conn);
                    using (SqlCeDataReader rdr = cmd.ExecuteReader())
                    {
                        int counts = 0;

                        while (rdr.Read())
                        {

                            String Id = rdr["Id"] == DBNull.Value ? string.Empty : rdr["Id"].ToString();
                            String NameValue = rdr["NameValue"] == DBNull.Value ? string.Empty : rdr["NameValue"].ToString();
                            String Pin = rdr["Pin"] == DBNull.Value ? string.Empty : rdr["Pin"].ToString();
                            String MainRoleId = rdr["MainRoleId"] == DBNull.Value ? string.Empty : rdr["MainRoleId"].ToString();
                            String CardSlip = rdr["CardSlip"] == DBNull.Value ? string.Empty : rdr["CardSlip"].ToString();

                            string MainRoleName = null;
                            try
                            {
                                string roleNameValue = GetDataTable("SELECT NameValue FROM Roles where id like @p0;", conn, MainRoleId);
                                if (roleNameValue.Length > 2)
                                {
                                    MainRoleName = roleNameValue;
                                }
                                else
                                {
                                    MainRoleName = GetDataTable("SELECT NameResourceId FROM Roles where id like @p0;", conn, MainRoleId);
                                }

                            }
                            catch (Exception e)
                            {
                                
                                Console.WriteLine(e.Message + "\r" + e.StackTrace);
                            }

                            collect.Add(new UserDB { Id = Id, NameValue = NameValue, Pin = Pin, MainRoleId = MainRoleId, MainRoleName = MainRoleName, CardSlip = CardSlip });
                            counts++;
                        }
                        rdr.Close();
                        if (counts == 0)
                        {
                            logs.Write("No data found.", "");
                        }
                        else
                        {
                            logs.Write(counts.ToString() + " users found.", "");
                        }
                        rdr.Close();
                        cmd.Dispose();
                        return collect;
                    }
                }
            }
            catch (SqlCeException ex)
            {
                logs.Write(ex.Message, ex.StackTrace);
                return null;
            }
        }

        public static ObservableCollection<OpenForBottling> GetAlcohol(SqlCeConnection conn, string sql)
        {
            try
            {
                {
                    ObservableCollection<OpenForBottling> collect = new ObservableCollection<OpenForBottling>();
                    conn = new SqlCeConnection(conn.ConnectionString);
                    checkCon(conn);
                    cmd = new SqlCeCommand(sql, conn);
                    using (SqlCeDataReader rdr = cmd.ExecuteReader())
                    {
                        int counts = 0;

                        while (rdr.Read())
                        {
                            String Id = rdr["Id"] == DBNull.Value ? string.Empty : rdr["Id"].ToString();

                            String ProductId = rdr["ProductId"] == DBNull.Value ? string.Empty : rdr["ProductId"].ToString();
                            string Name = rdr["Name"] == DBNull.Value ? string.Empty : rdr["Name"].ToString();
                            String ExciseStamp = rdr["ExciseStamp"] == DBNull.Value ? string.Empty : rdr["ExciseStamp"].ToString();
                            String Ean = rdr["Ean"] == DBNull.Value ? string.Empty : rdr["Ean"].ToString();
                            string OpeningDateString = rdr["OpeningDate"] == DBNull.Value ? string.Empty : rdr["OpeningDate"].ToString();
                            String VolumeString = rdr["Volume"] == DBNull.Value ? string.Empty : rdr["Volume"].ToString();
                            String CocktailsVolumeString = rdr["CocktailsVolume"] == DBNull.Value ? string.Empty : rdr["CocktailsVolume"].ToString();
                            String VolumeInClosedOrderString = rdr["VolumeInClosedOrder"] == DBNull.Value ? string.Empty : rdr["VolumeInClosedOrder"].ToString();

                            DateTime OpeningDate = DateTime.MinValue;
                            try
                            {
                                OpeningDate = DateTime.Parse(OpeningDateString);

                            }
                            catch { }

                            double Volume = 0;
                            try
                            {
                                Volume = Double.Parse(VolumeString);

                            }
                            catch { }
                            double CocktailsVolume = 0;
                            try
                            {
                                CocktailsVolume = Double.Parse(CocktailsVolumeString);

                            }
                            catch { }
                            double VolumeInClosedOrder = 0;
                            try
                            {
                                VolumeInClosedOrder = Double.Parse(VolumeInClosedOrderString);

                            }
                            catch { }


                            double total = 0;
                            try
                            {
                                total = CocktailsVolume + VolumeInClosedOrder;
                            }
                            catch
                            {

                            }

                            collect.Add(new OpenForBottling { Id = Id, ProductId = ProductId, Name = Name, ExciseStamp = ExciseStamp, Ean = Ean, OpeningDate = OpeningDate, Volume = Volume, CocktailsVolume = CocktailsVolume, VolumeInClosedOrder = VolumeInClosedOrder, Total = total });
                            SQLUsage.ReadActive(collect[collect.Count - 1], rdr);

                            counts++;
                        }
                        rdr.Close();
                        rdr.Close();
                        cmd.Dispose();
                        {
                            return collect;
                        }
                    }
                }
            }
            catch (SqlCeException ex)
            {
                logs.Write(ex.Message, ex.StackTrace);
                return null;
            }
        }
        public static ObservableCollection<OpenForBottling> GetAlcoholItems(SqlCeConnection conn, string sql)
        {
            try
            {
                {
                    ObservableCollection<OpenForBottling> collect = new ObservableCollection<OpenForBottling>();
                    conn = new SqlCeConnection(conn.ConnectionString);
                    checkCon(conn);
                    cmd = new SqlCeCommand(sql, conn);
                    using (SqlCeDataReader rdr = cmd.ExecuteReader())
                    {
                        int counts = 0;

                        while (rdr.Read())
                        {
                            String ProductId = rdr["ProductId"] == DBNull.Value ? string.Empty : rdr["ProductId"].ToString();
                            string Name = rdr["Name"] == DBNull.Value ? string.Empty : rdr["Name"].ToString();

                            collect.Add(new OpenForBottling { ProductId = ProductId, Name = Name });

                            counts++;
                        }
                        rdr.Close();
                        rdr.Close();
                        cmd.Dispose();
                        {
                            return collect;
                        }
                    }
                }
            }
            catch (SqlCeException ex)
            {
                logs.Write(ex.Message, ex.StackTrace);
                return null;
            }
        }

        public static String RunAndReturn(SqlCeConnection conn, string query)
        {
            string code = null;

            using (SqlCeConnection coonnection = new SqlCeConnection(conn.ConnectionString))
            {
                try
                {
                    SqlCeCommand command = coonnection.CreateCommand();
                    command.CommandText = query;
                    checkCon(coonnection);
                    code = (string)command.ExecuteScalar().ToString();
                }
                finally
                {
                    coonnection.Close();
                }
            }
            return code;
            
        }
        public static String RunRAWAndReturn(SqlCeConnection conn, string query)
        {
            string code = null;

            using (SqlCeConnection coonnection = new SqlCeConnection(conn.ConnectionString))
            {
                try
                {
                    SqlCeCommand command = coonnection.CreateCommand();
                    command.CommandText = query;
                    checkCon(coonnection);
                    code = (string)command.ExecuteNonQuery().ToString();
                }
                finally
                {
                    coonnection.Close();
                }
            }
            return code;

        }


        private static void checkCon(SqlCeConnection conn)
        {
            if (conn.State != ConnectionState.Open)
            {
                conn.Open();
            }

        }

        public static String RunUpdate(SqlCeConnection conn, string query)
        {
            string res = "";
            try
            {
                checkCon(conn);
                res = new SqlCeCommand(query, conn).ExecuteNonQuery().ToString();

            }
            catch (SqlCeException e)
            {
                Console.WriteLine(e.Message);

                return "ERROR: " + e.Message;
            }

            return res;
        }

        public static ObservableCollection<PriceListDB> GetPriceLists(SqlCeConnection conn, string sql, string productId)
        {
            try
            {
                {
                    ObservableCollection<PriceListDB> collect = new ObservableCollection<PriceListDB>();
                    conn = new SqlCeConnection(conn.ConnectionString);
                    checkCon(conn);
                    cmd = new SqlCeCommand(sql, conn);
                    using (SqlCeDataReader rdr = cmd.ExecuteReader())
                    {
                        int counts = 0;

                        while (rdr.Read())
                        {
                            String Id = rdr["Id"] == DBNull.Value ? string.Empty : rdr["Id"].ToString();
                            String Name = rdr["Name"] == DBNull.Value ? string.Empty : rdr["Name"].ToString();
                            String DateFrom = rdr["DateFrom"] == DBNull.Value ? string.Empty : rdr["DateFrom"].ToString();
                            String DateTo = rdr["DateTo"] == DBNull.Value ? string.Empty : rdr["DateTo"].ToString();
                            String IntervalsXml = rdr["IntervalsString"] == DBNull.Value ? string.Empty : rdr["IntervalsString"].ToString();

                            string IsIncludedInMenu = null;

                            try
                            {
                                IsIncludedInMenu = GetDataTable("SELECT IsIncludedInMenu FROM MenuChangeDocumentItems where DocumentId like @p0 and Product like @p1;", conn, Id, productId);

                            }
                            catch (Exception e)
                            {

                                Console.WriteLine(e.Message + "\r" + e.StackTrace);
                            }
                            string Price = null;
                            try
                            {
                                Price = GetDataTable("SELECT Price FROM MenuChangeDocumentItems where DocumentId like @p0 and Product like @p1;", conn, Id, productId);

                            }
                            catch (Exception e)
                            {

                                Console.WriteLine(e.Message + "\r" + e.StackTrace);
                            }

                            List<PricesByCategoriesStringDB> PricesByCategoriesString = new List<PricesByCategoriesStringDB>();
                            try
                            {
                                XmlDocument xmlDoc = helpers.xmlFormat(GetDataTable("SELECT PricesByCategoriesString FROM MenuChangeDocumentItems where DocumentId like @p0 and Product like @p1;", conn, Id, productId));

                                string stages = null;

                                try
                                {
                                    foreach (XmlNode node in xmlDoc.DocumentElement.SelectNodes("/r"))
                                    {
                                        stages = node["xml"].InnerText;
                                    }
                                }
                                catch (Exception excep)
                                {

                                }
                                XmlDocument xmlDoc2 = helpers.xmlFormat(stages);
                                XmlElement root = xmlDoc2.DocumentElement;
                                XmlNodeList nodes = root.SelectNodes("/r/k");
                                var names = new List<string>();
                                var refs = new List<string>();

                                foreach (XmlElement xn in nodes)
                                {
                                    names.Add(xn.InnerText);
                                    XmlDocument xmlDocN = helpers.xmlFormat(GetDataTable("SELECT xml FROM Entities WHERE id like @p0;", conn, xn.InnerText));

                                    try
                                    {
                                        foreach (XmlNode node in xmlDocN.DocumentElement.SelectNodes("/r/name/val"))
                                        {
                                            refs.Add(node.InnerText);
                                        }
                                    }
                                    catch (Exception excep)
                                    {

                                    }


                                }
                                XmlNodeList valNodes = root.SelectNodes("/r/v");
                                var vals = new List<string>();

                                foreach (XmlElement xn in valNodes)
                                {
                                    vals.Add(xn.InnerText);

                                }

                                var sequence = names.Zip(vals, (n, w) => new { Number = n, Word = w });
                                var sequence2 = names.Zip(refs, (n, w) => new { Number = n, Word = w });

                                foreach (var item in sequence)
                                {
                                    string refName = sequence2.Where(x => x.Number == item.Number).First().Word;
                                    PricesByCategoriesString.Add(new PricesByCategoriesStringDB { id = item.Number, price = item.Word, name = refName });
                                }

                            }
                            catch (Exception eq)
                            {

                                Console.WriteLine(eq.Message + "\r" + eq.StackTrace);
                            }

                            CategoriesWithNonBaseMenuInclusionStringDB CategoriesWithNonBaseMenuInclusionString = new CategoriesWithNonBaseMenuInclusionStringDB();
                            try
                            {
                                XmlDocument xmlDoc = helpers.xmlFormat(GetDataTable("SELECT CategoriesWithNonBaseMenuInclusionString FROM MenuChangeDocumentItems where DocumentId like @p0 and Product like @p1;", conn, Id, productId));

                                string stages = null;

                                try
                                {
                                    foreach (XmlNode node in xmlDoc.DocumentElement.SelectNodes("/r"))
                                    {
                                        stages = node["xml"].InnerText;
                                    }
                                }
                                catch (Exception excep)
                                {

                                }
                                XmlDocument xmlDoc2 = helpers.xmlFormat(stages);
                                XmlElement root = xmlDoc2.DocumentElement;
                                XmlNodeList nodes = root.SelectNodes("/r/i");

                                var names = new List<string>();

                                foreach (XmlElement xn in nodes)
                                {
                                    names.Add(xn.InnerText);
                                }
                                CategoriesWithNonBaseMenuInclusionString.id = names;
                            }
                            catch (Exception eq)
                            {

                                Console.WriteLine(eq.Message + "\r" + eq.StackTrace);
                            }

                            PriceListsIntervalsDB IntervalsString = new PriceListsIntervalsDB();
                            try
                            {
                                PriceListsIntervalsDB intervalsString = new PriceListsIntervalsDB();
                                XmlDocument xmlDoc = helpers.xmlFormat(IntervalsXml);

                                string stages = null;

                                try
                                {
                                    foreach (XmlNode node in xmlDoc.DocumentElement.SelectNodes("/r"))
                                    {
                                        stages = node["xml"].InnerText;
                                    }
                                }
                                catch (Exception excep)
                                {

                                }
                                XmlDocument xmlDoc2 = helpers.xmlFormat(stages);
                                XmlElement root = xmlDoc2.DocumentElement;
                                try
                                {
                                    foreach (XmlNode node in root.SelectNodes("/r/k"))
                                    {
                                        intervalsString.from = node["from"].InnerText;
                                        intervalsString.to = node["to"].InnerText;
                                    }
                                }
                                catch (Exception excep)
                                {

                                }

                                XmlNodeList nodes = root.SelectNodes("/r/v/i");

                                var names = new List<string>();

                                foreach (XmlElement xn in nodes)
                                {
                                    names.Add(xn.InnerText);
                                }

                                intervalsString.days = names;

                                IntervalsString = intervalsString;

                            }
                            catch (Exception eq)
                            {

                                Console.WriteLine(eq.Message + "\r" + eq.StackTrace);
                            }

                            collect.Add(new PriceListDB
                            {
                                Id = Id,
                                Name = Name,
                                DateFrom = DateFrom,
                                DateTo = DateTo,
                                Price = Price,
                                IsIncludedInMenu = IsIncludedInMenu,
                                PricesByCategoriesString = PricesByCategoriesString,
                                CategoriesWithNonBaseMenuInclusionString = CategoriesWithNonBaseMenuInclusionString,
                                IntervalsString = IntervalsString,

                            });

                            counts++;
                        }
                        rdr.Close();
                        if (counts == 0)
                        {
                            logs.Write("No data found.", "");
                        }
                        else
                        {
                            logs.Write(counts.ToString() + " prices found.", "");
                        }
                        rdr.Close();
                        cmd.Dispose();
                        return collect;
                    }
                }
            }
            catch (SqlCeException ex)
            {
                logs.Write(ex.Message, ex.StackTrace);
                return null;
            }
        }

        public static ObservableCollection<productDB> GetDatabaseProducts(SqlCeConnection conn, string sql, progressChange progressList, bool loadItemCode)
        {
            try
            {
                {
                    IProgress<int> chunkProgress = progressList.max;
                    IProgress<int> progress = progressList.progress;
                    IProgress<String> progressName = progressList.name;
                    ObservableCollection<productDB> collect = new ObservableCollection<productDB>();
                    conn = new SqlCeConnection(conn.ConnectionString);
                    checkCon(conn);
                    cmd = new SqlCeCommand(sql, conn);
                    using (SqlCeDataReader rdr = cmd.ExecuteReader())
                    {
                        int counts = 0;
                        int counterProgress = 0;
                        string sqlCount = "select count(*) from Products;";
                        int count = int.Parse(RunAndReturn(conn, sqlCount));
                        chunkProgress.Report(count);
                        while (rdr.Read())
                        {
                            String Id = rdr["Id"] == DBNull.Value ? string.Empty : rdr["Id"].ToString();
                            String Revision = rdr["Revision"] == DBNull.Value ? string.Empty : rdr["Revision"].ToString();
                            String Deleted = rdr["Deleted"] == DBNull.Value ? string.Empty : rdr["Deleted"].ToString();
                            String NameValue = rdr["NameValue"] == DBNull.Value ? string.Empty : rdr["NameValue"].ToString();
                            String NameResourceId = rdr["NameResourceId"] == DBNull.Value ? string.Empty : rdr["NameResourceId"].ToString();
                            String ParentId = rdr["ParentId"] == DBNull.Value ? string.Empty : rdr["ParentId"].ToString();
                            String Color = rdr["Color"] == DBNull.Value ? string.Empty : rdr["Color"].ToString();
                            String FontColor = rdr["FontColor"] == DBNull.Value ? string.Empty : rdr["FontColor"].ToString();
                            String Position = rdr["Position"] == DBNull.Value ? string.Empty : rdr["Position"].ToString();
                            String Num = rdr["Num"] == DBNull.Value ? string.Empty : rdr["Num"].ToString();
                            String ImageId = rdr["ImageId"] == DBNull.Value ? string.Empty : rdr["ImageId"].ToString();
                            String FastCode = rdr["FastCode"] == DBNull.Value ? string.Empty : rdr["FastCode"].ToString();
                            String PrechequePrintable = rdr["PrechequePrintable"] == DBNull.Value ? string.Empty : rdr["PrechequePrintable"].ToString();
                            String ChequePrintable = rdr["ChequePrintable"] == DBNull.Value ? string.Empty : rdr["ChequePrintable"].ToString();
                            String Type = rdr["Type"] == DBNull.Value ? string.Empty : rdr["Type"].ToString();
                            String ItemCategory = rdr["ItemCategory"] == DBNull.Value ? string.Empty : rdr["ItemCategory"].ToString();
                            String TransferType = rdr["TransferType"] == DBNull.Value ? string.Empty : rdr["TransferType"].ToString();
                            String TaxCategory = rdr["TaxCategory"] == DBNull.Value ? string.Empty : rdr["TaxCategory"].ToString();
                            String CookingPlaceType = rdr["CookingPlaceType"] == DBNull.Value ? string.Empty : rdr["CookingPlaceType"].ToString();
                            String CookWithMainDish = rdr["CookWithMainDish"] == DBNull.Value ? string.Empty : rdr["CookWithMainDish"].ToString();
                            String Category = rdr["Category"] == DBNull.Value ? string.Empty : rdr["Category"].ToString();
                            String UseBalanceForSell = rdr["UseBalanceForSell"] == DBNull.Value ? string.Empty : rdr["UseBalanceForSell"].ToString();
                            String UseBalanceForInventory = rdr["UseBalanceForInventory"] == DBNull.Value ? string.Empty : rdr["UseBalanceForInventory"].ToString();
                            String MeasuringUnit = rdr["MeasuringUnit"] == DBNull.Value ? string.Empty : rdr["MeasuringUnit"].ToString();
                            String ExpirationTime = rdr["ExpirationTime"] == DBNull.Value ? string.Empty : rdr["ExpirationTime"].ToString();
                            String Description = rdr["Description"] == DBNull.Value ? string.Empty : rdr["Description"].ToString();
                            String PrintOnAdd = rdr["PrintOnAdd"] == DBNull.Value ? string.Empty : rdr["PrintOnAdd"].ToString();
                            String FullName = rdr["FullName"] == DBNull.Value ? string.Empty : rdr["FullName"].ToString();
                            String FullNameEnglish = rdr["FullNameEnglish"] == DBNull.Value ? string.Empty : rdr["FullNameEnglish"].ToString();
                            String DescriptionEnglish = rdr["DescriptionEnglish"] == DBNull.Value ? string.Empty : rdr["DescriptionEnglish"].ToString();
                            String KitchenName = rdr["KitchenName"] == DBNull.Value ? string.Empty : rdr["KitchenName"].ToString();
                            String AmountIndependentOfParentAmount = rdr["AmountIndependentOfParentAmount"] == DBNull.Value ? string.Empty : rdr["AmountIndependentOfParentAmount"].ToString();
                            String AccountingCategory = rdr["AccountingCategory"] == DBNull.Value ? string.Empty : rdr["AccountingCategory"].ToString();
                            String SalePrice = rdr["SalePrice"] == DBNull.Value ? string.Empty : rdr["SalePrice"].ToString();
                            String CanSetOpenPrice = rdr["CanSetOpenPrice"] == DBNull.Value ? string.Empty : rdr["CanSetOpenPrice"].ToString();
                            String DefaultCourse = rdr["DefaultCourse"] == DBNull.Value ? string.Empty : rdr["DefaultCourse"].ToString();
                            String OuterEconomicActivityNomenclatureCode = rdr["OuterEconomicActivityNomenclatureCode"] == DBNull.Value ? string.Empty : rdr["OuterEconomicActivityNomenclatureCode"].ToString();
                            String CanChangeCookedDishAmount = rdr["CanChangeCookedDishAmount"] == DBNull.Value ? string.Empty : rdr["CanChangeCookedDishAmount"].ToString();
                            String IsIncludedInMenuDefault = rdr["IsIncludedInMenuDefault"] == DBNull.Value ? string.Empty : rdr["IsIncludedInMenuDefault"].ToString();
                            String IsFlyerProgram = rdr["IsFlyerProgram"] == DBNull.Value ? string.Empty : rdr["IsFlyerProgram"].ToString();
                            String IsForPurchase = rdr["IsForPurchase"] == DBNull.Value ? string.Empty : rdr["IsForPurchase"].ToString();
                            String InvoiceSupplier = rdr["InvoiceSupplier"] == DBNull.Value ? string.Empty : rdr["InvoiceSupplier"].ToString();
                            String UnitWeight = rdr["UnitWeight"] == DBNull.Value ? string.Empty : rdr["UnitWeight"].ToString();
                            String IsCalculatedUnitWeight = rdr["IsCalculatedUnitWeight"] == DBNull.Value ? string.Empty : rdr["IsCalculatedUnitWeight"].ToString();
                            String Scale = rdr["Scale"] == DBNull.Value ? string.Empty : rdr["Scale"].ToString();
                            String ModifierSchema = rdr["ModifierSchema"] == DBNull.Value ? string.Empty : rdr["ModifierSchema"].ToString();

                            collect.Add(new productDB
                            {
                                Id = Id,
                                Revision = Revision,
                                Deleted = Deleted,
                                NameValue = NameValue,
                                NameResourceId = NameResourceId,
                                ParentId = ParentId,
                                Color = Color,
                                FontColor = FontColor,
                                Position = Position,
                                Num = Num,
                                itemCode = ProductInfo.getItemCode(Id, loadItemCode),
                                ImageId = ImageId,
                                FastCode = FastCode,
                                PrechequePrintable = PrechequePrintable,
                                ChequePrintable = ChequePrintable,
                                Type = Type,
                                ItemCategory = ItemCategory,
                                TransferType = TransferType,
                                TaxCategory = TaxCategory,
                                CookingPlaceType = CookingPlaceType,
                                CookWithMainDish = CookWithMainDish,
                                Category = Category,
                                UseBalanceForSell = UseBalanceForSell,
                                UseBalanceForInventory = UseBalanceForInventory,
                                MeasuringUnit = MeasuringUnit,
                                ExpirationTime = ExpirationTime,
                                Description = Description,
                                PrintOnAdd = PrintOnAdd,
                                FullName = FullName,
                                FullNameEnglish = FullNameEnglish,
                                DescriptionEnglish = DescriptionEnglish,
                                KitchenName = KitchenName,
                                AmountIndependentOfParentAmount = AmountIndependentOfParentAmount,
                                AccountingCategory = AccountingCategory,
                                SalePrice = SalePrice,
                                CanSetOpenPrice = CanSetOpenPrice,
                                DefaultCourse = DefaultCourse,
                                OuterEconomicActivityNomenclatureCode = OuterEconomicActivityNomenclatureCode,
                                CanChangeCookedDishAmount = CanChangeCookedDishAmount,
                                IsIncludedInMenuDefault = IsIncludedInMenuDefault,
                                IsFlyerProgram = IsFlyerProgram,
                                IsForPurchase = IsForPurchase,
                                InvoiceSupplier = InvoiceSupplier,
                                UnitWeight = UnitWeight,
                                IsCalculatedUnitWeight = IsCalculatedUnitWeight,
                                Scale = Scale,
                                ModifierSchema = ModifierSchema,
                            });

                            counts++;
                            counterProgress++;
                            if (counterProgress == 100)
                            {
                                progressName.Report(counts.ToString() + " of " + count.ToString());
                                progress.Report(counts);
                                counterProgress = 0;
                            }
                        }
                        rdr.Close();

                        if (counts == 0)
                        {
                            logs.Write("No data found.", "");
                        }
                        else
                        {
                            logs.Write("Found " + collect.Count().ToString() + " products", "");
                        }

                        rdr.Close();
                        cmd.Dispose();
                        return collect;

                    }
                }

            }
            catch (SqlCeException ex)
            {
                logs.Write(ex.Message, ex.StackTrace);
                return null;
            }
        }

    }

}
