/*
 * Copies data between two local database files chosen by the user. Each file-picker handler asks
 * FrontSQL.IdentifyDatabase whether its file is SQL CE or SQLite, then stores that answer and the
 * path in the page's properties. run_Click reads them, refuses mixed types and builds a connection
 * string for each file. It then hands both strings to DatabaseSyncer or SQLiteSyncer on a
 * background task, passing through the deleteBeforeSync check box. Messages and errors go to
 * logs.Write.
 */
using Microsoft.Win32;
using OrderCheck.DataBaseSyncCS;
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;

namespace OrderCheck.Windows.SyncTests
{
    public partial class frontDatabaseSyncRepair : Page
    {
        public frontDatabaseSyncRepair()
        {
            InitializeComponent();
            DataContext = VM._dataContext;
        }

        private void logsBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Both the text box and the surrounding scroll viewer are moved to the end so new log
            // lines stay in view.
            logsBox.ScrollToEnd();
            scroll.ScrollToEnd();
        }

        private void firstDB_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // CheckFileExists is false, so the name of a file that does not exist yet is
                // accepted; only its folder must exist.
                OpenFileDialog openFileDialog1 = new OpenFileDialog
                {
                    Filter = "Database (*.sdf, *.db)|*.sdf;*.db|All files (*.*)|*.*",
                    CheckFileExists = false,
                    CheckPathExists = true,
                    Multiselect = false,
                    Title = VM._dataContext.lang.databaseChooseFile
                };

                if (openFileDialog1.ShowDialog().GetValueOrDefault())
                {
                    switch (FrontSQL.IdentifyDatabase(openFileDialog1.FileName))
                    {
                        case FrontSQL.DatabaseType.SqlCe:
                            firstSqlCe = true;
                            break;

                        case FrontSQL.DatabaseType.SQLite:
                            firstSqlCe = false;
                            break;

                        // Any other type throws before the flag and path are assigned, so the
                        // previous choice stays in place and only the message is logged.
                        default:
                            throw new ArgumentOutOfRangeException("type", "Неподдерживаемый тип базы данных.");
                    }

                    // The path is kept in firstPathString for run_Click and shown in the firstPath
                    // label.
                    firstPathString = openFileDialog1.FileName;
                    firstPath.Content = openFileDialog1.FileName;
                }
            }
            catch (Exception ex)
            {
                logs.Write(ex.Message);
            }
        }

        private void secondDB_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                OpenFileDialog openFileDialog1 = new OpenFileDialog
                {
                    Filter = "Database (*.sdf, *.db)|*.sdf;*.db|All files (*.*)|*.*",
                    CheckFileExists = false,
                    CheckPathExists = true,
                    Multiselect = false,
                    Title = VM._dataContext.lang.databaseChooseFile
                };
                if (openFileDialog1.ShowDialog().GetValueOrDefault())
                {
                    // Mirrors firstDB_Click but fills the second flag and path.
                    switch (FrontSQL.IdentifyDatabase(openFileDialog1.FileName))
                    {
                        case FrontSQL.DatabaseType.SqlCe:
                            secondSqlCe = true;
                            break;

                        case FrontSQL.DatabaseType.SQLite:
                            secondSqlCe = false;
                            break;

                        default:
                            throw new ArgumentOutOfRangeException("type", "Неподдерживаемый тип базы данных.");
                    }

                    secondPathString = openFileDialog1.FileName;
                    secondPath.Content = openFileDialog1.FileName;
                }
            }
            catch (Exception ex)
            {
                logs.Write(ex.Message);
            }
        }

        /// <summary>
        /// Both flags start false, so a side that was never chosen counts as SQLite with a null
        /// path.
        /// </summary>
        public bool firstSqlCe { get; set; } = false;

        public bool secondSqlCe { get; set; } = false;

        public string firstPathString { get; set; }

        public string secondPathString { get; set; }

        private async void run_Click(object sender, RoutedEventArgs e)
        {
            // The check box is read here on the UI thread and captured by the task lambdas below.
            bool deleteBeforeSyncDatabase = (bool)deleteBeforeSync.IsChecked;

            // Checked before any connection string is built. Because the types must match, the
            // later test of secondSqlCe decides the syncer for both files.
            if (firstSqlCe != secondSqlCe)
            {
                MainWindow.msgBox("Разные типы БД не поддерживаются");
                return;
            }

            string firstdbConnectionString = null;
            if (firstSqlCe)
            {
                firstdbConnectionString = "Data Source=" + firstPathString + ";";
            }
            else
            {
                // SQLite strings add Version=3, so a.db gives "Data Source=a.db;Version=3;", while
                // SQL CE gets only the Data Source part.
                firstdbConnectionString = "Data Source=" + firstPathString + ";Version=3;";
            }

            string seconddbConnectionString = null;
            if (secondSqlCe)
            {
                seconddbConnectionString = "Data Source=" + secondPathString + ";";
            }
            else
            {
                seconddbConnectionString = "Data Source=" + secondPathString + ";Version=3;";
            }



            try
            {
                if (secondSqlCe)
                {
                    // Task.Run keeps the UI responsive during the sync. An exception thrown inside
                    // the task resurfaces at await and is logged by the catch below.
                    await Task.Run(() =>
                    {
                        logs.Write("Синхронизация SQLCe запущена.");
                        DatabaseSyncer sync = new DatabaseSyncer();
                        sync.SyncDatabases(firstdbConnectionString, seconddbConnectionString, deleteBeforeSyncDatabase);
                        logs.Write("Синхронизация SQLCe завершена.");
                    });
                }
                else
                {
                    await Task.Run(() =>
                    {
                        logs.Write("Синхронизация SQLite запущена.");
                        SQLiteSyncer sync = new SQLiteSyncer();
                        sync.SyncDatabases(firstdbConnectionString, seconddbConnectionString, deleteBeforeSyncDatabase);

                    });
                }
            }
            catch (Exception ex)
            {
                logs.Write(ex.Message);
            }
        }
    }
}
