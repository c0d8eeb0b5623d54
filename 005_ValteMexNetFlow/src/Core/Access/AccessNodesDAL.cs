/*
 * Lists, looks up and inserts rows of the Nodes table through an AccessNetFlowDataStore. Reader
 * callbacks map rows to Node objects, and the lookup by IP address text returns false from its
 * callback after the first row.
 */
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using ValteMex.NetFlow.Processing;

namespace ValteMex.NetFlow.Core.Access
{
    internal class AccessNodesDAL : INodesDAL
    {
        private AccessNetFlowDataStore _dataStore;

        public AccessNodesDAL(AccessNetFlowDataStore dataStore)
        {
            _dataStore = dataStore;
        }

        public IList<Node> GetNodes()
        {
            const string sql = "Select NodeID, IP_Address, Caption, Unmanaged from Nodes";

            List<Node> nodes = new List<Node>();

            _dataStore.ExecuteQuery(sql, delegate(System.Data.Common.DbDataReader reader)
            {
                int nodeId = reader.Get<int>("NodeID");
                string ipAddress = reader.Get<string>("IP_Address");
                string caption = reader.Get<string>("Caption");
                bool unmanaged = reader.Get<bool>("Unmanaged");
            
                // Caption is not a constructor argument, so it is set after the node is built.
                Node node = new Node(nodeId, unmanaged, ipAddress);
                node.Caption = caption;
                nodes.Add(node);

                return true;
            });

            return nodes;
        }

        public bool TryFindNode(string ipAddress, out Node node)
        {
            node = null;
            Node foundNode = null;

            string sql = "Select * from Nodes WHERE IP_Address = ?";
            using (OleDbCommand command = new OleDbCommand(sql))
            {
                command.Parameters.Add("@IPAddress", OleDbType.VarChar, 15).Value = ipAddress;

                _dataStore.ExecuteQuery(command, delegate(System.Data.Common.DbDataReader reader)
                {
                    int nodeId = reader.GetInt32(reader.GetOrdinal("NodeID"));
                    bool unmanaged = reader.GetBoolean(reader.GetOrdinal("UnManaged"));
                    // The node takes the searched IP address rather than the row's value, and
                    // Caption is left unread here.
                    foundNode = new Node(nodeId, unmanaged, ipAddress);
                    return false;
                });
            }

            if (foundNode != null)
                node = foundNode;

            return foundNode != null;
        }

        public void InsertNode(string ipAddress, string name, bool unmanaged)
        {
            // The three ? placeholders bind in order, so the Add calls must follow IP_Address,
            // Caption, UnManaged.
            using (OleDbCommand command = new OleDbCommand("INSERT INTO Nodes (IP_Address, Caption, UnManaged) VALUES (?,?,?)"))
            {
                command.Parameters.Add("@IPAddress", OleDbType.VarChar, 15).Value = ipAddress;
                command.Parameters.Add("@Caption", OleDbType.VarChar, 50).Value = name;
                command.Parameters.Add("@UnManaged", OleDbType.Boolean).Value = unmanaged;

                _dataStore.ExecuteNonQuery(command);
            }
        }
    }
}
