/*
 * Stores parsed NetFlow packets in a Jet (Access) database file and provides the shared query
 * helpers that the DAL objects use. The constructor checks that the file exists, builds the DAL
 * objects around this store, wraps the node and interface DALs in caches, and only then builds the
 * connection string. Every helper opens its own connection through GetNewConnection and closes it
 * before returning, except ExecuteQuery(string) returning a reader, which leaves closing to the
 * caller. InsertPacket looks the sender up in the node cache and filters each flow record through
 * the interface cache. It counts stored and discarded rows, and the stored count is logged on
 * dispose.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.IO;
using ValteMex.Common;
using ValteMex.Logging;
using ValteMex.NetFlow.Core.Access;
using ValteMex.NetFlow.Processing;

namespace ValteMex.NetFlow.Core.Access
{
    public class AccessNetFlowDataStore : DisposableBase, INetFlowDataStore, IDisposable
    {
        private static readonly Log _log = new Log();

        /// <summary>
        /// Empty until the constructor's last step sets it, so a connection opened before then
        /// would get an empty connection string.
        /// </summary>
        private string _connectionString = string.Empty;
        private string _mdbFilePath;
        private AccessFlowCorrelationDAL _flowCorrelation;
        private AccessNetFlowAddressToResolveDAL _addressToResolveDAL;
        private AccessIPAddressGroupDAL _addressGroupDAL;
        private IServicePortsDAL _servicePortsDAL;
        private AccessNodesDAL _nodesDAL;
        private AccessInterfacesDAL _interfacesDAL;
        /// <summary>
        /// These caches are consulted by InsertPacket, the node cache once per packet and the
        /// interface cache per record; both are built on the nodes and interfaces DALs in the
        /// constructor.
        /// </summary>
        private NodeInterfaceCache _nodeInterfaceCache;
        private NodeCache _nodeCache;
        /// <summary>
        /// Counts only rows whose insert succeeded, and is reported only when the store is
        /// disposed.
        /// </summary>
        private int _recordsStored;
        /// <summary>
        /// Counts records whose insert threw an OverflowException or OleDbException and were
        /// skipped.
        /// </summary>
        private int _discardedRecords;

        #region Properties

        public int DiscardedRecords
        {
            get { return _discardedRecords; }
        }

        public string ConnectionString
        {
            get { return _connectionString; }
        }

        public IFlowCorrelationDAL FlowCorrelation
        {
            get { return _flowCorrelation; }
        }

        public INetFlowAddressToResolveDAL AddressToResolve
        {
            get { return _addressToResolveDAL; }
        }

        public IIPAddressGroupDAL IPAddressGroupDAL
        {
            get { return _addressGroupDAL; }
        }

        public IServicePortsDAL ServicePortsDAL
        {
            get { return _servicePortsDAL; }
        }

        public INodesDAL NodesDAL
        {
            get { return _nodesDAL; }
        }

        public IInterfacesDAL InterfacesDAL
        {
            get { return _interfacesDAL; }
        }
        #endregion

        public INetFlowQueryService GetQueryService()
        {
            return new AccessNetFlowQueryService(this);
        }

        /// <summary>
        /// Wraps the query text in a command and delegates to the command overload; a null table
        /// throws before any connection is opened.
        /// </summary>
        public int ExecuteQuery(string query, DataTable table)
        {
            if (table == null)
                throw new ArgumentNullException("table");

            using (OleDbCommand command = new OleDbCommand(query))
            {
                return ExecuteQuery(command, table);
            }
        }

        /// <summary>
        /// Attaches a fresh connection to the caller's command, fills the table and closes the
        /// connection; the command is not disposed here, and it still references the closed
        /// connection afterwards. Returns the number of rows Fill added.
        /// </summary>
        public int ExecuteQuery(OleDbCommand command, DataTable table)
        {
            if (table == null)
                throw new ArgumentNullException("table");

            using (OleDbConnection connection = GetNewConnection())
            {
                command.Connection = connection;

                using (OleDbDataAdapter da = new OleDbDataAdapter(command))
                {
                    return da.Fill(table);
                }
            }
        }

        /// <summary>
        /// Opens a new connection for this one statement and returns the affected-row count.
        /// </summary>
        public int ExecuteNonQuery(string query)
        {
            using (OleDbConnection conn = GetNewConnection())
            {
                using (OleDbCommand command = new OleDbCommand(query, conn))
                {
                    return command.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Replaces the caller's command connection with a fresh one; the command itself stays
        /// owned by the caller and is not disposed.
        /// </summary>
        public int ExecuteNonQuery(DbCommand command)
        {
            using (OleDbConnection conn = GetNewConnection())
            {
                command.Connection = conn; 
                return command.ExecuteNonQuery();
            }
        }

        public int ExecuteNonQuery(OleDbCommand command)
        {
            using (OleDbConnection conn = GetNewConnection())
            {
                command.Connection = conn;
                return command.ExecuteNonQuery();
            }
        }
       
        /// <summary>
        /// Builds a command on its own connection and hands it to the DbCommand overload, which
        /// assigns that command another fresh connection before reading.
        /// </summary>
        public void ExecuteQuery(string query, Predicate<DbDataReader> action)
        {
            using (OleDbConnection conn = GetNewConnection())
            {
                using (OleDbCommand command = new OleDbCommand(query, conn))
                {
                    ExecuteQuery((DbCommand)command, action);
                }
            }
        }

        /// <summary>
        /// Calls action once per row in order, and a false return stops the scan early; an empty
        /// result never calls it. The reader and connection are closed on return, so action must
        /// not keep the reader.
        /// </summary>
        public void ExecuteQuery(DbCommand command, Predicate<DbDataReader> action)
        {
            using (OleDbConnection conn = GetNewConnection())
            {
                command.Connection = conn;

                using (DbDataReader rdr = command.ExecuteReader())
                {
                    if (rdr.HasRows)
                    {
                        while (rdr.Read())
                        {
                            if (action(rdr) == false)
                                break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The caller owns the returned reader and must dispose it; CloseConnection makes that also
        /// close the connection opened here.
        /// </summary>
        public IDataReader ExecuteQuery(string query)
        {
            OleDbConnection connection = GetNewConnection();
            using (OleDbCommand command = new OleDbCommand(query, connection))
            {
                command.Connection = connection;
                // connection will be closeed when the command that created it is closed.
                DbDataReader sqlReader = command.ExecuteReader(CommandBehavior.CloseConnection);
                return sqlReader;
            }
        }

        /// <summary>
        /// Execute a query and return the value in the first column of the first row
        /// </summary>
        /// <remarks>There is no protection against a SQL exception being thrown.</remarks>
        public T ExecuteScalar<T>(string query)
        {
            using (OleDbConnection conn = GetNewConnection())
            {
                using (OleDbCommand command = new OleDbCommand(query, conn))
                {
                    // The boxed result is cast straight to T, so T must match the provider's type
                    // exactly. An empty result gives null, which only a reference or nullable T
                    // accepts, and a NULL value gives DBNull.
                    return (T)command.ExecuteScalar();
                }
            }
        }

        /// <summary>
        /// The explicit interface version returns the same opened OleDbConnection, typed as
        /// DbConnection.
        /// </summary>
        DbConnection INetFlowDataStore.GetNewConnection()
        {
            return GetNewConnection();
        }

        /// <summary>
        /// Returns an already opened connection that the caller must dispose; an open failure is
        /// logged and then rethrown to the caller.
        /// </summary>
        public OleDbConnection GetNewConnection()
        {
            OleDbConnection connection = new OleDbConnection(_connectionString);
            try
            {
                connection.Open();
            }
            catch (Exception e)
            {
                _log.Error("Could not open new connection", e);
                throw;
            }

            return connection;
        }

        void INetFlowDataStore.InsertPacket(NetFlowPacket packet)
        {
            // The exporter is looked up by its address text; a node flagged Unmanaged drops the
            // whole packet without changing either counter.
            Node node = _nodeCache.FindNode(packet.Sender.ToString());

            if (node.Unmanaged)
            {
                _log.ErrorFormat("Trying to insert packet for unknown collector {0}", packet.Sender);
                return;
            }

            // One parameterised statement serves every record of the packet.
            string insertCommand = "INSERT INTO FlowStats(TimeSpan, NodeID, SourceIPSort, SourcePort, DestIPSort, DestPort, InterfaceIDRx, InterfaceIDTx, Protocol, TotalPackets, TotalBytes) VALUES (@TimeSpan, @NodeID, @SourceIPSort, @SourcePort, @DestIPSort, @DestPort, @InterfaceIDRx, @InterfaceIDTx, @Protocol, @TotalPackets, @TotalBytes)";

            using (OleDbConnection connection = GetNewConnection())
            {
                using (OleDbCommand insertCmd = new OleDbCommand(insertCommand, connection))
                {
                    // OLE DB binds these parameters by position, not by name, so the Add calls
                    // must stay in the same order as the placeholders in the statement above.
                    insertCmd.Parameters.Add("@TimeSpan", OleDbType.Single);
                    insertCmd.Parameters.Add("@NodeID", OleDbType.SmallInt);
                    insertCmd.Parameters.Add("@SourceIPSort", OleDbType.Double);
                    insertCmd.Parameters.Add("@SourcePort", OleDbType.Integer);
                    insertCmd.Parameters.Add("@DestIPSort", OleDbType.Double);
                    insertCmd.Parameters.Add("@DestPort", OleDbType.Integer);
                    insertCmd.Parameters.Add("@InterfaceIDRx", OleDbType.Integer);
                    insertCmd.Parameters.Add("@InterfaceIDTx", OleDbType.Integer);
                    insertCmd.Parameters.Add("@Protocol", OleDbType.Integer);
                    insertCmd.Parameters.Add("@TotalPackets", OleDbType.Integer);
                    insertCmd.Parameters.Add("@TotalBytes", OleDbType.Integer);

                    // Each record overwrites the values on the same parameter objects and runs as
                    // a separate insert on the one connection opened for this packet.
                    for (int i = 0; i < packet.RecordCount; i++)
                    {
                        FlowRecord PDU = packet.Records[i];

                        if (ShouldInsertPDU(node, PDU))
                        {
                            double timespan = PacketHelper.ComputeFlowTimespan(packet, PDU);
                            double sourceIPSort = PacketHelper.GetAddressForDb(PDU.Source);
                            double destIPSort = PacketHelper.GetAddressForDb(PDU.Destination);

                            insertCmd.Parameters["@TimeSpan"].Value = timespan;
                            insertCmd.Parameters["@NodeID"].Value = node.Id;
                            insertCmd.Parameters["@SourceIPSort"].Value = sourceIPSort;
                            insertCmd.Parameters["@SourcePort"].Value = PDU.SourcePort;
                            insertCmd.Parameters["@DestIPSort"].Value = destIPSort;
                            insertCmd.Parameters["@DestPort"].Value = PDU.DestinationPort;
                            insertCmd.Parameters["@InterfaceIDRx"].Value = PDU.InboundInterfaceIndex;
                            insertCmd.Parameters["@InterfaceIDTx"].Value = PDU.OutboundInterfaceIndex;
                            insertCmd.Parameters["@Protocol"].Value = PDU.ProtocolType;
                            insertCmd.Parameters["@TotalPackets"].Value = PDU.PacketCount;
                            insertCmd.Parameters["@TotalBytes"].Value = PDU.ByteCount;
                            
                            // Overflow and OLE DB errors skip only this record and raise the
                            // discard count. Any other exception is logged and rethrown,
                            // abandoning the packet's remaining records, while rows already
                            // inserted stay because no transaction is used.
                            try
                            {
                                insertCmd.ExecuteNonQuery();
                                _recordsStored++;
                            }
                            catch (OverflowException e)
                            {
                                _discardedRecords++;

                                // skip the record and log an error if the insert fails.
                                _log.Error(PDU.ToString(), e);
                            }
                            catch (OleDbException e)
                            {
                                _discardedRecords++;

                                _log.Error(PDU.ToString(), e);
                            }
                            catch (Exception e)
                            {
                                _log.Error(@"Error inserting record", e);
                                
                                throw;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// A record is kept when either of its interfaces is managed on this node, and the outbound
        /// lookup runs only if the inbound one is unmanaged. For example, Rx unmanaged with Tx
        /// managed returns true; both unmanaged returns false, and the record is skipped without
        /// touching the counters.
        /// </summary>
        private bool ShouldInsertPDU(ValteMex.NetFlow.Processing.Node node, FlowRecord PDU)
        {
            //Look up up the inbound interface index to determine if the NodeID:InterfaceIndex is unmanaged
            NodeInterfaceID nodeInterface1 = _nodeInterfaceCache.FindNodeInterface(node.Id, PDU.InboundInterfaceIndex, node.IPAddress);
            if (nodeInterface1.Unmanaged == false)
            {
                return true;
            } 

            //Look up up the outbound interface index to determine if the NodeID:InterfaceIndex is unmanaged
            NodeInterfaceID nodeInterface2 = _nodeInterfaceCache.FindNodeInterface(node.Id, PDU.OutboundInterfaceIndex, node.IPAddress);
            if (nodeInterface2.Unmanaged == false)
            {
                return true;
            }

            return false;
        }

        /// <exception cref="ApplicationException">The dataStore does not exist</exception>
        public AccessNetFlowDataStore(string mdbFilePath)
        {
            // A null path throws ArgumentNullException and a missing file throws
            // ApplicationException, both before any DAL is built.
            if (mdbFilePath == null)
                throw new ArgumentNullException("mdbFilePath");

            if (File.Exists(mdbFilePath) == false)
            {
                throw new ApplicationException(string.Format("Error opening dataStore, the Netflow Data Store, {0}, does not exist", mdbFilePath));
            }

            this._mdbFilePath = mdbFilePath;

            // Each DAL keeps a reference to this store and runs its SQL through the helpers above.
            // The caches wrap the node and interface DALs, so those DALs must be created first.
            _flowCorrelation = new AccessFlowCorrelationDAL(this);
            _addressToResolveDAL = new AccessNetFlowAddressToResolveDAL(this);
            _addressGroupDAL = new AccessIPAddressGroupDAL(this);
            _servicePortsDAL = new AccessServicePortsDAL(this);
            _nodesDAL = new AccessNodesDAL(this);
            _interfacesDAL = new AccessInterfacesDAL(this);
            _nodeInterfaceCache = new NodeInterfaceCache(this._interfacesDAL);
            _nodeCache = new NodeCache(this._nodesDAL);

            // Runs last, so the connection string is still empty while the DALs and caches are
            // being constructed.
            this.UpdateConnectionString(this._mdbFilePath);
        }

        private void UpdateConnectionString(string mdbFilePath)
        {
            // The path is wrapped in double quotes so that a path containing spaces stays one
            // value.
            _connectionString = string.Format("Provider=Microsoft.JET.OLEDB.4.0;Data Source=\"{0}\";Jet OLEDB:Database Locking Mode=1;", mdbFilePath);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing == true)
            {
                // The stored-record count is logged only on an explicit Dispose, not on the
                // finalizer path.
                _log.InfoFormat("Wrote total of {0} records",_recordsStored);
            }

            base.Dispose(disposing);
        }

        #region Limitations

        /// <summary>
        /// Always true for this store; together with CurrentSize and MaximumSize it lets callers
        /// check how close the file is to its limit.
        /// </summary>
        public bool HasSizeLimitation
        {
            get { return true; }
        }

        /// <summary>
        /// Return the amount of data in the DB file in bytes
        /// </summary>
        public long CurrentSize
        {
            get
            {
                // Reads the length from the file system on every call rather than tracking it.
                FileInfo fileInfo = new FileInfo(this._mdbFilePath);
                return fileInfo.Length;
            }
        }

        /// <summary>
        /// Returns the maximum size of the DB file in bytes
        /// </summary>
        public long MaximumSize
        {
            // 2147483648 bytes is 2 GiB, that is 2^31.
            get { return 2147483648L; }
        }

        #endregion
    }
}
