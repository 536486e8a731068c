using System;
using System.Data.SQLite;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Threading;
using OrderCheck.Windows.EventsViewer.LogViewerApp;
using Xunit;

namespace OrderCheck.Tests
{
    /// <summary>
    /// Works in its own temporary folder and leaves the shared view model and settings alone, so it
    /// runs beside the other test classes.
    /// </summary>
    public sealed class EventsViewerTests : IDisposable
    {
        private readonly string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "oc_" + Guid.NewGuid().ToString("N"))).FullName;

        public void Dispose()
        {
            SQLiteConnection.ClearAllPools();
            try { Directory.Delete(folder, true); } catch (IOException) { }
        }

        private static string MakeDb(string path, string sql)
        {
            using (var conn = new SQLiteConnection("Data Source=" + path))
            {
                conn.Open();
                new SQLiteCommand(sql, conn).ExecuteNonQuery();
            }
            return path;
        }

        private static void Zip(string zipPath, params string[] files)
        {
            using (var zip = ZipFile.Open(zipPath, ZipArchiveMode.Create))
                foreach (var file in files) zip.CreateEntryFromFile(file, Path.GetFileName(file));
        }

        private static T InRussian<T>(Func<T> run)
        {
            var culture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("ru-RU");
            try { return run(); }
            finally { Thread.CurrentThread.CurrentCulture = culture; }
        }

        [Fact]
        public void SessionsComeFromDatedZipsAndLooseFilesNewestFirst()
        {
            var root = Directory.CreateDirectory(Path.Combine(folder, "logs")).FullName;
            var work = Directory.CreateDirectory(Path.Combine(folder, "work")).FullName;
            Zip(Path.Combine(root, "Backup_25.03.2024.zip"),
                MakeDb(Path.Combine(work, "Events.db"), "CREATE TABLE OrderPaymentEvents (OrderId TEXT)"),
                MakeDb(Path.Combine(work, "Transactions.db"), "CREATE TABLE FrontDataTransaction (id TEXT)"));
            var day = Directory.CreateDirectory(Path.Combine(root, "day")).FullName;
            var loose = MakeDb(Path.Combine(day, "events.db"), "CREATE TABLE OrderPaymentEvents (OrderId TEXT)");
            File.SetLastWriteTime(loose, new DateTime(2024, 3, 27, 15, 0, 0));

            using (var manager = new LogManager())
            {
                var sessions = InRussian(() => manager.GetAvailableSessions(root));

                Assert.Equal(new[] { new DateTime(2024, 3, 27), new DateTime(2024, 3, 25) }, sessions.Select(s => s.Date));
                Assert.Equal(loose, sessions[0].EventsFile.FullPath);
                Assert.False(sessions[0].EventsFile.IsArchived);
                Assert.Empty(sessions[0].TransactionFiles);
                Assert.Equal("Events.db", sessions[1].EventsFile.InternalZipFileName);
                Assert.Equal("Transactions.db", sessions[1].TransactionFiles.Single().InternalZipFileName);
            }
        }

        [Fact]
        public void BrokenZipsAndDaysWithoutEventsGiveNoSessions()
        {
            var root = Directory.CreateDirectory(Path.Combine(folder, "logs")).FullName;
            File.WriteAllText(Path.Combine(root, "Broken_01.03.2024.zip"), "not a zip");
            MakeDb(Path.Combine(root, "02.03.2024_Transactions.db"), "CREATE TABLE FrontDataTransaction (id TEXT)");
            MakeDb(Path.Combine(root, "04.03.2024_Events.db"), "CREATE TABLE OrderPaymentEvents (OrderId TEXT)");

            using (var manager = new LogManager())
            {
                var sessions = InRussian(() => manager.GetAvailableSessions(root));

                Assert.Equal(new DateTime(2024, 3, 4), sessions.Single().Date);
                Assert.Empty(manager.GetAvailableSessions(Path.Combine(root, "missing")));
            }
        }

        [Fact]
        public void AnArchivedDayOpensWithTheRowsStillInItsWal()
        {
            var root = Directory.CreateDirectory(Path.Combine(folder, "logs")).FullName;
            var events = Path.Combine(folder, "Events.db");
            using (var conn = new SQLiteConnection("Data Source=" + events + ";Pooling=False"))
            {
                conn.Open();
                new SQLiteCommand("PRAGMA journal_mode=WAL; PRAGMA wal_autocheckpoint=0;" +
                    "CREATE TABLE OrderPaymentEvents (OrderId TEXT); INSERT INTO OrderPaymentEvents VALUES ('o1')", conn).ExecuteNonQuery();
                // Zipped while the connection is open, so the table and its row are only in the -wal file.
                Zip(Path.Combine(root, "Events_05.03.2024.zip"), events, events + "-wal");
            }

            using (var manager = new LogManager())
            {
                var session = InRussian(() => manager.GetAvailableSessions(root)).Single();
                using (var conn = manager.OpenConnection(session.EventsFile))
                using (var cmd = conn.CreateCommand())
                {
                    cmd.CommandText = "SELECT OrderId FROM OrderPaymentEvents";
                    Assert.Equal("o1", cmd.ExecuteScalar());
                }
            }
        }
    }
}
