using System;
using System.Data.SQLite;
using System.IO;
using OrderCheck;
using OrderCheck.Methods;
using Xunit;

// The tests share VM._dataContext and config.appDataFolder, which each TestDb sets afresh.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace OrderCheck.Tests
{
    /// <summary>
    /// A temporary SQLite file with the tables the code reads, and a fresh view model and
    /// application-data folder for the code that logs.
    /// </summary>
    public sealed class TestDb : IDisposable
    {
        public string Folder { get; } = Path.Combine(Path.GetTempPath(), "oc_" + Guid.NewGuid().ToString("N"));
        public string DbPath { get; }

        public TestDb(string extension = ".db")
        {
            Directory.CreateDirectory(Folder);
            DbPath = Path.Combine(Folder, "front" + extension);
            config.appDataFolder = Folder;
            VM._dataContext = new MainWindowVM();
            VM._dataContext.lang = language.EN_us.lang();
            Run("CREATE TABLE FrontEntities (Id TEXT, Type TEXT, Xml TEXT);" +
                "CREATE TABLE Entities (Id TEXT, Type TEXT, Xml TEXT);" +
                "CREATE TABLE Users (Id TEXT, NameValue TEXT);" +
                "CREATE TABLE Products (Id TEXT, NameValue TEXT, Type TEXT);");
        }

        public void Run(string sql, params object[] values)
        {
            using (var conn = new SQLiteConnection("Data Source=" + DbPath))
            {
                conn.Open();
                var command = new SQLiteCommand(sql, conn);
                for (int i = 0; i < values.Length; i++) command.Parameters.AddWithValue("@p" + i, values[i]);
                command.ExecuteNonQuery();
            }
        }

        public SQLConnectionClass Open() => Methods.mainPageMethods.helpers.CheckConnection(DbPath);

        public void Dispose()
        {
            SQLiteConnection.ClearAllPools();
            try { Directory.Delete(Folder, true); } catch (IOException) { }
        }
    }
}
