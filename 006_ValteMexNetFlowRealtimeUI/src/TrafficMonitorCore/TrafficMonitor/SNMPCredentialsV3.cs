/*
 * Holds SNMPv3 user credentials as public fields and copies them onto an SNMP request's v3
 * session. ApplyTo sets the request to version 3 and writes each field through the session handle
 * cast to IV3SessionHandle. The two Get methods translate the authentication and privacy enums
 * into the library's protocol constants on the way.
 */
using System;
using SNMPV7Lib;
using global::TrafficMonitor;

namespace ValteMex.NetFlowRealtime.UI.TrafficMonitorCore.TrafficMonitor
{
    public class SNMPCredentialsV3 : ISNMPCredentials
    {
        /// <summary>
        /// ApplyTo does not write this field to the session.
        /// </summary>
        public string CredentialsSetName;
        public string UserName;
        public string ContextName;
        /// <summary>
        /// Only this string starts out empty; the others start null and are passed to the session
        /// as they are.
        /// </summary>
        public string AuthenticationPassword = string.Empty;
        public AuthenticationTypes AuthenticationType;
        public string AuthenticationKey;
        public string PrivacyPassword;
        public PrivacyTypes PrivacyType;
        public string PrivacyKey;

        public SNMPVersion Version
        {
            get
            {
                return SNMPVersion.SNMP3;
            }
        }

        /// <summary>
        /// Each assignment casts SessionHandle again, so a handle that does not implement
        /// IV3SessionHandle throws InvalidCastException on the first cast. Fields are written in
        /// order: if an enum mapping throws, the fields before it stay written on the session.
        /// </summary>
        public void ApplyTo(SNMPRequest snmpRequest)
        {
            snmpRequest.SNMPVersion = 3;
            ((IV3SessionHandle)snmpRequest.SessionHandle).Username = UserName;
            ((IV3SessionHandle)snmpRequest.SessionHandle).ContextName = ContextName;
            ((IV3SessionHandle)snmpRequest.SessionHandle).AuthPassword = AuthenticationPassword;
            ((IV3SessionHandle)snmpRequest.SessionHandle).AuthType = GetAuthenticationType();
            ((IV3SessionHandle)snmpRequest.SessionHandle).AuthKey = AuthenticationKey;
            ((IV3SessionHandle)snmpRequest.SessionHandle).PrivacyPassword = PrivacyPassword;
            ((IV3SessionHandle)snmpRequest.SessionHandle).PrivacyType = GetPrivacyType();
            ((IV3SessionHandle)snmpRequest.SessionHandle).PrivacyKey = PrivacyKey;
        }

        /// <summary>
        /// Maps each AuthenticationTypes member to its library constant, for example SHA1 to
        /// SW_AUTH_PROTOCOL_HMACSHA. Any other value throws ArgumentOutOfRangeException.
        /// </summary>
        private SWAuthEnum GetAuthenticationType()
        {
            SWAuthEnum swAuthType;
            switch (AuthenticationType)
            {
                case global::TrafficMonitor.AuthenticationTypes.NoAuthentication:
                    swAuthType = SWAuthEnum.SW_AUTH_PROTOCOL_NONE;
                    break;
                case global::TrafficMonitor.AuthenticationTypes.MD5:
                    swAuthType = SWAuthEnum.SW_AUTH_PROTOCOL_HMACMD5;
                    break;
                case global::TrafficMonitor.AuthenticationTypes.SHA1:
                    swAuthType = SWAuthEnum.SW_AUTH_PROTOCOL_HMACSHA;
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }

            return swAuthType;
        }

        /// <summary>
        /// Follows the same pattern for privacy: the member named NoAuthentication maps to
        /// SW_PRIV_PROTOCOL_NONE, and unmapped values throw.
        /// </summary>
        private SWPrivEnum GetPrivacyType()
        {
            SWPrivEnum swPrivType;
            switch (PrivacyType)
            {
                case global::TrafficMonitor.PrivacyTypes.NoAuthentication:
                    swPrivType = SWPrivEnum.SW_PRIV_PROTOCOL_NONE;
                    break;
                case global::TrafficMonitor.PrivacyTypes.AES:
                    swPrivType = SWPrivEnum.SW_PRIV_PROTOCOL_AES;
                    break;
                case global::TrafficMonitor.PrivacyTypes.DES:
                    swPrivType = SWPrivEnum.SW_PRIV_PROTOCOL_DES;
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }

            return swPrivType;
        }
    }
}
