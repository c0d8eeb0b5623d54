/*
 * SNMPv3 authentication choices; Snmp3Helper shifts MD5 and SHA1 down by one when mapping.
 */
namespace NetFlowConfigurator
{
    public enum AuthenticationMethod
    {
        None,
        MD5,
        SHA1
    }
}
