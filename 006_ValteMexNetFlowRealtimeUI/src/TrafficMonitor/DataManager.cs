/*
 * Declares SNMP value types: the protocol version, a host and credential-set record, choices of
 * authentication and privacy algorithm, and result codes for adding a device.
 */
using System.Data.SqlClient;

namespace TrafficMonitor
{
    public enum SNMPVersion
    {
        SNMP1 = 1,
        SNMP2 = 2,
        SNMP3 = 3
    }

    public struct DeviceCredentialInfo
    {
        public SNMPVersion SNMPVersion;
        public string CredentialSet;

        public string Host;
    }

    public enum AuthenticationTypes
    {
        NoAuthentication = 0,
        MD5 = 1,
        SHA1 = 2
    }

    public enum PrivacyTypes
    {
        NoAuthentication = 0,
        AES = 1,
        DES = 2
    }

    public enum AddNewDeviceErrors
    {
        /// <summary>
        /// NoError is zero, so a default-initialised value reads as success.
        /// </summary>
        NoError,
        CannotResolveIP,
        DeviceIsAlreadyAdded,
        CannotDetermineNumberOfInterfaces,
        CannotGetInterfaces
    }
}
