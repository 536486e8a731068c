// Stand-in for Microsoft SQL Server Compact's ADO.NET provider (System.Data.SqlServerCe), which no
// registry serves. It hands on to System.Data.SQLite: an .sdf file is opened as an SQLite file.
// Only the members that OrderCheck calls are here.
using System.Data.Common;
using System.Data.SQLite;

namespace System.Data.SqlServerCe
{
    public enum RepairOption
    {
        DeleteCorruptedRows
    }

    public class SqlCeException : DbException
    {
        /// <summary>SQL CE's "the database file is corrupted" number, given for SQLite's CORRUPT and NOTADB.</summary>
        private const int FileCorrupted = 25017;

        public SqlCeException(SQLiteException inner) : base(inner.Message, inner)
        {
            var code = (SQLiteErrorCode)((int)inner.ResultCode & 0xFF);
            NativeError = code == SQLiteErrorCode.Corrupt || code == SQLiteErrorCode.NotADb ? FileCorrupted : (int)inner.ResultCode;
        }

        public int NativeError { get; }

        internal static T Wrap<T>(Func<T> call)
        {
            try { return call(); }
            catch (SQLiteException ex) { throw new SqlCeException(ex); }
        }
    }

    public sealed class SqlCeConnection : DbConnection
    {
        private string connectionString = "";
        internal readonly SQLiteConnection Inner = new SQLiteConnection();

        public SqlCeConnection() { }

        public SqlCeConnection(string connectionString) { ConnectionString = connectionString; }

        /// <summary>The SQL CE string as given; SQLite gets its data source only, the SQL CE-only keys dropped.</summary>
        public override string ConnectionString
        {
            get => connectionString;
            set
            {
                connectionString = value ?? "";
                var given = new DbConnectionStringBuilder { ConnectionString = connectionString };
                var sqlite = new SQLiteConnectionStringBuilder();
                if (given.TryGetValue("Data Source", out object path)) sqlite.DataSource = path.ToString().Trim();
                Inner.ConnectionString = sqlite.ConnectionString;
            }
        }

        public override string Database => Inner.Database;
        public override string DataSource => Inner.DataSource;
        public override string ServerVersion => Inner.ServerVersion;
        public override ConnectionState State => Inner.State;
        public override void ChangeDatabase(string databaseName) => Inner.ChangeDatabase(databaseName);
        public override void Close() => Inner.Close();
        /// <summary>Opens the file and reads its schema version, so that a damaged file fails here as it does in SQL CE.</summary>
        public override void Open() => SqlCeException.Wrap(() => { Inner.Open(); using (var check = new SQLiteCommand("PRAGMA schema_version;", Inner)) return check.ExecuteScalar(); });
        public override DataTable GetSchema(string collectionName) => Inner.GetSchema(collectionName);
        public new SqlCeCommand CreateCommand() => new SqlCeCommand(null, this);
        protected override DbCommand CreateDbCommand() => CreateCommand();
        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel) => Inner.BeginTransaction(isolationLevel);

        protected override void Dispose(bool disposing)
        {
            if (disposing) Inner.Dispose();
            base.Dispose(disposing);
        }
    }

    public sealed class SqlCeCommand : DbCommand
    {
        private readonly SQLiteCommand inner = new SQLiteCommand();
        private SqlCeConnection connection;

        public SqlCeCommand() { }

        public SqlCeCommand(string commandText, SqlCeConnection connection)
        {
            CommandText = commandText;
            Connection = connection;
        }

        public override string CommandText { get => inner.CommandText; set => inner.CommandText = value; }
        public override int CommandTimeout { get => inner.CommandTimeout; set => inner.CommandTimeout = value; }
        public override CommandType CommandType { get => inner.CommandType; set => inner.CommandType = value; }
        public override bool DesignTimeVisible { get; set; }
        public override UpdateRowSource UpdatedRowSource { get => inner.UpdatedRowSource; set => inner.UpdatedRowSource = value; }
        public new SQLiteParameterCollection Parameters => inner.Parameters;
        protected override DbParameterCollection DbParameterCollection => inner.Parameters;

        public new SqlCeConnection Connection
        {
            get => connection;
            set { connection = value; inner.Connection = value?.Inner; }
        }

        protected override DbConnection DbConnection
        {
            get => connection;
            set => Connection = (SqlCeConnection)value;
        }

        protected override DbTransaction DbTransaction
        {
            get => inner.Transaction;
            set => inner.Transaction = (SQLiteTransaction)value;
        }

        public override void Cancel() => inner.Cancel();
        public override int ExecuteNonQuery() => SqlCeException.Wrap(inner.ExecuteNonQuery);
        public override object ExecuteScalar() => SqlCeException.Wrap(inner.ExecuteScalar);
        public override void Prepare() => inner.Prepare();
        protected override DbParameter CreateDbParameter() => inner.CreateParameter();
        public new SqlCeDataReader ExecuteReader() => ExecuteReader(CommandBehavior.Default);
        public new SqlCeDataReader ExecuteReader(CommandBehavior behavior) => new SqlCeDataReader(SqlCeException.Wrap(() => inner.ExecuteReader(behavior)));
        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior) => ExecuteReader(behavior);

        protected override void Dispose(bool disposing)
        {
            if (disposing) inner.Dispose();
            base.Dispose(disposing);
        }
    }

    public sealed class SqlCeDataReader : DbDataReader
    {
        private readonly SQLiteDataReader inner;

        internal SqlCeDataReader(SQLiteDataReader inner) { this.inner = inner; }

        public override object this[int ordinal] => inner[ordinal];
        public override object this[string name] => inner[name];
        public override int Depth => inner.Depth;
        public override int FieldCount => inner.FieldCount;
        public override bool HasRows => inner.HasRows;
        public override bool IsClosed => inner.IsClosed;
        public override int RecordsAffected => inner.RecordsAffected;
        public override bool Read() => SqlCeException.Wrap(inner.Read);
        public override bool NextResult() => SqlCeException.Wrap(inner.NextResult);
        public override void Close() => inner.Close();
        public override DataTable GetSchemaTable() => inner.GetSchemaTable();
        public override bool GetBoolean(int ordinal) => inner.GetBoolean(ordinal);
        public override byte GetByte(int ordinal) => inner.GetByte(ordinal);
        public override long GetBytes(int ordinal, long dataOffset, byte[] buffer, int bufferOffset, int length) => inner.GetBytes(ordinal, dataOffset, buffer, bufferOffset, length);
        public override char GetChar(int ordinal) => inner.GetChar(ordinal);
        public override long GetChars(int ordinal, long dataOffset, char[] buffer, int bufferOffset, int length) => inner.GetChars(ordinal, dataOffset, buffer, bufferOffset, length);
        public override string GetDataTypeName(int ordinal) => inner.GetDataTypeName(ordinal);
        public override DateTime GetDateTime(int ordinal) => inner.GetDateTime(ordinal);
        public override decimal GetDecimal(int ordinal) => inner.GetDecimal(ordinal);
        public override double GetDouble(int ordinal) => inner.GetDouble(ordinal);
        public override Collections.IEnumerator GetEnumerator() => ((Collections.IEnumerable)inner).GetEnumerator();
        public override Type GetFieldType(int ordinal) => inner.GetFieldType(ordinal);
        public override float GetFloat(int ordinal) => inner.GetFloat(ordinal);
        public override Guid GetGuid(int ordinal) => inner.GetGuid(ordinal);
        public override short GetInt16(int ordinal) => inner.GetInt16(ordinal);
        public override int GetInt32(int ordinal) => inner.GetInt32(ordinal);
        public override long GetInt64(int ordinal) => inner.GetInt64(ordinal);
        public override string GetName(int ordinal) => inner.GetName(ordinal);
        public override int GetOrdinal(string name) => inner.GetOrdinal(name);
        public override string GetString(int ordinal) => inner.GetString(ordinal);
        public override object GetValue(int ordinal) => inner.GetValue(ordinal);
        public override int GetValues(object[] values) => inner.GetValues(values);
        public override bool IsDBNull(int ordinal) => inner.IsDBNull(ordinal);
    }

    /// <summary>Declared by OrderCheck's SQL CE access and never filled there.</summary>
    public sealed class SqlCeDataAdapter : DbDataAdapter
    {
    }

    /// <summary>SQL CE's engine over the same SQLite file: Verify is SQLite's integrity check, Repair rebuilds the indexes and the file.</summary>
    public sealed class SqlCeEngine : IDisposable
    {
        private readonly SqlCeConnection connection;

        public SqlCeEngine(string connectionString) { connection = new SqlCeConnection(connectionString); }

        public bool Verify()
        {
            try { return string.Equals(Run("PRAGMA integrity_check;")?.ToString(), "ok", StringComparison.OrdinalIgnoreCase); }
            catch (SqlCeException) { return false; }
        }

        /// <summary>REINDEX and VACUUM mend index damage; they drop no unreadable rows, and on a file SQLite can't read at all they fail.</summary>
        public void Repair(string connectionString, RepairOption options)
        {
            Run("REINDEX;");
            Run("VACUUM;");
        }

        private object Run(string sql)
        {
            if (connection.State != ConnectionState.Open) connection.Open();
            using (var command = new SqlCeCommand(sql, connection)) return command.ExecuteScalar();
        }

        public void Dispose() => connection.Dispose();
    }
}
