/*
 * Satisfies IFlowEnginesDAL for the Access store without storing anything: updates and inserts
 * return at once, FindEngineSettings gives a new empty dictionary, and LastIPAddressGroupUpdate
 * reports the current time on each call.
 */
using System;
using System.Collections.Generic;
using System.Data.OleDb;

using ValteMex.NetFlow.Processing;
using ValteMex.Logging;

namespace ValteMex.NetFlow.Core.Access
{
	/// <summary>
	/// This is a blank, stub implementation of a Flow Engines DAL
	/// </summary>
	class AccessFlowEnginesDAL : IFlowEnginesDAL
	{
		#region IFlowEnginesDAL Members

		public void UpdateKeepAlive(string hostName)
		{
		}

		public void InsertEngine(string hostName, int port)
		{
		}

		public Dictionary<string, object> FindEngineSettings(string hostName)
		{
			return new Dictionary<string, object>();
		}

		public void Add(string hostName)
		{
		}

		public void UpdateLastIPAddressGroup()
		{
		}

		public DateTime LastIPAddressGroupUpdate(string hostName)
		{
			return DateTime.Now;
		}
		#endregion
	}


}
