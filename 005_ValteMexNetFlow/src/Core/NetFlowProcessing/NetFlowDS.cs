/*
 * Builds an in-memory DataSet with three tables: ServicePorts keyed by port and protocol,
 * FlowCorrelation keyed by a numeric address, and NetFlowAddressToResolve with no key. Each table
 * overrides NewRowFromBuilder, GetRowType and CreateInstance, so NewRow returns its typed row and
 * DataTable.Clone or Copy keeps the table's class. The Add methods create a row, fill it and
 * append it in one step. Key clashes surface as exceptions from Rows.Add.
 */
using System;
using System.Data;

namespace ValteMex.NetFlow.Core.NetFlowProcessing
{
    /// <summary>
    /// Typed DataSet over the capture file's ServicePorts, FlowCorrelation and
    /// NetFlowAddressToResolve tables. Column names follow the row sources the DAL commands name
    /// (Domain for DomainName, TimeStamp for TStamp).
    /// </summary>
    public class NetFlowDS : DataSet
    {
        public NetFlowDS()
        {
            DataSetName = "NetFlowDS";
            Tables.Add(new ServicePortsTable());
            Tables.Add(new FlowCorrelationDataTable());
            Tables.Add(new NetFlowAddressToResolveDataTable());
        }

        public class ServicePortsTable : TypedTableBase<ServicePortsInfo>
        {
            public ServicePortsTable()
            {
                TableName = "ServicePorts";
                Columns.Add("Port", typeof(int));
                Columns.Add("Protocol", typeof(int));
                Columns.Add("ServiceName", typeof(string));
                // The composite key makes each port and protocol pair unique. Adding port 8080
                // with protocol 1 twice throws a ConstraintException on the second Rows.Add, while
                // 8080 with protocol 2 is accepted as a separate row.
                PrimaryKey = new[] { Columns["Port"], Columns["Protocol"] };
            }

            public int Count
            {
                get { return Rows.Count; }
            }

            public ServicePortsInfo NewServicePortsInfo()
            {
                // This cast holds only because NewRowFromBuilder below creates ServicePortsInfo
                // rows; without that override NewRow would return a plain DataRow and the cast
                // would throw InvalidCastException.
                return (ServicePortsInfo)NewRow();
            }

            public void AddServicePortsInfo(ServicePortsInfo row)
            {
                Rows.Add(row);
            }

            public ServicePortsInfo AddServicePortsInfo(int port, int protocol, string serviceName)
            {
                ServicePortsInfo row = NewServicePortsInfo();
                row.Port = port;
                row.Protocol = protocol;
                row.ServiceName = serviceName;
                Rows.Add(row);
                return row;
            }

            public ServicePortsInfo FindByPortProtocol(int port, int protocol)
            {
                // The key values must follow PrimaryKey's order, port then protocol. When nothing
                // matches, Find returns null, so callers must check before reading properties.
                return (ServicePortsInfo)Rows.Find(new object[] { port, protocol });
            }

            protected override DataTable CreateInstance()
            {
                return new ServicePortsTable();
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new ServicePortsInfo(builder);
            }

            protected override Type GetRowType()
            {
                return typeof(ServicePortsInfo);
            }
        }

        public class ServicePortsInfo : DataRow
        {
            internal ServicePortsInfo(DataRowBuilder builder) : base(builder)
            {
            }

            public int Port
            {
                // Port and Protocol cast straight to int, so reading a DBNull value throws
                // InvalidCastException; once the row is added, key columns cannot hold null.
                get { return (int)this["Port"]; }
                set { this["Port"] = value; }
            }

            public int Protocol
            {
                get { return (int)this["Protocol"]; }
                set { this["Protocol"] = value; }
            }

            public string ServiceName
            {
                // A DBNull service name reads back as an empty string, so a missing name looks the
                // same as a blank one.
                get { return IsNull("ServiceName") ? string.Empty : (string)this["ServiceName"]; }
                set { this["ServiceName"] = value; }
            }
        }

        public class FlowCorrelationDataTable : TypedTableBase<FlowCorrelationRow>
        {
            public FlowCorrelationDataTable()
            {
                TableName = "FlowCorrelation";
                Columns.Add("IPAddressSort", typeof(double));
                Columns.Add("IPAddress", typeof(string));
                Columns.Add("Hostname", typeof(string));
                Columns.Add("Country", typeof(string));
                Columns.Add("CountryCode", typeof(string));
                Columns.Add("IPAddressGroupID", typeof(int));
                Columns.Add("CacheExpiration", typeof(DateTime));
                Columns.Add("CacheDelete", typeof(DateTime));
                Columns.Add("FullHostname", typeof(string));
                Columns.Add("Domain", typeof(string));
                // IPAddressSort is the key, so each value has at most one correlation row; adding
                // a second row with the same value throws on Rows.Add.
                PrimaryKey = new[] { Columns["IPAddressSort"] };
            }

            public FlowCorrelationRow AddFlowCorrelationRow(double ipAddressSort, string ipAddress, string hostname,
                string country, string countryCode, int ipAddressGroupID, DateTime cacheExpiration, DateTime cacheDelete,
                string fullHostname, string domain)
            {
                FlowCorrelationRow row = (FlowCorrelationRow)NewRow();
                // ItemArray fills columns by position, so these values must stay in the order the
                // constructor adds the columns. Reordering either side puts values in the wrong
                // columns or fails the type conversion.
                row.ItemArray = new object[] { ipAddressSort, ipAddress, hostname, country, countryCode, ipAddressGroupID,
                    cacheExpiration, cacheDelete, fullHostname, domain };
                Rows.Add(row);
                return row;
            }

            protected override DataTable CreateInstance()
            {
                return new FlowCorrelationDataTable();
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new FlowCorrelationRow(builder);
            }

            protected override Type GetRowType()
            {
                return typeof(FlowCorrelationRow);
            }
        }

        /// <summary>
        /// This row class and NetFlowAddressToResolveRow expose no typed properties, so their
        /// values are read and written through the column-name indexer.
        /// </summary>
        public class FlowCorrelationRow : DataRow
        {
            internal FlowCorrelationRow(DataRowBuilder builder) : base(builder)
            {
            }
        }

        public class NetFlowAddressToResolveDataTable : TypedTableBase<NetFlowAddressToResolveRow>
        {
            public NetFlowAddressToResolveDataTable()
            {
                TableName = "NetFlowAddressToResolve";
                // No PrimaryKey is set, so the same address may be queued more than once, and
                // Rows.Find on this table throws MissingPrimaryKeyException.
                Columns.Add("IPAddress", typeof(double));
                Columns.Add("Reason", typeof(byte));
                Columns.Add("TimeStamp", typeof(DateTime));
            }

            public NetFlowAddressToResolveRow AddNetFlowAddressToResolveRow(double ipAddress, byte reason, DateTime timeStamp)
            {
                NetFlowAddressToResolveRow row = (NetFlowAddressToResolveRow)NewRow();
                row.ItemArray = new object[] { ipAddress, reason, timeStamp };
                Rows.Add(row);
                return row;
            }

            protected override DataTable CreateInstance()
            {
                return new NetFlowAddressToResolveDataTable();
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new NetFlowAddressToResolveRow(builder);
            }

            protected override Type GetRowType()
            {
                return typeof(NetFlowAddressToResolveRow);
            }
        }

        public class NetFlowAddressToResolveRow : DataRow
        {
            internal NetFlowAddressToResolveRow(DataRowBuilder builder) : base(builder)
            {
            }
        }
    }
}
