namespace ValteMex.NetFlow.Core
{
    /// <summary>
    /// Flow record fields, named and numbered as the NetFlow v9 field types.
    /// </summary>
    public enum NetFlowField
    {
        PROTOCOL = 4,
        SRC_TOS = 5,
        TCP_FLAGS = 6,
        L4_SRC_PORT = 7,
        IPV4_SRC_ADDR = 8,
        INPUT_SNMP = 10,
        L4_DST_PORT = 11,
        IPV4_DST_ADDR = 12,
        OUTPUT_SNMP = 14,
        IPV4_NEXT_HOP = 15,
        LAST_SWITCHED = 21,
        FIRST_SWITCHED = 22,
        TOTAL_BYTES_EXP = 40,
        TOTAL_PKTS_EXP = 41
    }
}
