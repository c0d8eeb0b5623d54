/*
 * Shared SNMP constants: a license key placeholder, OIDs from the standard MIB-II system and
 * interfaces groups, and the positions of SNMPv3 credential fields.
 */
namespace TrafficMonitor
{
    class Constants
    {
        public const string SNMPControlLicenseKey = "{SNMP-CONTROL-LICENSE-KEY}";

        public const string OID_SysName = "1.3.6.1.2.1.1.5.0";
        public const string OID_SysObjectID = "1.3.6.1.2.1.1.2.0";

        public const string OID_NumberOfInterfaces = "1.3.6.1.2.1.2.1.0";

        /// <summary>
        /// These prefixes end with a dot so an interface index can be appended directly; index 3
        /// gives 1.3.6.1.2.1.2.2.1.2.3.
        /// </summary>
        public const string OIDPrefix_InterfaceNames = "1.3.6.1.2.1.2.2.1.2.";
        public const string OIDPrefix_InterfaceIndex = "1.3.6.1.2.1.2.2.1.1.";

        public const string OIDPrefix_IncomingOctets = "1.3.6.1.2.1.2.2.1.10.";
        public const string OIDPrefix_OutgoingOctets = "1.3.6.1.2.1.2.2.1.16.";

        /// <summary>
        /// Values run from 0 to 9 in declaration order, so reordering or inserting a member shifts
        /// every later index.
        /// </summary>
        public enum SNMP3CredentialsIndexes
        {
            Host = 0,
            CredentialSetName,
            UserName,
            Context,
            AuthenticationPassword,
            AuthenticationType,
            AuthenticationKey,
            PrivacyPassword,
            PrivacyType,
            PrivacyKey
        }
    }
}
