/*
 * Builds an SNMP protocol object from a request's credentials; the v2c helper copies the community
 * string into a SnmpVersion2C and clears the request's error code.
 */
using NetToolWorks.Snmp;
using NetFlowConfigurator.Data;
using NetFlowConfigurator.Utility;

namespace NetFlowConfigurator
{
    public abstract class SnmpHelperBase
    {
        public abstract SnmpProtocolBase InitializeProtocol(SnmpRequest request);
    }

    public class Snmp2Helper : SnmpHelperBase
    {
        public override SnmpProtocolBase InitializeProtocol(SnmpRequest request) {
            // Throws InvalidCastException for any other credentials type.
            Snmp2Credentials credentials = (Snmp2Credentials)request.Credentials;
            SnmpVersion2C protocol = new SnmpVersion2C();
            protocol.Community = credentials.CommunityString;
            request.ErrorCode = 0;

            return protocol;
        }
    }
}
