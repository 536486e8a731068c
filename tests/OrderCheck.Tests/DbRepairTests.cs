using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml.Linq;
using OrderCheck.DataBaseSyncCS;
using OrderCheck.Windows.diagnostic.dbFixScripts;
using OrderCheck.Windows.diagnostic.dbFixScripts.frontToolsMethods;
using Xunit;


namespace OrderCheck.Tests
{
    public class DbRepairTests
    {
        private const string Kitchen = "Resto.CashServer.Data.Kitchen.KitchenOrder";
        private const string Order = "Resto.CashServer.Data.Orders.CommonOrder";

        [Fact]
        public void DuplicateKitchenOrdersOfOneBaseOrderAreDeletedButOne()
        {
            using (var db = new TestDb())
            {
                db.Run("INSERT INTO FrontEntities VALUES ('k1', @p0, '<r><baseOrderId>AB</baseOrderId></r>')", Kitchen);
                db.Run("INSERT INTO FrontEntities VALUES ('k2', @p0, '<r><baseOrderId>ab</baseOrderId></r>')", Kitchen);
                db.Run("INSERT INTO FrontEntities VALUES ('k3', @p0, '<r><baseOrderId>ab</baseOrderId></r>')", Kitchen);
                db.Run("INSERT INTO FrontEntities VALUES ('k4', @p0, '<r><baseOrderId>cd</baseOrderId></r>')", Kitchen);
                db.Run("INSERT INTO FrontEntities VALUES ('k5', @p0, '<r><broken')", Kitchen);
                var connection = db.Open();

                Assert.Equal(2, kitchenOrderFix.RemoveDuplicateKitchenOrders(connection.dbConnection));
                Assert.Equal("3", SQLUsage.RunAndReturn("SELECT count(*) FROM FrontEntities", connection));
                Assert.Equal("k4", SQLUsage.RunAndReturn("SELECT Id FROM FrontEntities WHERE Xml LIKE '%cd%'", connection));
            }
        }

        [Fact]
        public void AnItemIdSharedByTwoOpenOrdersIsRenewedInTheSecondAndItsKitchenOrdersGo()
        {
            using (var db = new TestDb())
            {
                db.Run("INSERT INTO FrontEntities VALUES ('o1', @p0, '<r><sessionId>s</sessionId><status>NEW</status><items><i eid=\"AAA\"/></items></r>')", Order);
                db.Run("INSERT INTO FrontEntities VALUES ('o2', @p0, '<r><sessionId>s</sessionId><status>BILL</status><items><i eid=\"aaa\"/><i eid=\"bbb\"/></items></r>')", Order);
                db.Run("INSERT INTO FrontEntities VALUES ('o3', @p0, '<r><sessionId>s</sessionId><status>CLOSED</status><items><i eid=\"bbb\"/></items></r>')", Order);
                db.Run("INSERT INTO FrontEntities VALUES ('o4', @p0, '<r><sessionId>s</sessionId><status>NEW</status><items><i eid=\"ccc\"/><i eid=\"ccc\"/></items></r>')", Order);
                db.Run("INSERT INTO FrontEntities VALUES ('k1', @p0, '<r><item>aaa</item></r>')", Kitchen);
                db.Run("INSERT INTO FrontEntities VALUES ('k2', @p0, '<r><item>ccc</item></r>')", Kitchen);
                var connection = db.Open();

                Assert.Equal(1, dbFixKitchenDublicates.FixDuplicateOrderItems(connection.dbConnection));
                Assert.Null(SQLUsage.RunAndReturn("SELECT Id FROM FrontEntities WHERE Id = 'k1'", connection));
                Assert.Equal("k2", SQLUsage.RunAndReturn("SELECT Id FROM FrontEntities WHERE Id = 'k2'", connection));
                string changed = SQLUsage.RunAndReturn("SELECT Xml FROM FrontEntities WHERE Id = 'o2'", connection);
                string renewed = XElement.Parse(changed).Descendants("i").First().Attribute("eid").Value;
                Assert.NotEqual("aaa", renewed.ToLower());
                Assert.Contains("bbb", changed);
                Assert.Contains("AAA", SQLUsage.RunAndReturn("SELECT Xml FROM FrontEntities WHERE Id = 'o1'", connection));
            }
        }

        [Fact]
        public void BanquetsComeFromTheBackupOfTheSameCafeWithAllTheirTables()
        {
            using (var backup = new TestDb())
            using (var current = new TestDb())
            {
                foreach (var db in new[] { backup, current })
                {
                    db.Run("CREATE TABLE Reserves (Id TEXT, OrderId TEXT, Number INTEGER); CREATE TABLE ReservesTables (ReserveId TEXT, TableId TEXT);");
                }
                backup.Run("INSERT INTO Entities VALUES ('cafe1', 'Resto.CashServer.Data.CafeSetup', '<r/>')");
                backup.Run("INSERT INTO Reserves VALUES ('r1', 'o1', 5)");
                backup.Run("INSERT INTO ReservesTables VALUES ('r1', 't1'), ('r1', 't2')");
                backup.Run("INSERT INTO FrontEntities VALUES ('o1', @p0, '<r><reserveId>r1</reserveId></r>'), ('o2', @p0, '<r/>')", Order);
                current.Run("INSERT INTO Entities VALUES ('cafe2', 'Resto.CashServer.Data.CafeSetup', '<r/>')");
                current.Run("INSERT INTO Reserves VALUES ('r1', 'o1', 4)");
                current.Run("INSERT INTO ReservesTables VALUES ('r1', 't1')");

                fixReservesNew.start(current.DbPath, backup.DbPath);
                Assert.Equal("4", SQLUsage.RunAndReturn("SELECT Number FROM Reserves", current.Open()));

                current.Run("UPDATE Entities SET Id = 'cafe1'");
                fixReservesNew.start(current.DbPath, backup.DbPath);
                var connection = current.Open();
                Assert.Equal("5", SQLUsage.RunAndReturn("SELECT Number FROM Reserves", connection));
                Assert.Equal(new[] { "r1;t1", "r1;t2" }, SQLUsage.GetDataTables("SELECT * FROM ReservesTables ORDER BY TableId", connection));
                Assert.Equal("o1", SQLUsage.RunAndReturn("SELECT group_concat(Id) FROM FrontEntities", connection));
            }
        }

        [Fact]
        public void AnOlderBanquetTransferThatFailsPartwayLeavesTheCurrentCopyAsItWas()
        {
            using (var backup = new TestDb())
            using (var current = new TestDb())
            {
                backup.Run("CREATE TABLE Reserves (Id TEXT, OrderId TEXT, Number INTEGER); CREATE TABLE ReservesTables (ReserveId TEXT, TableId TEXT, Seat TEXT);");
                current.Run("CREATE TABLE Reserves (Id TEXT, OrderId TEXT, Number INTEGER); CREATE TABLE ReservesTables (ReserveId TEXT, TableId TEXT);");
                backup.Run("INSERT INTO Reserves VALUES ('r1', 'o1', 5); INSERT INTO ReservesTables VALUES ('r1', 't1', 's')");
                backup.Run("INSERT INTO FrontEntities VALUES ('o1', @p0, '<r><reserveId>r1</reserveId></r>')", Order);
                current.Run("INSERT INTO Reserves VALUES ('r1', 'o1', 4); INSERT INTO ReservesTables VALUES ('r1', 't1')");

                Assert.ThrowsAny<System.Exception>(() => fixReservesV2.start(current.DbPath, backup.DbPath));
                var connection = current.Open();
                Assert.Equal("4", SQLUsage.RunAndReturn("SELECT Number FROM Reserves", connection));
                Assert.Equal(new[] { "r1;t1" }, SQLUsage.GetDataTables("SELECT * FROM ReservesTables", connection));
            }
        }

        [Fact]
        public void SyncBringsMissingRowsAndReplacesHeldOnesOnlyWhenAsked()
        {
            using (var first = new TestDb())
            using (var second = new TestDb())
            {
                first.Run("INSERT INTO FrontEntities VALUES ('a', 'T', '<r>new</r>'), ('b', 'T', '<r>changed</r>')");
                second.Run("INSERT INTO FrontEntities VALUES ('b', 'T', '<r>old</r>'), ('c', 'T', '<r>own</r>')");
                first.Run("CREATE TABLE ReservesTables (ReserveId TEXT, TableId TEXT, Seat TEXT); INSERT INTO ReservesTables VALUES ('r1', 't1', NULL)");
                second.Run("CREATE TABLE ReservesTables (ReserveId TEXT, TableId TEXT, Seat TEXT)");
                string firstString = "Data Source=" + first.DbPath + ";Version=3;", secondString = "Data Source=" + second.DbPath + ";Version=3;";
                string rows() => string.Join(",", SQLUsage.GetDataTables("SELECT Id, Xml FROM FrontEntities ORDER BY Id", second.Open()));
                string links() => string.Join(",", SQLUsage.GetDataTables("SELECT ReserveId, TableId FROM ReservesTables", second.Open()));

                new SQLiteSyncer().SyncDatabases(firstString, secondString, false);
                Assert.Equal("a;<r>new</r>,b;<r>old</r>,c;<r>own</r>", rows());
                Assert.Equal("r1;t1", links());

                new SQLiteSyncer().SyncDatabases(firstString, secondString, true);
                Assert.Equal("a;<r>new</r>,b;<r>changed</r>,c;<r>own</r>", rows());
                Assert.Equal("r1;t1", links());
            }
        }

        [Fact]
        public void DatabaseKindIsToldByTheFileNotItsName()
        {
            using (var sdf = new TestDb(".sdf"))
            {
                Assert.Equal(FrontSQL.DatabaseType.SQLite, FrontSQL.IdentifyDatabase(sdf.DbPath));
                string other = Path.Combine(sdf.Folder, "other.db");
                File.WriteAllBytes(other, new byte[4096]);
                Assert.Equal(FrontSQL.DatabaseType.SqlCe, FrontSQL.IdentifyDatabase(other));
            }
        }

        private const string Task = "<ChequeTask><orderId>ORD-1</orderId><deviceId>dev1</deviceId><cashPayment>100.50</cashPayment><sales><i><taxId>2</taxId></i><i/></sales></ChequeTask>";

        [Fact]
        public void LongRunningOperationIsBuiltFromTheTaskAndResult()
        {
            var culture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("ru-RU");
            try
            {
                string xml = OperationBuilder.CreateLongRunningOperation("log: <r><id>ord-1</id><localRevision>7</localRevision></r>.", Task,
                    "<CashRegisterResult><cashSum>1000.50</cashSum><saleNumber>12</saleNumber><chequeVatTotalizers/></CashRegisterResult>", "op1");

                var operation = XElement.Parse(xml);
                Assert.Equal("op1", operation.Attribute("eid").Value);
                Assert.Equal("ord-1", operation.Element("orderId").Value);
                Assert.Equal("dev1", operation.Element("cashRegisterId").Value);
                Assert.Equal("FiscalizedBeforePaymentFull", operation.Element("operationType").Value);
                var verifier = operation.Element("defaultVerifierData");
                Assert.Equal("11", verifier.Element("fnDocumentNumber").Value);
                Assert.Equal("900", verifier.Element("cashSumBefore").Value);
                Assert.Equal("1000.50", verifier.Element("cashSumAfter").Value);
                Assert.Equal(new[] { "2", "6" }, operation.Element("result").Element("chequeVatTotalizers").Elements("i").Select(i => i.Element("taxId").Value));
                Assert.Equal("ORD-1", operation.Element("task").Element("orderId").Value);
                Assert.Equal("7", operation.Element("localRevision").Value);
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Fact]
        public void LongRunningOperationIsAnErrorForAnotherOrderOrBrokenXml()
        {
            string result = "<CashRegisterResult><cashSum>1</cashSum></CashRegisterResult>";
            Assert.Equal("ERROR", OperationBuilder.CreateLongRunningOperation("<r><id>ord-2</id></r>", Task, result, "op1"));
            Assert.StartsWith("ERROR", OperationBuilder.CreateLongRunningOperation("<r><id>ord-1</id></r>", "<ChequeTask><orderId>", result, "op1"));
        }
    }
}
