/*
 * Queues IP addresses awaiting DNS work in the Access table NetFlowAddressToResolve and hands them
 * out one at a time. AddAddresses inserts rows in bulk from a typed table through a data adapter
 * built on GetInsertCommand. TryGetNextAddressToResolve reads a single row through the data
 * store's query callback. It then removes that row by ID with DeleteAddress so the same entry is
 * not handed out twice. The only state is the data store passed in, so calls share no data with
 * each other.
 */
namespace ValteMex.NetFlow.Core.Access
{
    using System;
    using System.Data.Common;
    using System.Data.OleDb;

    using ValteMex.Logging;
    using ValteMex.NetFlow.Core.NetFlowProcessing;
    using ValteMex.NetFlow.Processing;
    using System.Data;

    internal class AccessNetFlowAddressToResolveDAL : INetFlowAddressToResolveDAL
    {
        private readonly AccessNetFlowDataStore _dataStore;

        private static readonly Log _log = new Log();

        public AccessNetFlowAddressToResolveDAL(AccessNetFlowDataStore dataStore)
        {
            _dataStore = dataStore;
        }

        /// <summary>
        /// Add addresses to the address to resolve table
        /// </summary>
        /// <param name="table">Table containing address to resolve</param>
        public void AddAddresses(NetFlowDS.NetFlowAddressToResolveDataTable table)
        {
            // Only InsertCommand is set, so the adapter sends the table's Added rows through it
            // one by one. DbDataAdapter.Update opens the closed connection for the batch and
            // closes it again.
            using (_log.Block())
            using (OleDbConnection connection = _dataStore.GetNewConnection())
            using (OleDbCommand insertCommand = GetInsertCommand())
            using (OleDbDataAdapter dataAdapter = new OleDbDataAdapter())
            {
                // Insert arrivals info into database
                insertCommand.Connection = connection;
                dataAdapter.InsertCommand = insertCommand;
                dataAdapter.Update(table);
            }
        }

        /// <summary>
        /// Try getting next address to resolve. If found, deletes the ip address from the
        /// database.
        /// </summary>
        /// <param name="ipAddress">Next ip address to resolve - returns 0 if none found</param>
        /// <returns>True is address found, false if not</returns>
        public bool TryGetNextAddressToResolve(out double ipAddress, out DNSFunction function)
        {
            // There is no ORDER BY, so the database decides which queued row comes first.
            const string sql = @"SELECT NetFlowAddressToResolve.ID, NetFlowAddressToResolve.IPAddress, NetFlowAddressToResolve.Reason 
                             FROM NetFlowAddressToResolve";

            ipAddress = 0;
            function = DNSFunction.Check;

            double tempAddress = 0;
            // Check is taken when no row supplies a reason.
            byte tempFunction = (byte)DNSFunction.Check;
            // -1 means no row has been read yet; a row is consumed only when the ID read is
            // positive.
            int id = -1;

            _dataStore.ExecuteQuery(sql, delegate(DbDataReader reader)
                                             {
                                                 // Returning false stops after the first row.
                                                 id = reader.GetInt32(0);
                                                 tempAddress = reader.GetDouble(1);
                                                 tempFunction = reader.GetByte(2);
                                                 return false;
                                             });
            // On an empty table, id stays -1 and tempAddress stays 0, so the out values keep 0 and
            // Check and the method returns false.
            if (id > 0)
            {
                // DeleteAddress only logs a failed delete, so the address is still returned here.
                DeleteAddress(id);
                ipAddress = tempAddress;
                function = (DNSFunction) tempFunction;
            }
            return tempAddress != 0;
        }

        private void DeleteAddress(int id)
        {
            try
            {
                const string sql = @"DELETE FROM NetFlowAddressToResolve
                             WHERE ID = ?";
                using (OleDbCommand command = new OleDbCommand(sql))
                {
                    // OleDb binds ? placeholders by position, so the parameter name is only a
                    // label.
                    command.Parameters.Add("@ID", OleDbType.Integer).Value = id;

                    _dataStore.ExecuteNonQuery(command);
                }
            }
            catch (OleDbException ex)
            {
                string message = string.Format("Error deleting IPAddress entry {0}, from NetFlowAddressToResolve", id);
                _log.Error(message, ex);
            }
        }

        private static OleDbCommand GetInsertCommand()
        {
            const string sql = @"INSERT INTO NetFlowAddressToResolve (IPAddress, Reason, TStamp)
                                        VALUES (?, ?, ?)";

            // The parameters bind by position to the three ? marks and must stay in column order.
            // Each takes its value from the named source column of the row, so TStamp reads
            // TimeStamp. UpdateRowSource.None stops the adapter from reading anything back into
            // the row.
            OleDbCommand insertCmd = new OleDbCommand(sql)
                                         {
                                             CommandTimeout = Settings.DBTimeOut,
                                             UpdatedRowSource = UpdateRowSource.None,
                                             Parameters =
                                                 {
                                                     {"@IPAddress", OleDbType.Double, 0, "IPAddress"},
                                                     {"@Reason", OleDbType.SmallInt, 0, "Reason"},
                                                     {"@TStamp", OleDbType.Date, 0, "TimeStamp"}
                                                 }
                                         };
            return insertCmd;
        }

    }
}
