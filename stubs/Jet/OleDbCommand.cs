// Stands in for System.Data.OleDb.OleDbCommand with the Jet 4.0 provider: the Jet SQL is
// translated by JetSql and run on the connection's SQLite database; the parameters are bound by
// position. Every SQLite error is reported as an OleDbException, as Jet's errors are.
using System.Data.Common;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    public sealed class OleDbCommand : DbCommand
    {
        private readonly OleDbParameterCollection _parameters = new OleDbParameterCollection();
        private OleDbConnection _connection;

        public OleDbCommand()
        {
            CommandTimeout = 30;
            CommandType = CommandType.Text;
            UpdatedRowSource = UpdateRowSource.Both;
        }

        public OleDbCommand(string cmdText)
            : this()
        {
            CommandText = cmdText;
        }

        public OleDbCommand(string cmdText, OleDbConnection connection)
            : this(cmdText)
        {
            _connection = connection;
        }

        public override string CommandText { get; set; }
        public override int CommandTimeout { get; set; }
        /// <summary>
        /// Run ignores this and always translates CommandText as Jet SQL, unlike the provider,
        /// which treats StoredProcedure and TableDirect text as a procedure or table name.
        /// </summary>
        public override CommandType CommandType { get; set; }
        public override bool DesignTimeVisible { get; set; }
        public override UpdateRowSource UpdatedRowSource { get; set; }

        public new OleDbConnection Connection
        {
            get { return _connection; }
            set { _connection = value; }
        }

        public new OleDbParameterCollection Parameters
        {
            get { return _parameters; }
        }

        protected override DbConnection DbConnection
        {
            get { return _connection; }
            set { _connection = (OleDbConnection)value; }
        }

        protected override DbParameterCollection DbParameterCollection
        {
            get { return _parameters; }
        }

        protected override DbTransaction DbTransaction { get; set; }

        public override void Cancel()
        {
        }

        /// <summary>
        /// Does nothing and checks nothing in this stub, while the provider's Prepare throws
        /// InvalidOperationException when the connection is unset or not open.
        /// </summary>
        public override void Prepare()
        {
        }

        protected override DbParameter CreateDbParameter()
        {
            return new OleDbParameter();
        }

        public override int ExecuteNonQuery()
        {
            using (OleDbDataReader reader = Run(CommandBehavior.Default))
                return reader.RecordsAffected;
        }

        public override object ExecuteScalar()
        {
            using (OleDbDataReader reader = Run(CommandBehavior.Default))
                return reader.FieldCount > 0 && reader.Read() ? reader.GetValue(0) : null;
        }

        public new OleDbDataReader ExecuteReader()
        {
            return Run(CommandBehavior.Default);
        }

        public new OleDbDataReader ExecuteReader(CommandBehavior behavior)
        {
            return Run(behavior);
        }

        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
        {
            return Run(behavior);
        }

        /// <summary>
        /// Runs the statement and reads its whole result, so the SQLite statement and its locks
        /// are released before the caller reads the rows.
        /// </summary>
        private OleDbDataReader Run(CommandBehavior behavior)
        {
            if (_connection == null || _connection.State != ConnectionState.Open)
                throw new InvalidOperationException("ExecuteReader requires an open and available Connection.");

            JetStatement statement = JetSql.Translate(CommandText);
            if (statement.ParameterCount > _parameters.Count)
                throw new OleDbException("No value given for one or more required parameters.", null);

            // Only CloseConnection is read from behavior, and SchemaOnly, SingleRow and the other
            // flags are ignored, so the whole statement runs, unlike the provider.
            OleDbConnection closeOnClose = (behavior & CommandBehavior.CloseConnection) != 0 ? _connection : null;
            try
            {
                using (SqliteCommand command = new SqliteCommand(statement.Sql, _connection.Sqlite))
                {
                    command.CommandTimeout = CommandTimeout;
                    for (int i = 0; i < statement.ParameterCount; i++)
                        command.Parameters.Add(new SqliteParameter("@p" + i, _parameters[i].GetBoundValue()));

                    if (!statement.IsQuery)
                        return new OleDbDataReader(JetResult.Empty(command.ExecuteNonQuery()), closeOnClose);

                    using (SqliteDataReader reader = command.ExecuteReader())
                    {
                        JetResult result = JetResult.Read(reader);
                        if (statement.PivotKeyCount >= 0)
                            result = result.Pivot(statement.PivotKeyCount);
                        return new OleDbDataReader(result, closeOnClose);
                    }
                }
            }
            catch (SqliteException e)
            {
                throw new OleDbException(e.Message, e);
            }
        }
    }
}
