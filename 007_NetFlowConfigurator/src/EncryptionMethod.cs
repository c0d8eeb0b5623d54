/*
 * SNMPv3 privacy choices; Snmp3Helper shifts DES and AES down by one when mapping.
 */
namespace NetFlowConfigurator
{
    public enum EncryptionMethod
    {
        None,
        DES,
        AES
    }
}
