namespace ValteMex.NetFlow.Core
{
    /// <summary>
    /// Which side of an interface a query counts. The short names are the same values.
    /// </summary>
    public enum TrafficDirection
    {
        Both = 0,
        Inbound = 1,
        Outbound = 2,
        All = Both,
        In = Inbound,
        Out = Outbound
    }
}
