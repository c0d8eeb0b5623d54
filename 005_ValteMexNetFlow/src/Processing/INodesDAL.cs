using System.Collections.Generic;

namespace ValteMex.NetFlow.Processing
{
    /// <summary>
    /// The Nodes table: the exporting devices of a capture.
    /// </summary>
    public interface INodesDAL
    {
        IList<Node> GetNodes();
        bool TryFindNode(string ipAddress, out Node node);
        void InsertNode(string ipAddress, string name, bool unmanaged);
    }
}
