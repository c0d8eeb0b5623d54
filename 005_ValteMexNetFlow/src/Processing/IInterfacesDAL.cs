using System.Collections.Generic;

namespace ValteMex.NetFlow.Processing
{
    /// <summary>
    /// The Interfaces table: the interfaces of the nodes of a capture.
    /// </summary>
    public interface IInterfacesDAL
    {
        IList<NodeInterfaceID> GetInterfaces();
        bool TryFindNodeInterface(int nodeId, int interfaceIndex, out NodeInterfaceID nodeInterfaceId);
        void InsertNodeInterface(int nodeID, int interfaceIndex, string interfaceName);
    }
}
