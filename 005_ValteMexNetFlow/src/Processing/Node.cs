/*
 * Holds one flow-exporting device. Its id and address are fixed at construction, while the
 * Unmanaged flag and the Caption can change later.
 */
using System.Net;
using System.Net.Sockets;

namespace ValteMex.NetFlow.Processing
{
    /// <summary>
    /// A node is netflow enabled device that reports flow data to the collector
    /// </summary>
    public sealed class Node
    {
        int id;
        string ipAddress;
        bool unmanaged;
        string caption;

        public Node(int nodeID, bool unmanaged, string ipAddress)
        {
            this.id = nodeID;
            this.unmanaged = unmanaged;
            this.ipAddress = ipAddress;
        }

        public int Id
        {
            get { return this.id; }
        }

        /// <summary>
        /// AccessNetFlowDataStore.InsertPacket drops every packet from a node whose flag is true,
        /// without counting any of its records as discarded.
        /// </summary>
        internal bool Unmanaged
        {
            get { return unmanaged; }
            set { unmanaged = value; }
        }

        public string IPAddress
        {
            get { return this.ipAddress; }
        }

        public string Caption
        {
            get { return caption; }
            set { caption = value; }
        }
    }
}
