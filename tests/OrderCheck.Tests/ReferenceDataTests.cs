using System;
using System.Linq;
using System.Xml.Linq;
using Xunit;

namespace OrderCheck.Tests
{
    /// <summary>The data behind the product, user and image screens, on both engines.</summary>
    public class ReferenceDataTests
    {
        /// <summary>A column that keeps its document as the text of &lt;r&gt;&lt;xml&gt;.</summary>
        private static string Stored(string xml) => new XElement("r", new XElement("xml", xml)).ToString();

        [Theory]
        [InlineData(".db")]
        [InlineData(".sdf")]
        public void PriceListsCarryThePriceCategoriesAndIntervals(string extension)
        {
            using (var db = new TestDb(extension))
            {
                db.Run("CREATE TABLE MenuChangeDocuments (Id TEXT, Name TEXT, DateFrom TEXT, DateTo TEXT, IntervalsString TEXT)");
                db.Run("CREATE TABLE MenuChangeDocumentItems (DocumentId TEXT, Product TEXT, Price TEXT, IsIncludedInMenu TEXT, PricesByCategoriesString TEXT, CategoriesWithNonBaseMenuInclusionString TEXT)");
                db.Run("INSERT INTO MenuChangeDocuments VALUES ('m1', 'Lunch', '2024-01-01', '2024-12-31', @p0)", Stored("<r><k><from>10:00</from><to>12:00</to></k><v><i>Monday</i><i>Friday</i></v></r>"));
                db.Run("INSERT INTO MenuChangeDocuments VALUES ('m2', 'Other', '', '', '')");
                db.Run("INSERT INTO MenuChangeDocumentItems VALUES ('m1', 'd1', '99', 'true', @p0, @p1)",
                    Stored("<r><k>c1</k><v>80</v><k>c2</k><v>70</v></r>"), Stored("<r><i>c3</i></r>"));
                db.Run("INSERT INTO MenuChangeDocumentItems VALUES ('m2', 'd2', '5', 'false', '', '')");
                db.Run("INSERT INTO Entities VALUES ('c1', 'PriceCategory', '<r><name><val>VIP</val></name></r>')");
                db.Run("INSERT INTO Entities VALUES ('c2', 'PriceCategory', '<r><name><val>Staff</val></name></r>')");
                var connection = db.Open();

                var list = SQLUsage.GetPriceLists("SELECT * FROM MenuChangeDocuments WHERE id IN (SELECT DocumentId FROM MenuChangeDocumentItems where Product like 'd1');", "d1", connection).Single();

                Assert.Equal(new[] { "m1", "Lunch", "99", "true" }, new[] { list.Id, list.Name, list.Price, list.IsIncludedInMenu });
                Assert.Equal(new[] { "c1 80 VIP", "c2 70 Staff" }, list.PricesByCategoriesString.Select(p => p.id + " " + p.price + " " + p.name));
                Assert.Equal(new[] { "c3" }, list.CategoriesWithNonBaseMenuInclusionString.id);
                Assert.Equal(new[] { "10:00", "12:00", "Monday", "Friday" }, new[] { list.IntervalsString.from, list.IntervalsString.to }.Concat(list.IntervalsString.days));

                var plain = SQLUsage.GetPriceLists("SELECT * FROM MenuChangeDocuments WHERE id = 'm2'", "d2", connection).Single();
                Assert.Equal("5", plain.Price);
                Assert.Empty(plain.PricesByCategoriesString);
                Assert.Null(plain.IntervalsString.from);
                Assert.Null(SQLUsage.GetPriceLists("SELECT * FROM Nowhere", "d1", connection));
            }
        }

        [Theory]
        [InlineData(".db")]
        [InlineData(".sdf")]
        public void UsersShowTheirRoleNameOrItsResource(string extension)
        {
            using (var db = new TestDb(extension))
            {
                db.Run("DROP TABLE Users; CREATE TABLE Users (Id TEXT, NameValue TEXT, Pin TEXT, MainRoleId TEXT, CardSlip TEXT, AssignedToCurrentDepartment INTEGER, IsSystem INTEGER, Type INTEGER, Deleted INTEGER)");
                db.Run("CREATE TABLE Roles (Id TEXT, NameValue TEXT, NameResourceId TEXT)");
                db.Run("INSERT INTO Users VALUES ('u1', 'Anna', '1111', 'r1', 'slip', 1, 0, 1, 0), ('u2', 'Boris', NULL, 'r2', NULL, 1, 0, 1, 0), ('u3', 'System', '', 'r1', '', 1, 1, 1, 0)");
                db.Run("INSERT INTO Roles VALUES ('r1', 'Manager', 'ROLE_MANAGER'), ('r2', '', 'ROLE_CASHIER')");
                const string sql = "SELECT * FROM Users WHERE AssignedToCurrentDepartment = 1 and IsSystem = 0 and Type = 1 and deleted = 0;";

                var users = SQLUsage.GetUsers(sql, db.Open());

                Assert.Equal(new[] { "u1 Anna 1111 slip Manager", "u2 Boris   ROLE_CASHIER" }, users.Select(u => $"{u.Id} {u.NameValue} {u.Pin} {u.CardSlip} {u.MainRoleName}"));
                db.Run("DROP TABLE Roles");
                Assert.Null(SQLUsage.GetUsers(sql, db.Open()).First().MainRoleName);
                Assert.Null(SQLUsage.GetUsers("SELECT * FROM Nowhere", db.Open()));
            }
        }

        [Theory]
        [InlineData(".db")]
        [InlineData(".sdf")]
        public void AnImageIsReadAsItsBytes(string extension)
        {
            using (var db = new TestDb(extension))
            {
                db.Run("CREATE TABLE Images (Id TEXT, Image BLOB)");
                db.Run("INSERT INTO Images VALUES ('i1', @p0)", new byte[] { 1, 2, 3 });
                var connection = db.Open();

                Assert.Equal(new byte[] { 1, 2, 3 }, SQLUsage.GetByteTable("SELECT Image FROM Images where id like 'i1';", connection));
                Assert.Null(SQLUsage.GetByteTable("SELECT Image FROM Images where id like 'none';", connection));
            }
        }
    }
}
