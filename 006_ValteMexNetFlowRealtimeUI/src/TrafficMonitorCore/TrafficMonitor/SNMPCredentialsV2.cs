/*
 * SNMPv2 credentials made of one community string; ApplyTo copies it onto a request along with
 * version number 2.
 */
using System;
using SNMPV7Lib;
using global::TrafficMonitor;

namespace ValteMex.NetFlowRealtime.UI.TrafficMonitorCore.TrafficMonitor
{
	class SNMPCredentialsV2 : ISNMPCredentials
	{
		private string _communityString = String.Empty;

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

		public SNMPCredentialsV2(string communityString)
		{
			_communityString = communityString;
		}

		public SNMPVersion Version
		{
			get
			{
				return SNMPVersion.SNMP2;
			}
		}

		/// <summary>
		/// The request gets the plain number 2, which is separate from the SNMPVersion.SNMP2 value
		/// that Version reports.
		/// </summary>
		public void ApplyTo(SNMPRequest snmpRequest)
		{
			snmpRequest.SNMPVersion = 2;
			snmpRequest.Community = _communityString;
		}
	}
}
