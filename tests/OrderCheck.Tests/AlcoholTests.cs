using System;
using System.Globalization;
using System.Linq;
using System.Threading;
using OrderCheck.Methods.mainPageMethods;
using Xunit;


namespace OrderCheck.Tests
{
    public class AlcoholTests
    {
        const string Bottles = "CREATE TABLE OpenForBottling (Id TEXT, ProductId TEXT, Name TEXT, ExciseStamp TEXT, Ean TEXT, OpeningDate DATETIME, " +
            "Volume REAL, CocktailsVolume REAL, VolumeInClosedOrder REAL, IsActiveInUtm BIT, IsActiveInFront BIT)";

        [Theory, InlineData(".db"), InlineData(".sdf")]
        public void OpenedBottlesGiveProductsStampTotalsAndDeleteTheWrittenOffOnes(string extension)
        {
            using (var db = new TestDb(extension))
            {
                db.Run(Bottles);
                db.Run("INSERT INTO OpenForBottling VALUES ('b1', 'p1', 'Vodka', 'AAA', '', '2024-03-01 12:00:00', 0.5, 0.25, 0.25, 1, 1)");
                db.Run("INSERT INTO OpenForBottling VALUES ('b2', 'p1', 'Vodka', 'BBB', '', '2024-03-02 12:00:00', 0.7, 0.25, 0, 1, 1)");
                db.Run("INSERT INTO OpenForBottling VALUES ('b3', 'p2', 'Rum', 'CCC', '', '2024-03-02 12:00:00', 0.7, 0, 0, 1, 1)");
                var connection = db.Open();

                var products = SQLUsage.GetAlcoholItems("SELECT Name, ProductId FROM OpenForBottling GROUP BY Name, ProductId", connection);
                Assert.Equal(new[] { "p1", "p2" }, products.Select(p => p.ProductId).OrderBy(p => p));
                var stamps = SQLUsage.GetAlcohol("SELECT * FROM OpenForBottling WHERE ProductId like 'p1';", connection);
                Assert.Equal(new[] { 0.5, 0.25 }, stamps.Select(x => x.Total));
                Assert.Equal(new DateTime(2024, 3, 1, 12, 0, 0), stamps[0].OpeningDate);

                foreach (var x in stamps.Where(x => x.Total == x.Volume))
                {
                    Assert.Equal("1", SQLUsage.RunRawAndReturn($"DELETE FROM OpenForBottling WHERE Id like '{x.Id}';", connection));
                }
                Assert.Equal("BBB", SQLUsage.GetAlcohol("SELECT * FROM OpenForBottling WHERE ProductId like 'p1';", connection).Single().ExciseStamp);
            }
        }

        [Theory, InlineData(".db"), InlineData(".sdf")]
        public void AStampShowsItsActiveFlagsAnUnreadableFlagAsAnErrorAndItsSales(string extension)
        {
            using (var db = new TestDb(extension))
            {
                db.Run(Bottles);
                db.Run("CREATE TABLE OrderSaleData (OrderId TEXT, ExciseStamp TEXT, ClosedVolume REAL, CocktailsVolume REAL, IsSentToServer BIT, ChequeDate DATETIME)");
                db.Run("INSERT INTO OpenForBottling VALUES ('b1', 'p1', 'Vodka', 'AAA', '', '2024-03-01 12:00:00', 0.5, 0, 0.05, NULL, 1)");
                db.Run("INSERT INTO OrderSaleData VALUES ('o2', 'AAA', 0, 0.04, 0, '2024-03-02 10:00:00')");
                db.Run("INSERT INTO OrderSaleData VALUES ('o1', 'AAA', 0.05, 0, 1, '2024-03-01 13:00:00')");
                db.Run("INSERT INTO OrderSaleData VALUES ('o3', 'BBB', 0.05, 0, 1, '2024-03-01 13:00:00')");
                var connection = db.Open();

                var bottle = SQLUsage.GetAlcohol("SELECT * FROM OpenForBottling WHERE ProductId like 'p1' AND ExciseStamp like 'AAA';", connection).First();
                Assert.True(bottle.IsActiveInFront);
                Assert.False(bottle.IsActiveInFrontError);
                Assert.True(bottle.IsActiveInUtmError);

                var sales = SQLUsage.GetSaleData("SELECT OrderId, ClosedVolume, CocktailsVolume, IsSentToServer, ChequeDate FROM OrderSaleData WHERE ExciseStamp LIKE '%AAA%' ORDER BY OrderId;", connection);
                Assert.Equal(new[] { "o1", "o2" }, sales.Select(s => s.OrderId));
                Assert.Equal(0.05, sales[0].ClosedVolume);
                Assert.Equal(0.04, sales[1].CocktailsVolume);
                Assert.True(sales[0].IsSentToServer);
                Assert.False(sales[1].IsSentToServer);
                Assert.Equal(new DateTime(2024, 3, 1, 13, 0, 0), sales[0].ChequeDate);
            }
        }

        [Fact]
        public void FrontCapacitiesSetTheVolumesOfTheStampsWhateverTheirCase()
        {
            var culture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("ru-RU");
            try
            {
                using (var db = new TestDb())
                using (var front = new TestDb(".sdf"))
                {
                    db.Run(Bottles);
                    db.Run("INSERT INTO OpenForBottling VALUES ('b1', 'p1', 'Vodka', 'AAA', '', '2024-03-01 12:00:00', 0.5, 0, 0, 1, 1)");
                    front.Run("CREATE TABLE EgaisProductsInfo (AlcCode TEXT, Capacity REAL); CREATE TABLE EgaisMarksInfo (MarkSigned TEXT, AlcCode TEXT, MarkCount INTEGER)");
                    front.Run("INSERT INTO EgaisProductsInfo VALUES ('A1', 0.7), ('A2', NULL)");
                    front.Run("INSERT INTO EgaisMarksInfo VALUES ('aaa', 'A1', 1), ('ZZZ', 'A1', 1)");
                    var connection = db.Open();
                    var frontDatabase = helpers.CheckConnectionNew(front.DbPath);

                    var product = SQLUsage.GetDataTables("SELECT AlcCode, Capacity FROM EgaisProductsInfo WHERE Capacity NOT NULL;", frontDatabase, false).Single().Split(';');
                    var marks = SQLUsage.GetDataTables("SELECT MarkSigned FROM EgaisMarksInfo WHERE AlcCode = '" + product[0] + "';", frontDatabase, false);
                    Assert.Equal(new[] { true, false }, marks.Select(mark => SQLUsage.UpdateVolume(mark, double.Parse(product[1]), connection)));
                    Assert.Equal(0.7, SQLUsage.GetAlcohol("SELECT * FROM OpenForBottling;", connection).Single().Volume);
                }
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }
    }
}
