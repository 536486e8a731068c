using System;
using System.Data.SQLite;
using System.Data.SqlServerCe;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml;
using OrderCheck.Methods;
using OrderCheck.Methods.mainPageMethods;
using OrderCheck.Res;
using Xunit;

namespace OrderCheck.Tests
{
    public class MainPageTests
    {
        [Fact]
        public void OpeningADbFileGivesAnOpenSQLiteConnection()
        {
            using (var db = new TestDb())
            {
                var connection = db.Open();
                Assert.False(connection.sqlCe);
                Assert.IsType<SQLiteConnection>(connection.dbConnection);
                Assert.Equal(System.Data.ConnectionState.Open, connection.dbConnection.State);
            }
        }

        [Fact]
        public void AnSdfFileGoesThroughTheSqlCeBranch()
        {
            using (var db = new TestDb(".sdf"))
            {
                db.Run("INSERT INTO FrontEntities VALUES ('o1', 'Resto.CashServer.Data.Orders.CommonOrder', '<r/>')");
                var connection = db.Open();
                Assert.True(connection.sqlCe);
                Assert.IsType<SqlCeConnection>(connection.dbConnection);
                Assert.Equal("Orders.CommonOrder", SQLUsage.GetDatabase("SELECT * FROM FrontEntities", connection).Single().type);
                Assert.Equal("Resto.CashServer.Data.Orders.CommonOrder", SQLUsage.GetDatabaseRAW("SELECT * FROM FrontEntities", connection).Single().type);
            }
        }

        [Fact]
        public void CafeSessionsAreReadWithTheirRegisterAndCashier()
        {
            using (var db = new TestDb())
            {
                db.Run("INSERT INTO FrontEntities VALUES ('s1', 'Resto.CashServer.Data.CafeSession', '<r><id>s1</id><cashRegister>cr1</cashRegister><number>7</number><openDate>2024-02-01T10:00:00</openDate></r>')");
                db.Run("INSERT INTO FrontEntities VALUES ('cs', 'Resto.CashServer.Data.CafeSessions', '<r><cafeSessionsWithCashier><k>cr1</k><v><selectedCashier>Ivan</selectedCashier></v></cafeSessionsWithCashier></r>')");
                db.Run("INSERT INTO Entities VALUES ('cr1', 'Resto.CashServer.Data.CashRegister', '<r><id>cr1</id><ofdProtocolVersion>1.2</ofdProtocolVersion><name><val>Kassa 1</val></name></r>')");

                Search.FindAllCashRegistersInDatabase(db.Open());

                var session = VM._dataContext.cafeSessions.Single();
                Assert.Equal("7", session.Number);
                Assert.Equal("2024-02-01", session.openDate);
                Assert.Equal("1.2", session.ffd);
                Assert.Equal("Kassa 1", session.name);
                Assert.Equal("s1", session.cafeSessionId);
                Assert.Equal(string.Format(VM._dataContext.lang.cash_CashierSet, "Ivan"), session.CashierMode);
            }
        }

        [Fact]
        public void OrderDetailsNameTheWaiterDishPaymentAndDiscount()
        {
            var culture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("ru-RU");
            try
            {
                using (var db = new TestDb())
                {
                    db.Run("INSERT INTO Users VALUES ('w1', 'Anna')");
                    db.Run("INSERT INTO Products VALUES ('d1', 'Soup', 'DISH')");
                    db.Run("INSERT INTO Entities VALUES ('cash', 'PaymentType', '<r><name><val>Cash</val></name></r>')");
                    db.Run("INSERT INTO Entities VALUES ('disc', 'DiscountType', '<r><name><val>Happy hour</val></name></r>')");
                    var connection = db.Open();
                    var order = helper.fromXML("<r><payments><i><prepay>true</prepay><sum>150</sum><baseType>cash</baseType></i></payments>" +
                        "<discounts><fixedAppliedDiscounts><i><discount><type>disc</type></discount><discountSums><v>12.5</v></discountSums></i></fixedAppliedDiscounts></discounts></r>");

                    Assert.Equal("Anna", Search.checkWaiterName(connection, "w1"));
                    Assert.Equal("Soup", Search.checkName(connection, "d1"));
                    Assert.Equal("DISH", Search.checkType(connection, "d1"));
                    Assert.Equal("Cash", helper.getXML("SELECT Xml FROM Entities WHERE id = 'cash'", connection).SelectSingleNode("/r/name/val").InnerText);

                    VM._dataContext.orderInfo = "";
                    Search.getPaymentsInfo(order, order.SelectNodes("/r"), connection);
                    Search.getDiscountsInfo(order, connection);
                    var lang = VM._dataContext.lang;
                    Assert.Contains($"{lang.name}: Cash | {lang.isPrepay}: true | {lang.sum}: 150", VM._dataContext.orderInfo);
                    Assert.Contains($"Happy hour ({lang.discount}): 12,5", VM._dataContext.orderInfo);

                    VM._dataContext.orderInfo = "";
                    Search.getDiscountsInfo(helper.fromXML("<r><discounts><fixedAppliedDiscounts><i><discount><type>disc</type></discount><discountSums><v>12.5</v><v>-2</v></discountSums></i></fixedAppliedDiscounts></discounts></r>"), connection);
                    Assert.Contains($"Happy hour ({lang.discount}): 10,5", VM._dataContext.orderInfo);
                }
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Theory]
        [InlineData(".db")]
        [InlineData(".sdf")]
        public async System.Threading.Tasks.Task SqlUsageKeepsItsRulesOnBothEngines(string extension)
        {
            using (var db = new TestDb(extension))
            {
                db.Run("INSERT INTO Users VALUES ('u1', 'Anna')");
                db.Run("INSERT INTO Users VALUES ('u2', 'Boris')");
                var connection = db.Open();

                Assert.Equal("Boris", SQLUsage.GetDataTable("SELECT Id, NameValue FROM Users ORDER BY Id", connection));
                Assert.Null(SQLUsage.GetDataTable("SELECT NameValue FROM Users WHERE Id = 'none'", connection));
                Assert.Null(SQLUsage.GetDataTable("SELECT Nope FROM Users", connection));
                Assert.Equal(new[] { "u1;Anna", "u2;Boris" }, SQLUsage.GetDataTables("SELECT Id, NameValue FROM Users ORDER BY Id", connection));
                Assert.Null(SQLUsage.GetDataTables("SELECT Nope FROM Users", connection));
                Assert.Equal("u1", SQLUsage.getText("SELECT Id, NameValue FROM Users ORDER BY Id", connection));
                Assert.Null(SQLUsage.getText("SELECT Id FROM Users WHERE Id = 'none'", connection));
                Assert.Equal("2", SQLUsage.RunAndReturn("SELECT count(*) FROM Users", connection));
                Assert.Equal("2", SQLUsage.RunRawAndReturn("UPDATE Users SET NameValue = 'X'", connection));
                Assert.Equal("1", SQLUsage.RunUpdate("DELETE FROM Users WHERE Id = 'u1'", connection));
                Assert.StartsWith("ERROR: ", SQLUsage.RunUpdate("DELETE FROM Nowhere", connection));
                Assert.Equal(1, (await SQLUsage.PullData("SELECT * FROM Users", connection)).Rows.Count);
                Assert.Null(await SQLUsage.PullData("SELECT * FROM Nowhere", connection));
            }
        }

        [Fact]
        public void PrettyXmlIndentsAndLeavesBrokenXmlAsItIs()
        {
            Assert.Equal("<r>\r\n  <a>1</a>\r\n</r>".Replace("\r\n", Environment.NewLine), helpers.ToPrettyXml("<r><a>1</a></r>"));
            Assert.Equal("<r><a>", helpers.ToPrettyXml("<r><a>"));
        }

        [Fact]
        public void TheLanguageComesFromTheConfigAndAnUnknownOneIsSavedAsEnglish()
        {
            using (var db = new TestDb())
            {
                string file = Path.Combine(db.Folder, "orderCheck", "config.json");
                config.frontPath = null;
                config.readConfig();
                Assert.Contains(@"\braratro\braratroRMS\Front.Net\", config.frontPath);

                Directory.CreateDirectory(Path.GetDirectoryName(file));
                File.WriteAllText(file, "{\"lang\":\"ru\",\"frontPath\":\"C:\\\\front\\\\\",\"uid\":\"u\"}");
                config.readConfig();
                Assert.Equal(language.RU_ru.lang().language, VM._dataContext.lang.language);
                Assert.Equal(@"C:\front\", config.frontPath);

                File.WriteAllText(file, "{\"lang\":\"de\",\"frontPath\":\"C:\\\\front\\\\\",\"uid\":\"u\"}");
                config.readConfig();
                Assert.Equal(language.EN_us.lang().language, VM._dataContext.lang.language);
                Assert.Contains("\"lang\":\"en\"", File.ReadAllText(file));
            }
        }

        [Fact]
        public void LogsGoToTheScreenAndTheDailyFile()
        {
            using (var db = new TestDb())
            {
                logs.Write("hello log", "");
                Assert.Contains("hello log", VM._dataContext.uLogs);
                string file = Path.Combine(db.Folder, "orderCheck", "Logs", "full" + DateTime.Now.ToString("_ddMMyy") + ".log");
                Assert.Contains("hello log", File.ReadAllText(file));
            }
        }

        [Fact]
        public void NamesWithoutAListStayAsTheyAre()
        {
            braratroNames.getName();
            Assert.Equal("Bar", braratroNames.getName("Bar"));
        }
    }
}
