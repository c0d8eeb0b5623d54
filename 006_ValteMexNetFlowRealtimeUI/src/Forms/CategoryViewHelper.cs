/*
 * Fills the four category trees of the pane, covering applications, domains, endpoints with
 * conversations, and protocols. It does this from query-service tables limited to the view's row
 * limit and time window. Each row either refreshes the text of an existing node, found by value,
 * or adds a new node, and nodes are never removed. RefreshTreeNodes runs all four fills in turn.
 */
using System;
using ValteMex.Logging;
using ValteMex.NetFlow.Core;
using ValteMex.NetFlow.Processing;
using ValteMex.NetFlowRealtime.UI.Resources;

namespace ValteMex.NetFlowRealtime.UI.Forms
{
    /// <summary>
    /// This class is reponsible containing data that is common between See view and Browse View. The basic data is applications
    /// domains, endpoints and protocols.
    /// </summary>
    class CategoryViewHelper
    {
        private static readonly Log _log = new Log();
        private ICategoryPaneView _categoryView;
        private readonly INetFlowView _netFlowView;
        private INetFlowQueryService _queryService;

        /// <summary>
        /// Limit and time window are read from the view on every call, so a changed window takes
        /// effect on the next refresh.
        /// </summary>
        private int DisplayLimit
        {
            get { return _netFlowView.DisplayLimit; }
        }

        private DateTime StartTime
        {
            get { return _netFlowView.StartTime; }
        }

        private DateTime EndTime
        {
            get { return _netFlowView.EndTime; }
        }

        /// <summary>
        /// The category pane is captured once here; the helper keeps using this pane even if the
        /// view's CategoryView changes later.
        /// </summary>
        public CategoryViewHelper(INetFlowView netFlowView, INetFlowQueryService service)
        {
            _netFlowView = netFlowView;
            _queryService = service;
            _categoryView = netFlowView.CategoryView;
        }

        /// <summary>
        /// Requires columns named "Application" and "Protocol"; a missing one gives index -1, and
        /// reading row[-1] throws. A port value outside 0–65535 makes Convert.ToUInt16 throw
        /// OverflowException.
        /// </summary>
        public void PopulateApplications(int limit)
        {
            using (_log.Block())
            using (var dt = _queryService.GetApplications(limit, StartTime, EndTime))
            {
                int portOrdinal = dt.Columns.IndexOf("Application");
                int protocolOrdinal = dt.Columns.IndexOf("Protocol");
                int count = dt.Rows.Count;

                // If the top-level node is not an applications node, the method logs a warning and
                // returns without processing any row.
                var applicationsNode = _categoryView.GetTopLevelNode(NetFlowDataCategory.Applications) as IApplicationsCategoryNode;
                if (applicationsNode == null)
                {
                    _log.Warn("Unable to find application category node");
                    return;
                }

                for (int i = 0; i < count; i++)
                {
                    var port = Convert.ToUInt16(dt.Rows[i][portOrdinal]);
                    var protocol = (Protocol)Convert.ToInt32(dt.Rows[i][protocolOrdinal]);

                    // Unlike the other categories, an existing port node is left as it is; only
                    // pairs that are not yet in the tree are added.
                    ICategoryNode portNode = applicationsNode.FindPort(port, protocol);
                    if (portNode == null)
                    {
                        applicationsNode.AddPort(port, protocol);
                    }
                }
            }
        }

        public void PopulateDomains(int limit)
        {
            using (_log.Block())
            using (var dt = _queryService.GetDomains(limit, StartTime, EndTime))
            {
                for (int i = 0, count = dt.Rows.Count; i < count; i++)
                {
                    // Column 0 holds the domain name, which is used as both the node's text and
                    // its lookup value.
                    string domainName = dt.Rows[i][0].ToString();
                    UpdateNode(NetFlowDataCategory.Domains, domainName, domainName);
                }
            }
        }

        public void PopulateEndpointsAndConversations(int limit)
        {
            using (_log.Block())
            using (var dt = _queryService.GetEndpoints(limit, StartTime, EndTime))
            {
                for (int i = 0, count = dt.Rows.Count; i < count; i++)
                {
                    // A DBNull hostname turns into an empty string, so GetDisplayText falls back
                    // to the IP.
                    string ip = dt.Rows[i][0].ToString();
                    string hostname = dt.Rows[i][1].ToString();

                    // One row feeds two trees, and both are keyed by IP, so the same host shows
                    // under Conversations and under Endpoints.
                    UpdateNode(NetFlowDataCategory.Conversations, hostname, ip);
                    UpdateNode(NetFlowDataCategory.Endpoints, hostname, ip);
                }
            }
        }

        public static string GetDisplayText(string hostname, string ip)
        {
            return string.IsNullOrEmpty(hostname) ? ip : hostname;
        }

        public void PopulateProtocols(int limit)
        {
            using (_log.Block())
            using (var dt = _queryService.GetProtocols(limit, StartTime, EndTime))
            {
                for (int i = 0, count = dt.Rows.Count; i < count; i++)
                {
                    // The value is stored as a boxed byte; FindNode compares with Equals, so later
                    // rows must also pass a byte or they will not match and will add a duplicate.
                    var protocol = Convert.ToByte(dt.Rows[i][0]);
                    // Enum.GetName returns null for a number with no Protocol member; UpdateNode
                    // then shows the number itself, e.g. "253".
                    string protocolString = GetProtocolById(protocol);
                    UpdateNode(NetFlowDataCategory.Protocols, protocolString, protocol);
                }
            }
        }

        /// <summary>
        /// The display text is the given text, or the value's string form when the text is null or
        /// empty; a found node only has its text replaced.
        /// </summary>
        private void UpdateNode<T>(NetFlowDataCategory category, string text, T value)
        {
            string displayText = GetDisplayText(text, value.ToString());

            ICategoryNode root = _categoryView.GetTopLevelNode(category);
            ICategoryNode node = root.FindNode(value);
            if (node != null)
            {
                node.Text = displayText;
                return;
            }
            root.AddNode(displayText, value);
        }

        private static string GetProtocolById(int protocolID)
        {
            string protocol = Enum.GetName(typeof(Protocol), protocolID);
            return protocol;
        }

        public void RefreshTreeNodes()
        {
            RefreshTreeNodes(DisplayLimit);
        }

        /// <summary>
        /// The order is applications, domains, endpoints/conversations, then protocols; each step
        /// runs its own query, and nothing is shared between them.
        /// </summary>
        public void RefreshTreeNodes(int limit)
        {
            PopulateApplications(limit);
            PopulateDomains(limit);
            PopulateEndpointsAndConversations(limit);
            PopulateProtocols(limit);
        }
    }
}
