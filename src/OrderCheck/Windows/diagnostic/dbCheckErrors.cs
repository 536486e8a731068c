using OrderCheck.Methods.mainPageMethods;
using System;
using System.Threading.Tasks;
using System.Web;
using System.Windows;
using System.Windows.Controls;
using static System.Windows.Input.Mouse;
using static System.Windows.Input.Cursors;
using System.Data;

using System.IO;
using System.IO.Compression;
using System.Collections.Generic;
using System.Net;
using Newtonsoft.Json;
using System.ServiceModel;
using OrderCheck.Windows;
using System.Text.RegularExpressions;
using System.Text;
using System.Linq;
using System.Diagnostics;
using System.Security.Cryptography;
using System.Security;
using System.Security.Principal;
using System.Net.Http;
using SharpCompress.Common;
using System.Windows.Media.Animation;
using System.Security.Policy;
using System.Security.Cryptography.X509Certificates;
using System.Net.NetworkInformation;
using System.Windows.Input;
using System.ServiceProcess;
using System.Windows.Documents;
using System.Windows.Threading;
using System.Runtime;
using System.Diagnostics.Eventing.Reader;
using Newtonsoft.Json.Converters;
using System.ComponentModel.Design;
using System.Management;
using System.Data.SQLite;
using e = System.Convert;
using OrderCheck.Windows.diagnostic.dbFixScripts;
using System.Data.Common;
using System.Data.SqlServerCe;


namespace OrderCheck.Windows.diagnostic
{
    class dbCheckErrors
    {
        /// <summary>
        /// Matches rows whose xml lacks the leading XML declaration or lacks the "/r&gt;" ending.
        /// Because the two conditions are joined by OR, failing either one is enough. findErrors
        /// backs up and deletes every matching row.
        /// </summary>
        private static string sqlCheckUploadQueue = "SELECT * FROM UploadQueue WHERE xml NOT LIKE '<?xml version%' OR xml NOT LIKE '%/r>'";
        /// <summary>
        /// Template whose {0} is filled with a table name in findErrors. For example, "Entities"
        /// gives SELECT * FROM [Entities] WHERE xml NOT LIKE '&lt;r%' OR xml NOT LIKE '%/r&gt;'. A
        /// row matches when its xml does not start with "&lt;r" or does not end with "/r&gt;".
        /// </summary>
        private static string sqlCheck = "SELECT * FROM [{0}] WHERE xml NOT LIKE '<r%' OR xml NOT LIKE '%/r>'";
        /// <summary>
        /// Finds FrontEntities order rows of that exact type whose xml still contains a reserveId
        /// element but whose id has no orderid row in reserves. findErrors strips the element from
        /// these rows rather than deleting them.
        /// </summary>
        private static string sqlCheckReserves = "SELECT * FROM [FrontEntities] where xml like '%<reserveId>%' and type = 'Resto.CashServer.Data.Orders.CommonOrder' and id not in (select orderid from reserves)";

        /// <summary>
        /// Decides the tool path and the script format (batch file versus bash script). It is also
        /// checked before any SqlCe type test, so those tests only run on Windows.
        /// </summary>
        private static bool IsWindows()
        {
            return System.Runtime.InteropServices.RuntimeInformation.IsOSPlatform(System.Runtime.InteropServices.OSPlatform.Windows);
        }

        private static string GetTempDirectory()
        {
            // The path is the same on every call, so recovered.db, dump.sql, new.db and the runner
            // scripts from different methods all meet in one folder.
            string path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "braratro_Distr", "TEMP", "orderCheck");
            if (!System.IO.Directory.Exists(path))
            {
                // CreateDirectory also creates any missing intermediate folders, so one call
                // builds the whole chain under the user temp path.
                System.IO.Directory.CreateDirectory(path);
            }
            return path;
        }

        private static string GetSqliteToolPath()
        {
            if (IsWindows())
            {
                // This is the exe that downloadTools extracts. Any caller must run downloadTools
                // first, or the process start fails when the file is absent.
                return System.IO.Path.Combine(Methods.config.appDataFolder, "orderCheck", "SQLiteTools", "sqlite3.exe");
            }
            else
            {
                // On Linux, use sqlite3 from PATH
                return "sqlite3";
            }
        }

        /// <summary>
        /// Resolves the database file path in a fixed order: SQLite FileName, then SqlCe Database
        /// (Windows only), then the "Data Source" or "DataSource" key of the connection string. It
        /// returns an empty string when none match or the string cannot be parsed, and findErrors
        /// skips file-level recovery in that case.
        /// </summary>
        private static string GetDatabasePath(System.Data.IDbConnection conn)
        {
            if (conn is System.Data.SQLite.SQLiteConnection sqlite)
            {
                return sqlite.FileName;
            }
            
            if (IsWindows() && conn is System.Data.SqlServerCe.SqlCeConnection sqlce)
            {
                return sqlce.Database;
            }

            // Fallback or other types
            try 
            {
                // Generic parsing covers connection types other than the two above. Any parse
                // exception is swallowed so the method can still fall through to the empty result.
                var builder = new System.Data.Common.DbConnectionStringBuilder();
                builder.ConnectionString = conn.ConnectionString;
                if (builder.ContainsKey("Data Source")) return builder["Data Source"] as string;
                if (builder.ContainsKey("DataSource")) return builder["DataSource"] as string;
            }
            catch {}
            
            return "";
        }


        /// <summary>
        /// Проверка PRAGMA integrity_check на бд
        /// </summary>
        /// <param name="SQLconnection"></param>
        /// <returns></returns>
        public static int pragmaCheck(SQLConnectionClass SQLconnection)
        {
            // Counts problem rows reported by SQLite integrity checks; 0 means clean, and SqlCe
            // connections return 0 without any check. It opens its own SQLiteConnection from the
            // shared connection string instead of using the shared connection. For example, two
            // non-"ok" global lines plus one bad line for a table gives 3. findErrors treats any
            // result of 1 or more as still damaged.
            if (IsWindows() && SQLconnection.dbConnection is System.Data.SqlServerCe.SqlCeConnection) return 0;

            var result = 0;
            // Reading the string here, before opening, means a reconnected SQLConnectionClass is
            // picked up on each new call.
            var connectionString = SQLconnection.dbConnection.ConnectionString;

            try
            {
                // Используем блок using для автоматического закрытия и освобождения ресурсов
                using (var connection = new SQLiteConnection(connectionString))
                {
                    // Явное открытие соединения
                    connection.Open();

                    try
                    {
                        // 1. Глобальная проверка (легкая)
                        using (var command = connection.CreateCommand())
                        {
                            command.CommandText = "PRAGMA integrity_check;";
                            using (var reader = command.ExecuteReader())
                            {
                                while (reader.Read())
                                {
                                    // The global check ignores case when comparing with "ok".
                                    // Every other returned row, such as a description of a missing
                                    // index entry, adds one.
                                    if (!string.Equals(reader.GetValue(0).ToString(), "ok", StringComparison.OrdinalIgnoreCase))
                                    {
                                        result++;
                                    }
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // A failure in the global pass is only logged and adds nothing, so the
                        // per-table pass below still runs.
                        logs.Write("Error in global pragma: " + ex.Message, "");
                    }

                    try
                    {
                        // 2. Детальная проверка по таблицам
                        var tables = new List<string>();
                        // Excludes SQLite's internal sqlite_ tables so only user tables are
                        // checked one by one.
                        var sqlGetTables = "SELECT name FROM sqlite_master WHERE type='table' AND name NOT LIKE 'sqlite_%';";

                        using (var command = connection.CreateCommand())
                        {
                            command.CommandText = sqlGetTables;
                            using (var reader = command.ExecuteReader())
                            {
                                while (reader.Read())
                                {
                                    tables.Add(reader["name"].ToString());
                                }
                            }
                        }

                        foreach (var table in tables)
                        {
                            // The table name is embedded as a SQL string literal with single
                            // quotes doubled, so a table named a'b becomes 'a''b'.
                            var sqlCheckTable = $"PRAGMA integrity_check('{table.Replace("'", "''")}');";
                            using (var command = connection.CreateCommand())
                            {
                                command.CommandText = sqlCheckTable;
                                using (var reader = command.ExecuteReader())
                                {
                                    while (reader.Read())
                                    {
                                        // The per-table pass compares with "ok" exactly, so case
                                        // matters here.
                                        if (reader[0].ToString() != "ok") result++;
                                    }
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        logs.Write("Error in table pragma: " + ex.Message, "");
                        // A failure while listing or checking tables counts as one problem. A
                        // database that cannot be checked table by table is still reported as
                        // damaged.
                        result++;
                    }

                    connection.Close();
                    Console.WriteLine("pragmaCheck - CLOSED");
                }
            }
            catch (Exception ex)
            {
                // An exception while opening the connection lands here. Only the log records it,
                // and the count gathered so far (usually 0) is returned.
                logs.Write("Critical Error in pragmaCheck: " + ex.Message, "");
            }

            return result;
        }


        /// <summary>
        /// On Windows, the tool folder's existence decides what happens. If the folder is missing,
        /// the zip is downloaded into app data, extracted to a new folder and deleted. If the
        /// folder exists without sqlite3.exe, it is removed and the method calls itself, which then
        /// takes the download branch. On other systems, installation is delegated to
        /// InstallSqliteLinux.
        /// </summary>
        public static void downloadTools()
        {
            if (IsWindows())
            {
                // Local directory for tools
                string subDir = System.IO.Path.Combine(Methods.config.appDataFolder, "orderCheck", "SQLiteTools");
                string sqlitePath = System.IO.Path.Combine(subDir, "sqlite3.exe");
                string zipPath = System.IO.Path.Combine(Methods.config.appDataFolder, "orderCheck", "sqlitetools.zip");
                
                if (!System.IO.Directory.Exists(subDir))
                {
                    // HTTPDownload logs its errors instead of throwing. The File.Exists test below
                    // is the only signal that the download worked, and a failed download leaves no
                    // folder, so the next call tries again.
                    HTTPDownload("https://tools.example/downloads/utilites/sqlitetools.zip", zipPath);
                    if (System.IO.File.Exists(zipPath))
                    {
                        // Extraction creates subDir itself. The zip is deleted afterwards so only
                        // the extracted tools remain in app data.
                        ZipFile.ExtractToDirectory(zipPath, subDir);
                        System.IO.File.Delete(zipPath);
                    }
                }
                else if (!System.IO.File.Exists(sqlitePath)) 
                {
                    // Force re-download if exe is missing
                    System.IO.Directory.Delete(subDir, true);
                    // After the recursive delete above the folder is gone, so this call enters the
                    // first branch and downloads again.
                    downloadTools();
                }
            }
            else
            {
                // On Linux, sqlite3 is taken from the system path or installed via the package manager
                InstallSqliteLinux();
            }
        }

        /// <summary>
        /// Checks for sqlite3 with "which", whose non-zero exit code means it was not found. It
        /// then tries the package-manager commands in order (apk, apt-get, yum) and stops at the
        /// first one that exits with 0. An exception from one attempt, such as a missing bash or
        /// package manager, moves on to the next command. Only when none succeed is the
        /// manual-install message logged.
        /// </summary>
        private static void InstallSqliteLinux()
        {
             try
             {
                 // Check if sqlite3 exists
                 var psi = new ProcessStartInfo
                 {
                     FileName = "which",
                     Arguments = "sqlite3",
                     RedirectStandardOutput = true,
                     UseShellExecute = false
                 };
                 var p = Process.Start(psi);
                 p.WaitForExit();
                 // Only the exit code of "which" is used. Exit 0 means sqlite3 is on the PATH and
                 // nothing else happens.
                 if (p.ExitCode != 0)
                 {
                     // Not found, try to install
                      logs.Write("SQLite3 not found on Linux. Attempting to install...", "");
                      
                      string[] commands = new[] { 
                          "apk add --no-cache sqlite", 
                          "apt-get update && apt-get install -y sqlite3",
                          "yum install -y sqlite"
                      };

                      foreach(var cmd in commands)
                      {
                          try 
                          {
                              // The command is wrapped in quotes and given to bash -c, so the "&&"
                              // in the apt-get line runs both steps in one shell.
                              var psiInstall = new ProcessStartInfo { FileName = "/bin/bash", Arguments = $"-c \"{cmd}\"", UseShellExecute = false, CreateNoWindow = true };
                              var pInst = Process.Start(psiInstall);
                              pInst.WaitForExit();
                              if(pInst.ExitCode == 0) 
                              {
                                  logs.Write($"Installed SQLite3 using: {cmd}", "");
                                  return;
                              }
                          }
                          catch {}
                      }
                      
                      logs.Write("Failed to auto-install sqlite3 on Linux. Please install it manually.", "");
                 }
             }
             catch(Exception ex)
             {
                 logs.Write("Linux install error: " + ex.Message, "");
            }
        }


        /// <summary>
        /// DownloadFile
        /// </summary>
        /// <param name="url"></param>
        /// <param name="dir"></param>
        internal static void HTTPDownload(string url, string dir)
        {

            // Creates the destination's parent folder, then downloads synchronously to the given
            // file path. Every exception is only logged, so callers must check whether the file
            // exists afterwards.
            try
            {
                string parentDir = System.IO.Path.GetDirectoryName(dir);
                if (!System.IO.Directory.Exists(parentDir))
                {
                    System.IO.Directory.CreateDirectory(parentDir);
                }

                using (var client = new WebClient())
                {
                    // Ensure TLS 1.2 is enabled
                    System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls
                        | System.Net.SecurityProtocolType.Tls11
                        | System.Net.SecurityProtocolType.Tls12;

                    client.DownloadFile(url, dir);
                }
            }
            catch (Exception ex)
            {
                logs.Write("Download error: " + ex.Message, "");
            }
        }


        /// <summary>
        /// Ремонт БД при помощи sqlite .recover
        /// </summary>
        public static void RecoverDatabase(string dbPath)
        {
            // Runs two sqlite3 processes. The first runs .recover on the database and captures the
            // SQL it prints. The second feeds that SQL into a fresh recovered.db. The original
            // file is replaced only when both exit with 0; otherwise it is left untouched. On
            // replacement, the old file is kept as a .bak whose name ends with "_" plus day,
            // month, two-digit year, hours, minutes and seconds.
            downloadTools();
            string sqlitePath = GetSqliteToolPath();
            using (Process process = new Process())
            {
                process.StartInfo.FileName = sqlitePath;            
                // Both the path and the dot-command are quoted, so paths with spaces survive as
                // single arguments.
                process.StartInfo.Arguments = $"\"{dbPath}\" \".recover\"";
                process.StartInfo.UseShellExecute = false;           
                process.StartInfo.RedirectStandardInput = true;      
                process.StartInfo.RedirectStandardOutput = true;     
                process.StartInfo.CreateNoWindow = true;             

                try
                {
                    process.Start();
                    // Standard output is read to the end before WaitForExit. Waiting first could
                    // stall once the recovered SQL fills the pipe buffer.
                    string output = process.StandardOutput.ReadToEnd();
                    
                    process.WaitForExit();
                    logs.Write("SQLite recovery process completed.", "");
                    logs.Write($"Output: {output}", "");
                    if (process.ExitCode != 0) return;

                    // The recovered SQL is loaded into a new file, which then takes the database's
                    // place; the database is kept beside it as a .bak.
                    string recovered = System.IO.Path.Combine(GetTempDirectory(), "recovered.db");
                    // Any recovered.db left from an earlier run is removed first, so the second
                    // sqlite3 starts from an empty file instead of loading into old tables.
                    // File.Delete does not throw when the file is absent.
                    File.Delete(recovered);
                    using (Process apply = new Process())
                    {
                        apply.StartInfo.FileName = sqlitePath;
                        apply.StartInfo.Arguments = $"\"{recovered}\"";
                        apply.StartInfo.UseShellExecute = false;
                        apply.StartInfo.RedirectStandardInput = true;
                        apply.StartInfo.CreateNoWindow = true;
                        apply.Start();
                        apply.StandardInput.Write(output);
                        // Closing standard input signals end of input, so sqlite3 finishes
                        // executing the script and exits, letting WaitForExit return.
                        apply.StandardInput.Close();
                        apply.WaitForExit();
                        if (apply.ExitCode != 0) return;
                    }
                    // The shared connection is closed before the file copies so the database file
                    // is not held open while it is overwritten.
                    MainWindow.SQLConnectionClass.dbConnection?.Close();
                    File.Copy(dbPath, dbPath + DateTime.Now.ToString("_ddMMyyHHmmss") + ".bak", true);
                    File.Copy(recovered, dbPath, true);
                    MainWindow.SQLConnectionClass = Methods.mainPageMethods.helpers.CheckConnection(dbPath);
                }
                catch (Exception ex)
                {
                    logs.Write("An error occurred: " + ex.Message, "");
                }
            }
        }


        /// <summary>
        /// Проверяет целостность всех пользовательских таблиц в базе данных SQLite,
        /// выполняя команду PRAGMA integrity_check для каждой из них.
        /// </summary>
        /// <returns>Список сообщений об ошибках целостности или пустой список, если база прошла проверку.</returns>
        public static List<string> CheckDatabaseIntegrity(SQLConnectionClass SQLconnection)
        {
            // Returns a list of issue texts; findErrors treats a non-empty list as a reason to
            // repair and adds its length to the total. For SqlCe, SqlCeEngine.Verify runs and its
            // outcome is only logged; only an exception adds an entry. For SQLite, each user table
            // is checked and a REINDEX is tried on any table that reports a problem, then a global
            // check adds its own non-"ok" lines. The same damage can therefore appear in both the
            // per-table and the global entries.
            logs.Write("CheckDatabaseIntegrity start", "");
            var issues = new List<string>();
            // SQLCE does not support PRAGMA, use Verify.
            if (IsWindows() && SQLconnection.dbConnection is System.Data.SqlServerCe.SqlCeConnection)
            {
                try
                {
                     // The engine is built from the shared connection's string, and the using
                     // block releases it even when Verify throws.
                     using (var engine = new System.Data.SqlServerCe.SqlCeEngine(SQLconnection.dbConnection.ConnectionString))
                     {
                         // Verify is mostly checksums
                         if (!engine.Verify())
                         {
                             logs.Write("Database is potentially corrupted or inaccessible.", "");
                         }
                         else
                         {
                             logs.Write("Database integrity verified successfully.", "");
                         }
                     }
                }
                catch (Exception ex)
                {
                    issues.Add("SQCe Error: " + ex.Message);
                    logs.Write("SQCe Error: " + ex.Message, "");
                }
                finally
                {
                    Console.WriteLine("CheckDatabaseIntegrity - CLOSED");
                }
                // The SqlCe path returns here, so none of the SQLite commands below ever run
                // against a SqlCe connection.
                return issues;
            }

            using (SQLiteConnection conn = new SQLiteConnection(SQLconnection.dbConnection.ConnectionString))
            {
                // The open sits outside the try below, so a failure to open is not caught here and
                // reaches the caller.
                conn.Open();
                try
                {
                    List<string> tableNames = new List<string>();
                    using (SQLiteCommand cmd = new SQLiteCommand("SELECT name FROM sqlite_master WHERE type='table' AND name NOT LIKE 'sqlite_%';", conn))
                    using (SQLiteDataReader reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            tableNames.Add(reader["name"].ToString());
                        }
                    }

                    foreach (var table in tableNames)
                    {
                        using (SQLiteCommand checkCmd = new SQLiteCommand($"PRAGMA integrity_check('{table.Replace("'", "''")}');", conn))
                        using (SQLiteDataReader checkReader = checkCmd.ExecuteReader())
                        {
                            while (checkReader.Read())
                            {
                                string result = checkReader[0].ToString();
                                if (result != "ok")
                                {
                                    try
                                    {
                                        // Every non-"ok" row for a table adds one entry. A table
                                        // with three reported problems also triggers three REINDEX
                                        // attempts.
                                        issues.Add($"Integrity check failed for table '{table}': {result}");
                                        logs.Write($"Integrity check failed for table '{table}': {result}", "");

                                        // Пытаемся восстановить таблицу
                                        string recoveryCommand = $"REINDEX \"{table.Replace("\"", "\"\"")}\";";
                                        logs.Write($"Run SQL: {recoveryCommand}", "");  
                                        // The table is written as a quoted identifier with any
                                        // double quotes doubled, so a name like a"b becomes
                                        // "a""b". A SQLiteException from REINDEX is recorded as an
                                        // extra issue, and the loop continues with the remaining
                                        // rows.
                                        using (SQLiteCommand recoveryCmd = new SQLiteCommand(recoveryCommand, conn))
                                        {
                                            recoveryCmd.ExecuteNonQuery();
                                        }
                                        logs.Write("Reindex executed", "");  
                                    }
                                    catch (SQLiteException se)
                                    {
                                        issues.Add($"SQLite Error: {se.Message}");
                                        logs.Write("SQLite Error: " + se.Message, "");
                                    }
                                }
                            }
                        }
                    }

                    // Глобальная проверка
                    using (SQLiteCommand command = conn.CreateCommand())
                    {
                        command.CommandText = "PRAGMA integrity_check;";
                        using (var reader = command.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                // Global results are read as strings and compared with "ok"
                                // ignoring case. Each other line is added unchanged.
                                string result = reader.GetString(0);
                                if (!string.Equals(result, "ok", StringComparison.OrdinalIgnoreCase))
                                {
                                    issues.Add(result);
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    logs.Write($"Error: " + ex.Message, "");
                    // Any other failure, including during the table listing, becomes one "General
                    // Error" entry, which is enough to make findErrors attempt repair.
                    issues.Add("General Error: " + ex.Message);
                }
                finally
                {
                    conn.Close();
                    Console.WriteLine($"PRAGMA integrity_check - CLOSED");
                }

            }

            logs.Write($"CheckDatabaseIntegrity done. Errors - " + issues.Count, "");
            return issues;
        }


        /// <summary>
        /// Создание tempFolder
        /// </summary>
        /// <param name="tempFolder"></param>
        /// <param name="dbPath"></param>
        /// <param name="dbCopy"></param>
        /// <param name="first"></param>
        public static void createTemp(string tempFolder, string dbPath, string dbCopy, bool first)
        {
            // Creates the temp folder. When first is true, it also releases every handle to the
            // database and copies the file to dbCopy. Each step only logs its own failure, so
            // later steps still run. Afterwards MainWindow.SQLConnectionClass.dbConnection is
            // null, so whoever calls this must reconnect, as findErrors does through
            // helpers.CheckConnection. With first set to false, only the folder is created.
            try
            {
                Directory.CreateDirectory(tempFolder);
            } catch (Exception e)
            {
                logs.Write("Cannot create dir - "+e.Message, "");
            }

            if (first)
            {
                try
                {
                    if (MainWindow.SQLConnectionClass.dbConnection != null)
                    {
                        if (MainWindow.SQLConnectionClass.dbConnection.State == System.Data.ConnectionState.Open)
                        {
                            MainWindow.SQLConnectionClass.dbConnection.Close();
                        }
                        MainWindow.SQLConnectionClass.dbConnection.Dispose();
                        // Setting the field to null is why later code, such as the replacement
                        // step in findErrors, checks for null before closing.
                        MainWindow.SQLConnectionClass.dbConnection = null;
                        logs.Write("Соединение с базой данных закрыто и освобождено.", "");
                    }
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.Message+ "\r"+ex.StackTrace);
                }

                // 2.  ОЧИСТКА ПУЛОВ:
                // Это самый надежный способ явно закрыть и освободить все соединения из ADO.NET пула.
                try
                {
                    // Clearing every pool closes the pooled physical connections as well. Those
                    // would otherwise keep the file open after the Close and Dispose calls above.
                    SQLiteConnection.ClearAllPools();
                    logs.Write("Очистка пулов соединений SQLite завершена.", "");
                }
                catch (Exception ex)
                {
                    logs.Write($"Ошибка при очистке пулов SQLite: {ex.Message}", "");
                }

                // 3.  Принудительный сбор мусора и ожидание завершения деструкторов
                System.GC.Collect();
                // The forced collection followed by waiting for finalizers lets any undisposed
                // SQLite objects release their file handles before the copy below.
                System.GC.WaitForPendingFinalizers();

                // 4. Теперь, когда все ресурсы освобождены, копируем файл.
                // Даже если кто-то все же остался, ClearAllPools() снизит эту вероятность до минимума.
                try
                {
                    // The previous copy is removed first, so that if the copy below fails, no
                    // stale copy from an earlier run is left for the dump to read.
                    File.Delete(dbCopy);
                }
                catch { }

                // 4.1 BACKUP - BEFORE FIX
                try
                {
                    if (System.IO.File.Exists(dbPath))
                    {
                        // Overwrite is allowed, and FixSqliteDump takes its dump from this copy
                        // rather than the live file.
                        System.IO.File.Copy(dbPath, dbCopy, true);
                        logs.Write($"База данных скопирована из {dbPath} в {dbCopy}", "");
                    }
                    else
                    {
                        logs.Write($"Ошибка: Исходный файл БД не найден: {dbPath}", "");
                    }
                }
                catch (Exception ex)
                {
                    logs.Write($"Ошибка при копировании или удалении: {ex.Message}", "");
                }
            }
        }


        /// <summary>
        /// Восстановление новой БД из дампа
        /// </summary>
        /// <param name="dbPath"></param>
        /// <returns></returns>
        public static bool fixDump(string dbPath)
        {
            // Rebuilds new.db by feeding dump.sql to sqlite3 through a small script: a batch file
            // on Windows, a bash script elsewhere. It expects FixSqliteDump to have written
            // dump.sql into the same temp folder. It returns true once the script has run and been
            // deleted, and false only when writing or starting the script throws. The caller is
            // responsible for copying new.db over the real database.
            string tempFolder = GetTempDirectory();
            string dbName = System.IO.Path.GetFileName(dbPath);
            string sqlitePath = GetSqliteToolPath();
            string dbCopy = System.IO.Path.Combine(tempFolder, dbName);
            string fileToRun = System.IO.Path.Combine(tempFolder, "dump.sql");
            string newDb = System.IO.Path.Combine(tempFolder, "new.db");

            string runner;
            string bat;
            
            if (IsWindows())
            {
                runner = System.IO.Path.Combine(tempFolder, "runner.bat");
                // The "<" redirection makes the shell feed dump.sql to sqlite3 as standard input,
                // executing the SQL into new.db.
                bat = $"\"{sqlitePath}\" \"{newDb}\" < \"{fileToRun}\"\r\n";
            }
            else
            {
                runner = System.IO.Path.Combine(tempFolder, "runner.sh");
                bat = $"#!/bin/bash\n\"{sqlitePath}\" \"{newDb}\" < \"{fileToRun}\"";
            }
            
            System.IO.File.WriteAllText(runner, bat);
            
            if (!IsWindows())
            {
                // Making the script executable is best effort. It is launched through /bin/bash
                // below, so this does not depend on the execute bit.
                try { Process.Start("chmod", $"+x \"{runner}\"").WaitForExit(); } catch {}
            }

            // Восстановление новой БД из дампа (sqlite3 new.db < dump.sql)
            try
            {
                Process process = new Process();
                if (IsWindows())
                {
                    // On Windows the batch file itself is the program to start. Elsewhere bash is
                    // started with the script path as its argument.
                    process.StartInfo.FileName = runner;
                }
                else
                {
                    process.StartInfo.FileName = "/bin/bash";
                    process.StartInfo.Arguments = runner;
                }
                
                process.StartInfo.UseShellExecute = false;
                process.StartInfo.CreateNoWindow = true;
                logs.Write($"Запуск восстановления дампа: {runner}", "");
                process.Start();
                process.WaitForExit(); 
                
                logs.Write($"Новая БД восстановлена из дампа", "");
                // The script is removed only after a normal run. On an exception it stays in the
                // temp folder and is overwritten next time.
                System.IO.File.Delete(runner);
                return true;  
            }
            catch (Exception ex)
            {
                logs.Write("Ошибка при восстановлении dump: " + ex.Message, "");
                return false;
            }
        }


        /// <summary>
        /// Dump half of the dump-and-reload repair. First createTemp copies the database into the
        /// temp folder and drops the shared connection, then downloadTools makes sure sqlite3 is
        /// present. A script then runs .dump on the copy into dump.sql. Every line containing
        /// "ROLLBACK;" has it replaced with "COMMIT;", and fixDump loads the edited dump into
        /// new.db. Each failure logs and returns false, while success returns fixDump's result.
        /// </summary>
        public static bool FixSqliteDump(string dbPath)
        {
            string tempFolder = GetTempDirectory();
            string dbName = System.IO.Path.GetFileName(dbPath);
            string sqlitePath = GetSqliteToolPath();
            string dbCopy = System.IO.Path.Combine(tempFolder, dbName); // Копия БД
            string dumpFilePath = System.IO.Path.Combine(tempFolder, "dump.sql"); // Файл дампа

            // After this call the shared connection is null and disposed, so every path out of
            // findErrors' dump branch has to reconnect.
            createTemp(tempFolder, dbPath, dbCopy, true);
            downloadTools();

            // Continues while either file exists, because the dump is read from the copy and only
            // needs the copy to be present.
            if (!System.IO.File.Exists(dbPath) && !System.IO.File.Exists(dbCopy))
            {
                logs.Write($"Ошибка: Файл базы данных не найден: {dbPath}", "");
                return false;
            }

            string runner;
            string bat;
            
            if (IsWindows())
            {
                runner = System.IO.Path.Combine(tempFolder, "runner_dump.bat");
                // The dump is written from dbCopy, not the live file, so sqlite3 reads a file no
                // pooled connection can be holding.
                bat = $"\"{sqlitePath}\" \"{dbCopy}\" .dump > \"{dumpFilePath}\"";
            }
            else
            {
                runner = System.IO.Path.Combine(tempFolder, "runner_dump.sh");
                bat = $"#!/bin/bash\n\"{sqlitePath}\" \"{dbCopy}\" .dump > \"{dumpFilePath}\"";
            }

            try
            {
                if (System.IO.File.Exists(dumpFilePath))
                {
                    // An old dump is removed so that the File.Exists check further down reflects
                    // only this run's output.
                    System.IO.File.Delete(dumpFilePath);
                }
                System.IO.File.WriteAllText(runner, bat);
                
                if (!IsWindows())
                {
                    try { Process.Start("chmod", $"+x \"{runner}\"").WaitForExit(); } catch {}
                }
                
                // Создание дампа (sqlite3 database .dump > dump.sql)
                Process process = new Process();
                if (IsWindows())
                {
                    process.StartInfo.FileName = runner;
                }
                else
                {
                    process.StartInfo.FileName = "/bin/bash";
                    process.StartInfo.Arguments = runner;
                }
                
                process.StartInfo.UseShellExecute = false;
                process.StartInfo.CreateNoWindow = true;
                logs.Write($"Создание дампа: {runner}", "");
                process.Start();
                process.WaitForExit();
                logs.Write($"Дамп успешно создан.", "");
                System.IO.File.Delete(runner);
            }
            catch (Exception ex)
            {
                logs.Write("Ошибка при создании дампа: " + ex.Message, "");
                return false;
            }

            if (File.Exists(dumpFilePath))
            {
                try
                {
                    // GetTempFileName creates an empty, uniquely named file, which the writer
                    // below then fills.
                    string tempFilePath = Path.GetTempFileName();

                    using (var reader = new StreamReader(dumpFilePath))
                    using (var writer = new StreamWriter(tempFilePath))
                    {
                        string line;
                        while ((line = reader.ReadLine()) != null)
                        {
                            // When the sqlite3 shell hits errors while dumping, it ends the script
                            // with ROLLBACK, which would undo everything loaded; COMMIT keeps the
                            // rows that were dumped. The replacement applies to any line
                            // containing the text, including row data.
                            writer.WriteLine(line.Replace("ROLLBACK;", "COMMIT;"));
                        }
                    }

                    File.Delete(dumpFilePath);
                    // The old dump is deleted first because File.Move here does not overwrite an
                    // existing destination.
                    File.Move(tempFilePath, dumpFilePath);

                    logs.Write("Строка 'ROLLBACK;' успешно заменена на 'COMMIT;'.", "");
                    
                    return fixDump(dbPath);
                }
                catch (Exception ex)
                {
                    logs.Write($"Ошибка при изменении файла дампа: {ex.Message}", "");
                    return false;
                }
            }
            else
            {
                logs.Write($"Ошибка: Файл дампа не найден: {dumpFilePath}", "");
                return false;
            }
        }


        public static  IDbConnection idbConverter()
        {
            // Returns the connection current at the moment of the call, so fixers run after repair
            // get the reconnected connection rather than an older one.
            return MainWindow.SQLConnectionClass.dbConnection;
        }

        public static async Task findErrors()
        {
            // Rows removed or rewritten below are backed up here, with one subfolder per source.
            // The subfolders are created only together with a new parent folder.
            string backupDir = Path.Combine(Methods.config.appDataFolder, "orderCheck", "bak", "dbErrors");
            // The trailing separator lets the backup file names below be appended straight onto
            // these paths.
            string UQbak = Path.Combine(backupDir, "UploadQueue") + Path.DirectorySeparatorChar;
            string FEbak = Path.Combine(backupDir, "FrontEntities") + Path.DirectorySeparatorChar;
            string Ebak = Path.Combine(backupDir, "Entities") + Path.DirectorySeparatorChar;
            string Rbak = Path.Combine(backupDir, "Reserves") + Path.DirectorySeparatorChar;
            if (!Directory.Exists(backupDir))
            {
                Directory.CreateDirectory(backupDir);
                Directory.CreateDirectory(UQbak);
                Directory.CreateDirectory(FEbak);
                Directory.CreateDirectory(Ebak);
                Directory.CreateDirectory(Rbak);
            }
            
            string sqlUQ = sqlCheckUploadQueue;
            string sqlFE = string.Format(sqlCheck, "FrontEntities");
            string sqlE = string.Format(sqlCheck, "Entities");
            string sqlR = sqlCheckReserves;

            // A running total of the database issues, fixer results and affected rows below; it
            // decides which final message is shown.
            int errorsCount = 0;
  
            // Integrity issues decide whether file-level repair runs, and their count is added to
            // the total later even if repair succeeds.
            var dbErrors = dbCheckErrors.CheckDatabaseIntegrity(MainWindow.SQLConnectionClass);
            if (dbErrors.Count >= 1)
            {
                // Recover steps are SQLite-specific
                if (!IsWindows() || !(MainWindow.SQLConnectionClass.dbConnection is System.Data.SqlServerCe.SqlCeConnection))
                {
                    // An empty path, as GetDatabasePath returns when it cannot resolve one, skips
                    // all recovery and goes straight to the fixers.
                    string dbPath = GetDatabasePath(MainWindow.SQLConnectionClass.dbConnection);
                    if (!string.IsNullOrEmpty(dbPath))
                    {
                        RecoverDatabase(dbPath);
                        if (pragmaCheck(MainWindow.SQLConnectionClass) >= 1)
                        {
                            logs.Write($".recover cannot fix database. Try another.", "");
                            // On success FixSqliteDump leaves new.db and dump.sql in the temp
                            // folder, and the block below installs new.db and cleans up.
                            if (FixSqliteDump(dbPath))
                            {
                                // attempt to finalize temp files and reconnect/fix again
                                try
                                {
                                    string tempFolder = GetTempDirectory();
                                    var now = DateTime.Now;
                                    string time = now.ToString("_ddMMyyHHmmss");

                                    var db = dbPath;
                                    var dump = System.IO.Path.Combine(tempFolder, "dump.sql");
                                    var newDb = System.IO.Path.Combine(tempFolder, "new.db");

                                    try
                                    {
                                        // A second backup of the current file is taken before the
                                        // overwrite, using the same timestamp suffix format as
                                        // RecoverDatabase.
                                        System.IO.File.Copy(db, db + $@"{time}.bak", true);
                                    }
                                    catch { }

                                    try
                                    {
                                        // The null check is needed because createTemp already set
                                        // dbConnection to null during FixSqliteDump.
                                        if (MainWindow.SQLConnectionClass.dbConnection != null)
                                        {
                                            MainWindow.SQLConnectionClass.dbConnection.Close();
                                        }

                                        System.IO.File.Copy(newDb, db, true);
                                    }
                                    catch (Exception ex)
                                    {
                                        logs.Write("Failed to replace DB file: " + ex.Message, "");
                                    }

                                    try
                                    {
                                        System.IO.File.Delete(newDb);
                                        // Both intermediates are removed so a later run cannot
                                        // pick up a stale dump or rebuilt file.
                                        System.IO.File.Delete(dump);
                                    }
                                    catch { }

                                    try
                                    {
                                        // A reconnect is required here because createTemp disposed
                                        // the previous connection.
                                        MainWindow.SQLConnectionClass = Methods.mainPageMethods.helpers.CheckConnection(db);
                                    }
                                    catch (Exception ex)
                                    {
                                        logs.Write("SQLConnectionClass reconnection failed:" + ex.Message, "");
                                    }

                                    try
                                    {
                                        if (pragmaCheck(MainWindow.SQLConnectionClass) >= 1)
                                        {
                                          logs.Write($".dump cannot fix database.", "");
                                        }
                                        else
                                        {
                                          logs.Write($".dump fixed database.", "");
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        logs.Write("Final pragmaCheck failed:" + ex.Message, "");
                                    }
                                }
                                catch (Exception ex)
                                {
                                    logs.Write(".dump process failed:" + ex.Message, "");
                                }
                            }
                            else
                            {
                                logs.Write($".dump cannot fix database.", "");
                                try
                                {
                                    // The shared connection was already dropped by createTemp
                                    // inside FixSqliteDump, so it is reopened even though the dump
                                    // path failed.
                                    MainWindow.SQLConnectionClass = Methods.mainPageMethods.helpers.CheckConnection(dbPath);
                                }
                                catch (Exception ex)
                                {
                                    logs.Write("SQLConnectionClass reconnection failed:" + ex.Message, "");
                                }
                            }
                        }
                        else
                        {
                            logs.Write($".recover fixed database.", "");
                        }
                    }
                }
            }


            try
            {
                // Each fixer runs in its own try block, so one failing fixer is logged and the
                // rest still run. Their returned counts are added to the total.
                errorsCount = errorsCount + fixCafeSession.fix();
            }
            catch (Exception ex)
            {
                logs.Write($"ERROR fixCafeSession: {ex.Message}\r{ex.StackTrace}", "");
            }
            
            try
            {
                errorsCount = errorsCount + fixClosing.run();
            }
            catch (Exception ex)
            {
                logs.Write($"ERROR fixClosing: {ex.Message}\r{ex.StackTrace}", "");
            }

            try
            {
                errorsCount = errorsCount + fixFiscalizedBeforePaymentFull.run();
            }
            catch (Exception ex)
            {
                logs.Write($"ERROR fixFiscalizedBeforePaymentFull: {ex.Message}\r{ex.StackTrace}", "");
            }

            try
            {
                // idbConverter is called at this point, so the fixer receives the connection that
                // exists after any repair and reconnect above.
                errorsCount = errorsCount + kitchenOrderFix.RemoveDuplicateKitchenOrders(idbConverter());
            }
            catch (Exception ex)
            {
                logs.Write($"ERROR kitchenOrderFix: {ex.Message}\r{ex.StackTrace}", "");
            }

            try
            {
                errorsCount = errorsCount + OrderCheck.Windows.diagnostic.dbFixScripts.frontToolsMethods.fixOrderWitoutWaiter.run() ;
            }
            catch (Exception ex)
            {
                logs.Write($"ERROR fixOrderWitoutWaiter: {ex.Message}\r{ex.StackTrace}", "");
            }

            try
            {
                errorsCount = errorsCount + OrderCheck.Windows.diagnostic.dbFixScripts.dbFixKitchenDublicates.FixDuplicateOrderItems(idbConverter());
            }
            catch (Exception ex)
            {
                logs.Write($"ERROR FindDuplicateOrderItems: {ex.Message}\r{ex.StackTrace}", "");
            }

            try
            {
                // The integrity issue count is added even when .recover or the dump path has since
                // repaired the file.
                errorsCount = errorsCount + dbErrors.Count;
            }
            catch (Exception ex)
            {
                logs.Write($"ERROR errorsList: {ex.Message}\r{ex.StackTrace}", "");
            }


            try
            {
                // A null result is treated as zero rows and only logged.
                var UploadQueueData = await SQLUsage.PullData(sqlUQ, MainWindow.SQLConnectionClass);

                if (UploadQueueData != null)
                {
                    logs.Write("Table UploadQueue found "+ UploadQueueData.DefaultView.Count + " errors", "");

                    string deleteList = "";

                    if (UploadQueueData.DefaultView.Count >= 1)
                    {
                        foreach (DataRowView rowUpload in UploadQueueData.DefaultView)
                        {
                            try
                            {
                                // UploadQueue fields are read by position from SELECT *: 1 as id,
                                // 2 as type, 4 as xml. The other tables below use positions 0, 1
                                // and 2, so a change in column order changes what is backed up and
                                // deleted.
                                var _id = rowUpload[1].ToString();
                                var _type = rowUpload[2].ToString();
                                var _xml = rowUpload[4].ToString();

                                // The backup is written before the delete, so each deleted row has
                                // a file named bak_, its id, "_yyyyMMddHH_mmss" and .xml. Two rows
                                // with the same id in the same second would share one file.
                                File.WriteAllText($@"{UQbak}bak_{_id}" + DateTime.Now.ToString("_yyyyMMddHH_mmss") + ".xml",
                                    $"id:{_id}\rtype:{_type}\rxml:{_xml}");

                                // Single quotes in the id are doubled so it can sit inside the
                                // quoted SQL literal.
                                SQLUsage.RunRawAndReturn($"DELETE From UploadQueue WHERE id = '{_id.Replace("'", "''")}';", MainWindow.SQLConnectionClass);

                                // The empty check avoids a leading separator, so ids A then B give
                                // "A\rB".
                                deleteList = deleteList + (String.IsNullOrEmpty(deleteList) ? "" : "\r") + _id;

                                // A row is counted only when its backup and delete both completed.
                                // Any exception skips the row silently through the empty catch.
                                errorsCount = errorsCount + 1;
                            }
                            catch
                            {

                            }
                        }
                        logs.Write("Deleted id:\r" + deleteList, "");
                    }
                }
                else
                {
                    logs.Write("Table UploadQueue found 0 errors", "");
                }
            }
            catch ( Exception ex)
            {
                logs.Write($"ERROR UQ: {ex.Message}\r{ex.StackTrace}", "");
            }

            try
            {
                var FrontEntitiesData = await SQLUsage.PullData(sqlFE, MainWindow.SQLConnectionClass);

                if (FrontEntitiesData != null)
                {
                    logs.Write("Table FrontEntities found " + FrontEntitiesData.DefaultView.Count + " errors", "");

                    string deleteList = "";

                    if (FrontEntitiesData.DefaultView.Count >= 1)
                    {
                        foreach (DataRowView rowUpload in FrontEntitiesData.DefaultView)
                        {
                            try
                            {
                                // FrontEntities rows are read as id, type and xml from positions
                                // 0, 1 and 2 of SELECT *.
                                var _id = rowUpload[0].ToString();
                                var _type = rowUpload[1].ToString();
                                var _xml = rowUpload[2].ToString();

                                File.WriteAllText($@"{FEbak}bak_{_id}" + DateTime.Now.ToString("_yyyyMMddHH_mmss") + ".xml",
                                    $"id:{_id}\rtype:{_type}\rxml:{_xml}");

                                // Each matching FrontEntities row is deleted after its backup,
                                // with the same quote doubling for the id.
                                SQLUsage.RunRawAndReturn($"DELETE From FrontEntities WHERE id = '{_id.Replace("'", "''")}';", MainWindow.SQLConnectionClass);

                                deleteList = deleteList + (String.IsNullOrEmpty(deleteList) ? "" : "\r") + _id;

                                errorsCount = errorsCount + 1;
                            }
                            catch
                            {

                            }
                        }
                        logs.Write("Deleted id:\r" + deleteList, "");
                    }
                }
                else
                {
                    logs.Write("Table FrontEntities found 0 errors", "");
                }
            }
            catch ( Exception ex)
            {
                logs.Write($"ERROR FE: {ex.Message}\r{ex.StackTrace}", "");
            }

            try
            {
                var EntitiesData = await SQLUsage.PullData(sqlE, MainWindow.SQLConnectionClass);

                if (EntitiesData != null)
                {
                    logs.Write("Table Entities found " + EntitiesData.DefaultView.Count + " errors", "");

                    string deleteList = "";

                    if (EntitiesData.DefaultView.Count >= 1)
                    {
                        foreach (DataRowView rowUpload in EntitiesData.DefaultView)
                        {
                            try
                            {
                                // Entities rows use the same positions 0, 1 and 2 as
                                // FrontEntities.
                                var _id = rowUpload[0].ToString();
                                var _type = rowUpload[1].ToString();
                                var _xml = rowUpload[2].ToString();

                                File.WriteAllText($@"{Ebak}bak_{_id}" + DateTime.Now.ToString("_yyyyMMddHH_mmss") + ".xml",
                                    $"id:{_id}\rtype:{_type}\rxml:{_xml}");

                                // Each matching Entities row is deleted after its backup, with the
                                // same quote doubling for the id.
                                SQLUsage.RunRawAndReturn($"DELETE From Entities WHERE id = '{_id.Replace("'", "''")}';", MainWindow.SQLConnectionClass);

                                deleteList = deleteList + (String.IsNullOrEmpty(deleteList) ? "" : "\r") + _id;

                                errorsCount = errorsCount + 1;
                            }
                            catch
                            {

                            }
                        }
                        logs.Write("Deleted id:\r" + deleteList, "");
                    }
                }
                else
                {
                    logs.Write("Table Entities found 0 errors", "");
                }
            }
            catch (Exception ex)
            {
                logs.Write($"ERROR E: {ex.Message}\r{ex.StackTrace}", "");
            }

            try
            {
                var ReservesData = await SQLUsage.PullData(sqlR, MainWindow.SQLConnectionClass);

                if (ReservesData != null)
                {
                    logs.Write("Reserves found " + ReservesData.DefaultView.Count + " errors", "");

                    string deleteList = "";

                    if (ReservesData.DefaultView.Count >= 1)
                    {
                        foreach (DataRowView rowUpload in ReservesData.DefaultView)
                        {
                            try
                            {
                                // The reserves query selects FrontEntities rows, so the same
                                // positions 0, 1 and 2 apply.
                                var _id = rowUpload[0].ToString();
                                var _type = rowUpload[1].ToString();
                                var _xml = rowUpload[2].ToString();


                                // The original row is backed up before its xml is rewritten, so
                                // the removed reserveId value stays in the file.
                                File.WriteAllText($@"{Rbak}bak_{_id}" + DateTime.Now.ToString("_yyyyMMddHH_mmss") + ".xml",
                                    $"id:{_id}\rtype:{_type}\rxml:{_xml}");

                                deleteList = deleteList + (String.IsNullOrEmpty(deleteList) ? "" : "\r") + _id;

                                // The lazy pattern removes each reserveId element separately,
                                // including any line breaks inside it. For example,
                                // "<a><reserveId>5</reserveId><b/>" becomes "<a><b/>".
                                _xml = Regex.Replace(_xml, @"<reserveId>([\s\S]*?)</reserveId>", "");
                                if(_xml.Contains("'"))
                                {
                                    // Single quotes are doubled so the edited xml can be embedded
                                    // as a SQL string literal in the UPDATE below.
                                    _xml = _xml.Replace("'", "''");
                                }
                                // Orphaned reserve references are repaired in place rather than
                                // deleted, which is why this section logs "Fixed" instead of
                                // "Deleted".
                                SQLUsage.RunRawAndReturn($"UPDATE FrontEntities SET xml = '{_xml}' WHERE id = '{_id.Replace("'", "''")}';", MainWindow.SQLConnectionClass);

                                errorsCount = errorsCount + 1;
                            }
                            catch
                            {

                            }
                        }
                        logs.Write("Fixed id:\r" + deleteList, "");
                    }
                }
                else
                {
                    logs.Write("Reserves found 0 errors", "");
                }
            }
            catch (Exception ex)
            {
                logs.Write($"ERROR RE: {ex.Message}\r{ex.StackTrace}", "");
            }

            // The message box shows the combined total, so a run with only integrity issues still
            // reports "Fixed errors" even if repair did not succeed.
            if (errorsCount == 0)
            {
                logs.Write("Nothing to fix.", "");
                logs.Write("ЗАВЕРШЕНО! COMPLETE!", "");
                MainWindow.msgBox("Nothing to fix.");
            }
            else
            {

                logs.Write("Fixed errors: " + errorsCount, "");
                logs.Write("ЗАВЕРШЕНО! COMPLETE!", "");
                MainWindow.msgBox("Fixed errors: " + errorsCount);
            }
        }
    }
}
