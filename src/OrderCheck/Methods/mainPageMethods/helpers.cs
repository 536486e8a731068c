/*
 * Holds XML formatting helpers, the order-button handler and the code that opens the front
 * database as either SQLite or SQL Server Compact. ToPrettyXml and XMLRead parse XML without
 * throwing on bad input: the first returns the original string, the second an empty document.
 * CheckConnection and CheckConnectionNew pick the engine from the file extension and call
 * CheckSQLite or CheckSQLCE, which return an open connection or null. For one SQL CE open error
 * code, verify checks the file and may repair it after asking the user, before a single retry.
 */
using System;
using System.Data.SQLite;
using System.Data.SqlServerCe;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Windows.Controls;
using System.Xml;
using static OrderCheck.MainWindow;
using System.Windows;

namespace OrderCheck.Methods.mainPageMethods
{
    class helpers
    {
        //xml helpers
        public static string ToPrettyXml(string str, XmlWriterSettings settings = null)
        {
            // Null, empty or whitespace input comes back unchanged, without parsing.
            if (string.IsNullOrWhiteSpace(str))
                return str;
            try
            {
                var doc = new XmlDocument();
                doc.LoadXml(str);
                // The default output is indented UTF-8 without an XML declaration; with
                // CheckCharacters off, characters that are invalid in XML are written without an
                // exception.
                if (settings == null)
                    settings = new XmlWriterSettings()
                    {
                        Indent = true,
                        Encoding = Encoding.UTF8,
                        CheckCharacters = false,
                        OmitXmlDeclaration = true
                    };
                using (var output = new StringWriter())
                {
                    using (var writer = XmlWriter.Create(output, settings))
                    {
                        doc.Save(writer);
                    }
                    output.Flush();
                    return output.ToString();
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message + "\r" + ex.StackTrace);
            }
            // Parse or write failures are logged to the console and the original string is
            // returned, so callers get either pretty XML or their own input.
            return str;
        }

        public static XmlDocument XMLRead(string str, XmlWriterSettings settings = null)
        {
            // Returned even when LoadXml fails, in which case it is empty and DocumentElement is
            // null.
            XmlDocument returnDoc = new XmlDocument();
            try
            {
                returnDoc.LoadXml(str);
                if (settings == null)
                    settings = new XmlWriterSettings()
                    {
                        CheckCharacters = false,
                        Indent = true,
                        Encoding = Encoding.UTF8,
                        OmitXmlDeclaration = true
                    };
                using (var output = new StringWriter())
                {
                    using (var writer = XmlWriter.Create(output, settings))
                    {
                        returnDoc.Save(writer);
                    }
                    output.Flush();
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message + "\r" + ex.StackTrace);
            }
            return returnDoc;
        }

        public static XmlDocument xmlFormat(string xml)
        {
            return XMLRead(xml);
        }

        /// <summary>
        /// Handler for a button whose DataContext is an OrdersInfo: it puts that order's id into
        /// the search field, collapses the opened-order view and reruns orderItemsSearch.Searching.
        /// </summary>
        public static void Button_Click(object sender, RoutedEventArgs e)
        {
            VM._dataContext.orderNumberOrId = ((OrdersInfo)((Button)sender).DataContext).id;
            VM._dataContext.orderOpened = Visibility.Collapsed;
            orderItemsSearch.Searching(MainWindow.SQLConnectionClass);
        }

        /// <summary>
        /// Returns an open connection, or null after logging and closing when Open fails.
        /// </summary>
        public static SQLiteConnection CheckSQLite(string databasePath)
        {
            var connectionSqLite = new SQLiteConnection();
            connectionSqLite.ConnectionString = "Data Source = " + databasePath + ";Version=3;";
            try
            {
                connectionSqLite.Open();
                return connectionSqLite;
            }
            catch (Exception ex)
            {
                logs.Write(ex.Message, "");
                connectionSqLite.Close();
                return null;
            }
        }

        public static SqlCeConnection CheckSQLCE(string databasePath)
        {
            var connectionSQLCE = new SqlCeConnection();
            connectionSQLCE.ConnectionString = "Data Source = " + databasePath + ";Persist Security Info=False;Max Database Size=4091";
            try
            {
                connectionSQLCE.Open();
                return connectionSQLCE;
            }
            catch (SqlCeException ex)
            {
                logs.Write(ex.Message + " NativeError: " + ex.NativeError, "");
                connectionSQLCE.Close();
                // Only this native error code leads to verify and one more Open; whatever verify
                // returns, the retry runs, and if it fails the error is logged and null is
                // returned.
                if (ex.NativeError == 25017)
                {
                    try
                    {
                        verify(databasePath);
                        connectionSQLCE.Open();
                        return connectionSQLCE;
                    }
                    catch (SqlCeException ex1)
                    {
                        logs.Write(ex1.Message + " NativeError: " + ex1.NativeError, "");
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// The ".db" test is case-sensitive: "front.db" opens with SQLite, but "front.DB" and every
        /// other name are opened as SQL CE, and the sqlCe flag records the choice.
        /// </summary>
        public static SQLConnectionClass CheckConnection(string databasePath)
        {
            SQLConnectionClass sqlConnectionClass = new SQLConnectionClass();
            if (databasePath.EndsWith(".db"))
            {
                sqlConnectionClass.sqlCe = false;
            }
            else
            {
                sqlConnectionClass.sqlCe = true;
            }
            if (sqlConnectionClass.sqlCe)
            {
                sqlConnectionClass.dbConnection = CheckSQLCE(databasePath);
            }
            else
            {
                sqlConnectionClass.dbConnection = CheckSQLite(databasePath);
            }
            return sqlConnectionClass;
        }

        /// <summary>
        /// Matching is case-insensitive: ".sdf" opens SQL CE and ".db" opens SQLite, while any
        /// other extension leaves dbConnection unset; the sqlCe flag is not set in either branch.
        /// </summary>
        public static SQLConnectionClass CheckConnectionNew(string databasePath)
        {
            SQLConnectionClass sqlConnectionClass = new SQLConnectionClass();
            if (databasePath.ToLower().EndsWith(".sdf"))
            {
                sqlConnectionClass.dbConnection = CheckSQLCE(databasePath);
            }
            else if (databasePath.ToLower().EndsWith(".db"))
            {
                sqlConnectionClass.dbConnection = CheckSQLite(databasePath);
            }
            return sqlConnectionClass;
        }

        /// <summary>
        /// Returns true when the file verifies, or when the user agrees and Repair succeeds; it
        /// returns false when the user declines or the repair throws.
        /// </summary>
        static bool verify(string databasePath)
        {
            SqlCeEngine engine = new SqlCeEngine("Data Source = " + databasePath);
            if (!engine.Verify())
            {
                logs.Write("Database is corrupted.", "");
                try
                {
                    if (MainWindow.msgBox("Database is corrupted. Repair?", "Error", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                    {
                        try
                        {
                            // DeleteCorruptedRows repairs in place by dropping rows that cannot be
                            // recovered; null passes no new connection string.
                            engine.Repair(null, RepairOption.DeleteCorruptedRows);
                            return true;
                        }
                        catch (SqlCeException ex)
                        {
                            logs.Write(ex.Message, "");
                            return false;
                        }
                    }
                    else
                        return false;
                }
                catch (SqlCeException ex)
                {
                    logs.Write(ex.Message, "");
                    return false;
                }
            }
            return true;
        }
    }
}
