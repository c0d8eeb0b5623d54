namespace ValteMex.NetFlowRealtime.UI.Forms
{
    /// <summary>
    /// Child of the applications node that holds the ports the registry has no name for. It has
    /// no value of its own.
    /// </summary>
    class UnknownPortsNode : CategoryNode
    {
        public UnknownPortsNode()
            : base(NetFlowDataCategory.Applications)
        {
        }
    }
}
