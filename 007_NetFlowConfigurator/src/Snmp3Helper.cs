/*
 * Builds an SNMPv3 protocol object for a request. It maps the request's credential settings onto
 * algorithm and message-flag choices and runs engine discovery against the device. It then
 * registers the user and copies the discovered engine values. A discovery failure is logged and
 * reported through the request's ErrorCode.
 */
using System;
using NetToolWorks.Snmp;
using NetFlowConfigurator.Data;

namespace NetFlowConfigurator
{
    public class Snmp3Helper : SnmpHelperBase
    {

        public override SnmpProtocolBase InitializeProtocol(SnmpRequest request)
        {
            // Credentials must be Snmp3Credentials, or this cast throws InvalidCastException.
            var credentials = (Snmp3Credentials)request.Credentials;
            SnmpVersion3 snmp3 = new SnmpVersion3();
            SnmpVersion3Discovery discovery3 = new SnmpVersion3Discovery();
            SnmpVersion3 detatails = null;

            if (credentials.AuthenticationMethod != AuthenticationMethod.None)
            {
                // Subtracting one skips None, so MD5 (1) becomes 0 and SHA1 (2) becomes 1 in the
                // library enum.
                snmp3.AuthenticationAlgorithm =
                    (SnmpAuthenticationAlgorithm)credentials.AuthenticationMethod - 1;

                if (credentials.EncryptionMethod != EncryptionMethod.None)
                {
                    // Same shift: DES (1) becomes 0 and AES (2) becomes 1. Encryption applies only
                    // inside the authentication branch.
                    snmp3.EncryptionAlgorithm =
                        (SnmpEncryptionAlgorithm)credentials.EncryptionMethod - 1;
                    snmp3.MessageFlags = SnmpMessageFlags.Report | SnmpMessageFlags.Auth | SnmpMessageFlags.Priv;
                }
                else
                    snmp3.MessageFlags = SnmpMessageFlags.Report | SnmpMessageFlags.Auth;
            }
            else
                snmp3.MessageFlags = SnmpMessageFlags.None;

            request.ErrorCode = 0;
            try
            {
                detatails = discovery3.Discover(request.DeviceAddress, credentials.UserName);
            }
            catch (Exception ex)
            {
                Application.Log.Error("Error discoverying SNMPv3", ex);
                request.ErrorCode = SNMP.UnexpectedError;
                // The object returned here has its flags set but no user table entry or engine
                // values.
                return snmp3;
            }


            snmp3.UserTable.Add(
                credentials.UserName,
                credentials.AuthenticationPassword,
                credentials.EncryptionPassword);
            snmp3.UserName = credentials.UserName;
            // The engine values come from discovery, and the context engine ID reuses the
            // authoritative one.
            snmp3.AuthoritativeEngineID = detatails.AuthoritativeEngineID;
            snmp3.AuthoritativeEngineBoots = detatails.AuthoritativeEngineBoots;
            snmp3.AuthoritativeEngineTime = detatails.AuthoritativeEngineTime;
            snmp3.ContextEngineID = detatails.AuthoritativeEngineID;

            return snmp3;
        }
    }
}
