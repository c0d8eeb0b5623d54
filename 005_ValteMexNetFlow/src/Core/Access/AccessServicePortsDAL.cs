/*
 * Reads the Access ServicePorts table, which holds port and protocol pairs with service names, and
 * writes edits back to it. GetServices fills a new typed table through the data store. AddServices
 * hands a changed copy of that table to a data adapter, which picks the insert, update or delete
 * command for each row by its state, all on one new connection. Update and delete find the stored
 * row by its Port and Protocol pair as first loaded, so a row can change its own key.
 */
using System.Data;
using System.Data.OleDb;
using ValteMex.NetFlow.Processing;
using ValteMex.NetFlow.Core.NetFlowProcessing;
using ValteMex.Logging;

namespace ValteMex.NetFlow.Core.Access
{
    /// <summary>
    /// Provides access to the service ports table using the Access database
    /// </summary>
    internal class AccessServicePortsDAL : IServicePortsDAL
    {
        private AccessNetFlowDataStore _store;

        /// <summary>
        /// Constructor. Sets the required connection string.
        /// </summary>
        public AccessServicePortsDAL(AccessNetFlowDataStore dataStore)
        {
            this._store = dataStore;
        }

        /// <summary>
        ///  Add services. 
        /// </summary>
        public void AddServices(NetFlowDS.ServicePortsTable servicePorts)
        {
            using (OleDbConnection connection = _store.GetNewConnection())
            {
                using (OleDbCommand sqlCmdInsert = GetInsertCommand())
                {
                    using (OleDbCommand sqlCmdUpdate = GetUpdateCommand())
                    {
                        using (OleDbCommand sqlCmdDelete = GetDeleteCommand())
                        {
                            // Update walks the table and sends each Added, Modified or Deleted row
                            // through the matching command. Unchanged rows are skipped, and the
                            // adapter opens and closes the connection itself.
                            using (OleDbDataAdapter oda = new OleDbDataAdapter())
                            {
                                // OleDbDataAdapter commands
                                oda.InsertCommand = sqlCmdInsert;
                                oda.InsertCommand.Connection = connection;
                                oda.UpdateCommand = sqlCmdUpdate;
                                oda.UpdateCommand.Connection = connection;
                                oda.DeleteCommand = sqlCmdDelete;
                                oda.DeleteCommand.Connection = connection;

                                // Update database
                                oda.Update(servicePorts);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Get services.
        /// </summary>
        public NetFlowDS.ServicePortsTable GetServices()
        {
            const string sql = "SELECT * FROM ServicePorts";

            // Each call returns a new table, so a caller can edit it and pass it to AddServices
            // without affecting other copies.
            NetFlowDS.ServicePortsTable servicePorts = new NetFlowDS.ServicePortsTable();

            _store.ExecuteQuery(sql, servicePorts);

            return servicePorts;
        }

        private static OleDbCommand GetInsertCommand()
        {
            const string sql = @"INSERT INTO ServicePorts (Port, Protocol, ServiceName) VALUES (?, ?, ?)";

            OleDbCommand insertCmd = new OleDbCommand(sql)
                                         {
                                             CommandTimeout = Settings.DBTimeOut,
                                             UpdatedRowSource = UpdateRowSource.None,
                                             Parameters =
                                                 {
                                                     {"@Port", OleDbType.Integer, 0, "Port"},
                                                     {"@Protocol", OleDbType.Integer, 0, "Protocol"},
                                                     {"@ServiceName", OleDbType.VarChar, 50, "ServiceName"}
                                                 }
                                         };
            return insertCmd;
        }

        private OleDbCommand GetDeleteCommand()
        {
            // Original versions are required here because a Deleted row has no Current version to
            // read.
            const string sql = @"DELETE FROM ServicePorts WHERE Port=? AND Protocol=?";

            OleDbCommand delCmd = new OleDbCommand(sql);
            delCmd.CommandTimeout = Settings.DBTimeOut;
            delCmd.UpdatedRowSource = UpdateRowSource.None;
            delCmd.Parameters.Add("@Original_Port", OleDbType.Integer, 0, "Port").SourceVersion = DataRowVersion.Original;
            delCmd.Parameters.Add("@Original_Protocol", OleDbType.Integer, 0, "Protocol").SourceVersion =
                DataRowVersion.Original;

            return delCmd;
        }

        private OleDbCommand GetUpdateCommand()
        {
            // OleDb does not bind the @ names by name; it fills the placeholders in the order the
            // parameters are added, so the five Add calls must stay in SET-then-WHERE order. For
            // example, a row loaded as port 80, protocol 6 and edited to port 8080 sends 8080, 6,
            // the name, then 80, 6, so the WHERE clause still finds the stored row.
            const string sql = @"UPDATE ServicePorts 
                                SET Port=@Port, Protocol=@Protocol, ServiceName=@ServiceName
                                WHERE Port=@Original_Port AND Protocol=@Original_Protocol";

            OleDbCommand updateCmd = new OleDbCommand(sql);
            updateCmd.Parameters.Add("@Port", OleDbType.Integer, 0, "Port").SourceVersion = DataRowVersion.Current;
            updateCmd.Parameters.Add("@Protocol", OleDbType.Integer, 0, "Protocol").SourceVersion = DataRowVersion.Current;
            // No SourceVersion is set, so the default Current value is sent.
            updateCmd.Parameters.Add("@ServiceName", OleDbType.VarChar, 50, "ServiceName");
            updateCmd.Parameters.Add("@Original_Port", OleDbType.Integer, 0, "Port").SourceVersion = DataRowVersion.Original;
            updateCmd.Parameters.Add("@Original_Protocol", OleDbType.Integer, 0, "Protocol").SourceVersion =
                DataRowVersion.Original;

            return updateCmd;
        }
    }
}
