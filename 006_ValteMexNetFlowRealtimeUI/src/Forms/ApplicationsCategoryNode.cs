/*
 * Tree node for the applications category. Each child holds one port/protocol pair as a
 * ServiceInfo value. Pairs that the service registry knows sit directly under this node. Other
 * pairs go under a hidden "unknown ports" child, which becomes visible when its first port
 * arrives. FindPort searches depth-first through both groups, and SyncWith re-labels nodes after
 * the registry changes and moves nodes whose port lost its name into the unknown group.
 */
using System;
using System.Linq;
using Infragistics.Win.UltraWinTree;
using ValteMex.NetFlow.Core;
using ValteMex.NetFlow.Processing;
using ValteMex.NetFlowRealtime.UI.Resources;

namespace ValteMex.NetFlowRealtime.UI.Forms
{
    class ApplicationsCategoryNode : CategoryNode, IApplicationsCategoryNode
    {
        IServiceRegistry _serviceRegistry;
        UnknownPortsNode _unknownCategoryNode;

        /// <summary>
        /// The unknown-ports child is created here, so it exists before any port is added and is
        /// the first entry in Nodes.
        /// </summary>
        public ApplicationsCategoryNode(IServiceRegistry serviceRegistry)
            : base(NetFlowDataCategory.Applications)
        {
            _serviceRegistry = serviceRegistry;
            CreateUnknownNode();
        }

        /// <summary>
        /// Starts hidden; AddPort shows it with its first port.
        /// </summary>
        private void CreateUnknownNode()
        {
            _unknownCategoryNode = new UnknownPortsNode();
            _unknownCategoryNode.Text = Strings.UnknownPorts;
            _unknownCategoryNode.Visible = false;
            Nodes.Add(_unknownCategoryNode);
        }

        #region IApplicationsCategoryNode Members

        public ICategoryNode FindPort(ushort port, Protocol protocol)
        {
            // Matches only ServiceInfo values with the same port and protocol; a null value, or a
            // value of any other type, never matches.
            Predicate<object> match = value =>
            {
                if ((value == null) || !(value is ServiceInfo))
                    return false;

                var info = value as ServiceInfo;
                return info.Port == port && info.Protocol == protocol;
            };

            // The walk includes the unknown-ports child; its own value does not match, but its
            // children are searched by FindNodeByValue.
            foreach (CategoryNode node in Nodes)
            {
                if (match(node.Value))
                    return node;

                if (node.HasNodes)
                {
                    CategoryNode found = node.FindNodeByValue(match);
                    if (found != null)
                        return found;
                }
            }
            return null;
        }

        /// <summary>
        /// There is no duplicate check here, so callers are expected to call FindPort first, as
        /// PopulateApplications does. The stored ServiceInfo has an empty name, and the visible
        /// text comes from the registry at add time.
        /// </summary>
        public ICategoryNode AddPort(ushort port, Protocol protocol)
        {
            var info = new ServiceInfo(port, String.Empty, protocol);
            var node = new CategoryNode(Category);
            node.Value = info;

            var text = GetTextForNode(_serviceRegistry, port, protocol);
            node.Text = text;

            if (_serviceRegistry.ContainsPort(port, protocol))
                Nodes.Add(node);
            else
            {
                _unknownCategoryNode.Nodes.Add(node);
                _unknownCategoryNode.Visible = true;
            }

            return node;
        }

        #endregion

        /// <summary>
        /// A known pair shows the name plus port and protocol: a port 80 registered as "N" gives "N
        /// (80/&lt;protocol&gt;)". An unknown pair gives only "port/protocol", e.g.
        /// "5000/&lt;protocol&gt;".
        /// </summary>
        public static
        string GetTextForNode(IServiceRegistry serviceRegistry, ushort port, Protocol protocol)
        {
            string text;
            if (serviceRegistry.ContainsPort(port, protocol))
                text = string.Format("{0} ({1}/{2})", serviceRegistry.GetName(port, protocol), port, protocol);
            else
                text = string.Format("{0}/{1}", port, protocol);
            return text;
        }

        public static
        string GetTextForNode(IServiceRegistry serviceRegistry, ServiceInfo info)
        {
            return GetTextForNode(serviceRegistry, info.Port, info.Protocol);
        }

        /// <summary>
        /// Known names are refreshed in the unknown group first, and then in the top-level group.
        /// Nodes in the unknown group that now have a name get a new label but are not moved back
        /// out.
        /// </summary>
        public void SyncWith(IServiceRegistry registry)
        {
            SyncWith(_unknownCategoryNode.Nodes, registry);
            SyncWith(Nodes, registry);
        }

        /// <summary>
        /// SyncWith labels a named node with the bare service name and an unnamed one with the bare
        /// port number, which is a different format from GetTextForNode.
        /// </summary>
        void SyncWith(TreeNodesCollection nodes, IServiceRegistry registry)
        {
            // A copy is walked, because an unnamed port's node leaves nodes for the unknown-ports node.
            foreach (CategoryNode node in nodes.Cast<CategoryNode>().ToArray())
            {
                var info = node.GetValue<ServiceInfo>();
                // The unknown-ports child has no value, so it is skipped here when the top-level
                // nodes are walked.
                if (info == null)
                    continue;

                string serviceName = registry.GetName(info.Port, info.Protocol);
                if (serviceName != null)
                    node.Text = serviceName;
                else if (!_unknownCategoryNode.Nodes.Equals(nodes))
                {
                    node.Text = info.Port.ToString();
                    node.Reposition(_unknownCategoryNode.Nodes);
                    _unknownCategoryNode.Visible = true;
                }
            }
        }
    }
}
