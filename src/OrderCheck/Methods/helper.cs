/*
 * Shared helpers: a one-time file copy of the open database, plus two shortcuts that turn a query
 * result or a raw XML string into a root XmlElement through helpers.xmlFormat.
 */
using OrderCheck.Methods.mainPageMethods;
using System;
using System.IO;
using System.Xml;
using static OrderCheck.MainWindow;

namespace OrderCheck.Methods
{

    class helper
    {
        /// <summary>
        /// Set after the first successful copy, so later calls in the same process return an empty
        /// string and make no new backup.
        /// </summary>
        public static bool isBackUp;
        /// <summary>
        /// Returns the backup message ending in CRLF, "ERROR" when the copy fails, or "" if a
        /// backup was already made.
        /// </summary>
        public static string makeBackup()
        {
            string returnString = "";
            if (!isBackUp)
            {
                // Stamp order is day, month, year, minutes, hours, seconds; the copy sits beside
                // the database file with a .bak extension.
                string time = DateTime.Now.ToString("ddMMyymmHHss");
                string databasePath = _databasePath;
                string databaseNewPath = _databasePath + "_" + time + ".bak";
                try
                {
                    try
                    {
                        // The shared connection is closed before copying so the database file is
                        // not held open during File.Copy; it is reopened afterwards on both
                        // success and failure.
                        MainWindow.SQLConnectionClass.dbConnection.Close();
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine("Close: " + ex.Message + "\r" + ex.StackTrace);
                    }
                    // File.Copy does not overwrite, so a name clash with an existing backup lands
                    // in the catch and returns "ERROR".
                    File.Copy(databasePath, databaseNewPath);
                    isBackUp = true;
                    logs.Write("Backup created - " + databaseNewPath, "");
                    returnString += "Backup created - " + databaseNewPath + "\r\n";
                    try
                    {
                        MainWindow.SQLConnectionClass.dbConnection.Open();
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine("Open: " + ex.Message + "\r" + ex.StackTrace);
                    }
                }
                catch (Exception ex)
                {
                    returnString = "ERROR";
                    Console.WriteLine(ex.Message + "\r" + ex.StackTrace);
                    try
                    {
                        MainWindow.SQLConnectionClass.dbConnection.Open();
                    }
                    catch (Exception openEx)
                    {
                        Console.WriteLine("Open: " + openEx.Message + "\r" + openEx.StackTrace);
                    }
                }
            }
            return returnString;
        }

        public static XmlElement getXML(string sqlRequest, SQLConnectionClass searchConnection)
        {
            // If the result cannot be parsed, xmlFormat yields an empty document and
            // DocumentElement is null.
            return helpers.xmlFormat(SQLUsage.GetDataTable(sqlRequest, searchConnection)).DocumentElement;
        }

        public static XmlElement fromXML(string xml)
        {
            return helpers.xmlFormat(xml).DocumentElement;
        }
    }
}
