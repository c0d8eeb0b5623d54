using System;
using System.Data.Common;
using ValteMex.NetFlow.Processing;

namespace ValteMex.NetFlow.Core
{
    /// <summary>
    /// A capture file: stores the flows of captured packets and hands out the DALs and queries
    /// over it.
    /// </summary>
    public interface INetFlowDataStore
    {
        IServicePortsDAL ServicePortsDAL { get; }
        INodesDAL NodesDAL { get; }
        IInterfacesDAL InterfacesDAL { get; }

        /// <summary>
        /// Size of the store in bytes.
        /// </summary>
        long CurrentSize { get; }

        /// <summary>
        /// Flow records that were received but not stored.
        /// </summary>
        int DiscardedRecords { get; }

        INetFlowQueryService GetQueryService();

        DbConnection GetNewConnection();

        void InsertPacket(NetFlowPacket packet);

        void ExecuteQuery(DbCommand command, Predicate<DbDataReader> action);

        int ExecuteNonQuery(DbCommand command);
    }
}
