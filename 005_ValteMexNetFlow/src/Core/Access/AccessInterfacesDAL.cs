/*
 * Reads and inserts rows of the Interfaces table through the INetFlowDataStore it is given,
 * building and disposing one OleDbCommand per call. A reader callback maps each row to a
 * NodeInterfaceID. The listing callback returns true for every row, while the lookup callback
 * returns false once it has built its result.
 */
using System.Collections.Generic;
using System.Data.OleDb;

using ValteMex.NetFlow.Processing;

namespace ValteMex.NetFlow.Core.Access
{
    internal class AccessInterfacesDAL : IInterfacesDAL
    {
        private readonly INetFlowDataStore _dataStore;

        public AccessInterfacesDAL(INetFlowDataStore dataStore)
        {
            _dataStore = dataStore;
        }

        public IList<NodeInterfaceID> GetInterfaces()
        {
            List<NodeInterfaceID> interfaces = new List<NodeInterfaceID>();

            string query = "Select NodeID, InterfaceID, InterfaceName, InterfaceIndex FROM Interfaces";

            using (OleDbCommand command = new OleDbCommand(query))
            {
                _dataStore.ExecuteQuery(command, delegate(System.Data.Common.DbDataReader reader)
                {
                    // The unmanaged flag comes from the name alone, by a case-sensitive match:
                    // "UnManaged Interface" gives true, but "unmanaged interface" gives false.
                    NodeInterfaceID nodeInterfaceId = new NodeInterfaceID(
                            reader.Get<int>("NodeID"),
                            reader.Get<int>("InterfaceID"),
                            reader.Get<int>("InterfaceIndex"),
                            reader.Get<string>("InterfaceName"),
                            reader.Get<string>("InterfaceName") == "UnManaged Interface"
                        );

                    interfaces.Add(nodeInterfaceId);

                    return true;
                });
            }

            return interfaces;
        }

        public bool TryFindNodeInterface(int nodeId, int interfaceIndex, out NodeInterfaceID nodeInterfaceId)
        {
            NodeInterfaceID foundNodeIterface = null;

            // OleDb binds parameters by position, not by name, so the two Add calls below must
            // keep the order in which @NodeID and @InterfaceIndex appear in this text.
            string query = "Select * from Interfaces WHERE NodeID = @NodeID AND InterfaceIndex = @InterfaceIndex";
            using (OleDbCommand command = new OleDbCommand(query))
            {
                command.Parameters.Add("@NodeID", OleDbType.Integer).Value = nodeId;
                command.Parameters.Add("@InterfaceIndex", OleDbType.Integer).Value = interfaceIndex;

                _dataStore.ExecuteQuery(command, delegate(System.Data.Common.DbDataReader reader)
                {
                    foundNodeIterface = new NodeInterfaceID(
                            reader.Get<int>("NodeID"),
                            reader.Get<int>("InterfaceID"),
                            reader.Get<int>("InterfaceIndex"),
                            reader.Get<string>("InterfaceName"), 
                            reader.Get<string>("InterfaceName") == "UnManaged Interface"
                        );

                    return false;
                });
            }

            // When no row matched, the callback never ran, so the out value is null and the method
            // returns false.
            nodeInterfaceId = foundNodeIterface;

            return foundNodeIterface != null;
        }

        public void InsertNodeInterface(int nodeID, int interfaceIndex, string interfaceName)
        {
            // InterfaceID is not supplied here. The values bind by position to the three
            // placeholders, so the Add order must follow the column list, and the name parameter
            // is declared with a size of 20.
            const string sql = "INSERT INTO Interfaces (NodeID, InterfaceIndex, InterfaceName) VALUES (@NodeID,@InterfaceIndex,@InterfaceName)";

            using (OleDbCommand command = new OleDbCommand(sql))
            {
                command.Parameters.Add("@NodeID", OleDbType.Integer).Value = nodeID;
                command.Parameters.Add("@InterfaceIndex", OleDbType.Integer).Value = interfaceIndex;
                command.Parameters.Add("@InterfaceName", OleDbType.VarChar, 20).Value = interfaceName;

                _dataStore.ExecuteNonQuery(command);
            }
        }
    }
}
