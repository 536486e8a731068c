using System.Linq;
using CLEAR.CleverConnectionPool;
using Xunit;

namespace OrderCheck.Tests
{
    public class SqlToolsTests
    {
        [Fact]
        public void AStatementGivesItsRowsOrItsCountAndABadOneItsError()
        {
            using (var db = new TestDb())
            {
                db.Run("INSERT INTO Users VALUES ('u1', 'Anna')");
                db.Run("INSERT INTO Users VALUES ('u2', 'Boris')");
                var connection = db.Open();

                var select = SearchPageHelper.StartSearchAsync("SELECT Id, NameValue FROM Users ORDER BY Id", false, 0, connection).Result;
                Assert.False(select.IsError);
                Assert.Equal(new[] { "Anna", "Boris" }, select.DataView.Cast<System.Data.DataRowView>().Select(r => (string)r["NameValue"]));
                Assert.Equal("Found 2 rows", select.response);

                var update = SearchPageHelper.StartSearchAsync("UPDATE Users SET NameValue = 'Ann' WHERE Id = 'u1'", true, 2, connection).Result;
                Assert.Null(update.DataView);
                Assert.Equal("Query (2): Updated 1 rows", update.response);

                var bad = SearchPageHelper.StartSearchAsync("SELECT Id FROM Nowhere", false, 0, connection).Result;
                Assert.True(bad.IsError);
                Assert.Contains("Nowhere", bad.response);
            }
        }

        [Fact]
        public void TheDatabaseMarksTheStatementThatDoesNotCompile()
        {
            using (var db = new TestDb())
            {
                var connection = db.Open().dbConnection;
                string sql = "SELECT Id FROM Users;\r\nSELEC Id FROM Users;\r\nGO\r\n";

                var error = SqlSyntaxValidator.ValidateAsync(sql, connection, false).Result.Single();
                Assert.Equal(sql.IndexOf("SELEC "), error.StartOffset);
                Assert.Equal(5, error.Length);
                Assert.Empty(SqlSyntaxValidator.ValidateAsync("SELECT Id FROM Users; UPDATE Users SET Id = 1", connection, false).Result);
                Assert.Empty(SqlSyntaxValidator.ValidateAsync("UPDATE Users SET NameValue = 'a;b' WHERE Id = 'u1'; SELECT Id FROM Users -- x;y", connection, false).Result);
            }
        }

        [Fact]
        public void SqlCeErrorsAreMarkedAtTheTokenOrTheObjectTheyName()
        {
            var token = SqlSyntaxValidator.ParseDatabaseError("There was an error parsing the query. [ Token line number = 2,Token line offset = 5,Token in error = Users ]", "SELECT Id\nFRM Users");
            Assert.Equal((14, 5), (token.StartOffset, token.Length));
            var table = SqlSyntaxValidator.ParseDatabaseError("The specified table does not exist. [ Nowhere ]", "SELECT * FROM Nowhere");
            Assert.Equal((14, 7), (table.StartOffset, table.Length));
        }

        [Fact]
        public void TablesAreCountedOnBothEngines()
        {
            foreach (string extension in new[] { ".db", ".sdf" })
            {
                using (var db = new TestDb(extension))
                {
                    db.Run("INSERT INTO Products VALUES ('p1', 'Tea', 'GOODS'), ('p2', 'Soup', 'DISH')");
                    Assert.Equal(2, SQLUsage.GetDatabaseItemsCount("SELECT * FROM [Products];", db.Open()).count);
                }
            }
        }
    }
}
