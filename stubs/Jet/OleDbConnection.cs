// Stands in for System.Data.OleDb.OleDbConnection with the Jet 4.0 provider: it opens the file
// named by "Data Source" in the Jet connection string as a SQLite database (Mono.Data.Sqlite).
// Provider, locking mode, password and the other Jet keys are accepted and ignored.
using System.Data.Common;
using System.IO;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    public sealed class OleDbConnection : DbConnection
    {
        private string _connectionString;
        private string _dataSource;
        private SqliteConnection _sqlite;

        public OleDbConnection()
        {
        }

        public OleDbConnection(string connectionString)
        {
            ConnectionString = connectionString;
        }

        public override string ConnectionString
        {
            get { return _connectionString; }
            set
            {
                _connectionString = value;
                _dataSource = GetDataSource(value);
            }
        }

        public override string Database
        {
            get { return string.Empty; }
        }

        public override string DataSource
        {
            get { return _dataSource; }
        }

        public override string ServerVersion
        {
            // Gives this fixed text even when the connection is closed, while the provider reports
            // its own version and throws InvalidOperationException on a closed connection.
            get { return "04.00.0000"; }
        }

        public override ConnectionState State
        {
            get { return _sqlite == null ? ConnectionState.Closed : ConnectionState.Open; }
        }

        internal SqliteConnection Sqlite
        {
            get
            {
                if (_sqlite == null)
                    throw new InvalidOperationException("The connection is not open.");
                return _sqlite;
            }
        }

        public override void Open()
        {
            if (_sqlite != null)
                throw new InvalidOperationException("The connection is already open.");
            // Jet refuses a file that does not exist; SQLite would create it.
            if (string.IsNullOrEmpty(_dataSource) || !File.Exists(_dataSource))
                throw new OleDbException(string.Format("Could not find file '{0}'.", _dataSource), null);

            SqliteConnection connection = new SqliteConnection("Data Source=" + _dataSource + ";Version=3;Pooling=False");
            try
            {
                connection.Open();
                using (SqliteCommand pragma = new SqliteCommand("PRAGMA busy_timeout=30000", connection))
                    pragma.ExecuteNonQuery();
            }
            catch (SqliteException e)
            {
                connection.Dispose();
                throw new OleDbException(e.Message, e);
            }
            _sqlite = connection;
        }

        public override void Close()
        {
            if (_sqlite != null)
            {
                _sqlite.Dispose();
                _sqlite = null;
            }
        }

        public override void ChangeDatabase(string databaseName)
        {
            throw new NotSupportedException();
        }

        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel)
        {
            // Transactions are not supported in this stub, unlike the Jet provider, which begins
            // one on an open connection.
            throw new NotSupportedException();
        }

        protected override DbCommand CreateDbCommand()
        {
            return new OleDbCommand(null, this);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                Close();
            base.Dispose(disposing);
        }

        private static string GetDataSource(string connectionString)
        {
            if (string.IsNullOrEmpty(connectionString))
                return null;
            DbConnectionStringBuilder builder = new DbConnectionStringBuilder();
            builder.ConnectionString = connectionString;
            object value;
            return builder.TryGetValue("Data Source", out value) ? Convert.ToString(value) : null;
        }
    }
}
