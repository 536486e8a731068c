using System.Data.SqlServerCe;

namespace OrderCheck.Windows.EventsViewer.LogViewerApp
{
    /// <summary>
    /// Transactions are read from SQL Server Compact .sdf files, whereas ServerEvents come from a
    /// text log.
    /// </summary>
    public enum LogSourceType
    {
        /// <summary>
        /// fsserver8.log - основные события на стороне сервера.
        /// </summary>
        ServerEvents,

        /// <summary>
        /// Transactions*.sdf - транзакции (платежи и прочее).
        /// </summary>
        Transactions
    }
}
