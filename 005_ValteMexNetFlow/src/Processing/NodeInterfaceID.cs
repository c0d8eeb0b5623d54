/*
 * Describes one interface on a node: the node's ID, the interface's own ID and index, a name, an
 * unmanaged flag, an IP address and a last-used time. The IDs, index and flag are fixed at
 * construction, while the name and IP address can be replaced.
 */
namespace ValteMex.NetFlow.Processing
{
    using System;

    public sealed class NodeInterfaceID
    {
        private int _id;
        private int _nodeId;
        private int _interfaceIndex;
        private string _nodeInterfaceIdIPAddress;
        private string _interfaceName;
        private bool _unmanaged;
        private DateTime _lastUsedTime;

        public NodeInterfaceID(int nodeID, int interfaceID, int interfaceIndex, bool unmanaged)
        {
            _nodeId = nodeID;
            _id = interfaceID;
            _interfaceIndex = interfaceIndex;
            _unmanaged = unmanaged;
            // Without a name, the interface starts with an empty string, and IPAddress stays null
            // until it is set.
            _interfaceName = String.Empty;
            // Stamped with local time, as UpdateLastUsed does on each later refresh.
            _lastUsedTime = DateTime.Now;
        }

        public NodeInterfaceID(int nodeID, int interfaceID, int interfaceIndex, string interfaceName, bool unmanaged)
        {
            _nodeId = nodeID;
            _id = interfaceID;
            _interfaceIndex = interfaceIndex;
            _unmanaged = unmanaged;
            _interfaceName = interfaceName;
            _lastUsedTime = DateTime.Now;
        }

        public int NodeId { get { return _nodeId; } }

        /// <summary>
        /// Returns the interfaceID constructor argument, which is kept in _id.
        /// </summary>
        public int InterfaceId { get { return _id; } }

        public int InterfaceIndex { get { return _interfaceIndex; } }

        public bool Unmanaged { get { return _unmanaged; } }

        public string IPAddress
        {
            get { return _nodeInterfaceIdIPAddress; }
            set { _nodeInterfaceIdIPAddress = value; }
        }

        public void UpdateLastUsed()
        {
            _lastUsedTime = DateTime.Now;
        }

        public DateTime LastTimeUsed { get { return _lastUsedTime; } }

        public string InterfaceName
        {
            get { return _interfaceName; }
            set { _interfaceName = value; }
        }
    }
}
