/*
 * SNMPv1 credentials: a community string plus a fixed version tag. ApplyTo writes both into an
 * SNMPRequest by setting version 1 and the community.
 */
using TrafficMonitor;
using SNMPV7Lib;

namespace ValteMex.NetFlowRealtime.UI.TrafficMonitorCore.TrafficMonitor
{
    class SNMPCredentialsV1 : ISNMPCredentials
	{
		#region Instance Variables
		private string _communityString = string.Empty;
		#endregion
		
		#region Interface Implementation

		public string CommunityString
		{
			get 
            { 
                return _communityString; 
            }
			set 
            { 
                _communityString = value; 
            }
		}

        #endregion

        /// <summary>
        /// Replaces the empty default, so passing null leaves CommunityString null.
        /// </summary>
        public SNMPCredentialsV1(string communityString)
		{
			_communityString = communityString;
        }

        public SNMPVersion Version
        {
            get 
            { 
                return SNMPVersion.SNMP1;
            }
        }

        /// <summary>
        /// Overwrites the request's version and community with this object's values.
        /// </summary>
        public void ApplyTo(SNMPRequest snmpRequest)
        {
            snmpRequest.SNMPVersion = 1;
            snmpRequest.Community = this.CommunityString;
        }
	}
}
