namespace ValteMex.NetFlow.Core
{
    /// <summary>
    /// IP protocol numbers, as the flow records and the FlowStats.Protocol column hold them.
    /// </summary>
    public enum Protocol
    {
        Empty = 0,
        ICMP = 1,
        IGMP = 2,
        TCP = 6,
        EGP = 8,
        UDP = 17,
        IPv6 = 41,
        RSVP = 46,
        GRE = 47,
        ESP = 50,
        AH = 51,
        ICMPv6 = 58,
        EIGRP = 88,
        OSPF = 89,
        PIM = 103,
        VRRP = 112,
        L2TP = 115,
        SCTP = 132
    }
}
