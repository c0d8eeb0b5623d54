/*
 * Supported SNMP protocol versions, each valued at its version number, 2 or 3.
 */
namespace NetFlowConfigurator
{
    public enum SNMPVersion
    {
        SNMPv2 = 2,
        SNMPv3 = 3
    }
}
