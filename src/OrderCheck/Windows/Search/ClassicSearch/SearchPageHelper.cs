using System;
using System.Data;
using System.Threading.Tasks;
using OrderCheck;
using OrderCheck.language;

namespace CLEAR.CleverConnectionPool
{
    /// <summary>The SQL editor page's texts.</summary>
    public class searchVM
    {
        public langModel lang { get; set; } = VM._dataContext.lang;
    }

    /// <summary>One statement's outcome: its rows (null when it gives no data set) and its message.</summary>
    public class resultSearch
    {
        public DataView DataView { get; set; }
        public string response { get; set; }
        public bool IsError { get; set; }
    }

    public static class SearchPageHelper
    {
        /// <summary>
        /// Runs one statement on the opened database (or on the given one). A statement of a script
        /// has its number before its message. Errors come back as the message, with IsError.
        /// </summary>
        public static async Task<resultSearch> StartSearchAsync(string sql, bool script, int tab = 0, SQLConnectionClass connection = null)
        {
            var lang = VM._dataContext.lang;
            string head = script ? string.Format("{0} ({1}): ", lang.query, tab) : "";
            try
            {
                var (rows, changed) = await SQLUsage.RunScript(sql, connection ?? Opened());
                if (rows != null)
                {
                    return new resultSearch { DataView = rows.DefaultView, response = head + string.Format(lang.rowsFound, changed) };
                }
                bool delete = sql.TrimStart().StartsWith("delete", StringComparison.OrdinalIgnoreCase);
                return new resultSearch { response = head + string.Format(delete ? lang.rowsDeleted : lang.rowsUpdated, changed) };
            }
            catch (Exception ex)
            {
                return new resultSearch { response = head + ex.Message, IsError = true };
            }
        }

        /// <summary>The database the main window opened.</summary>
        private static SQLConnectionClass Opened() => MainWindow.SQLConnectionClass;
    }
}
