/*
 * Data access for flow engine records keyed by host name: registering engines, keep-alive times,
 * reading settings and tracking when address groups were last updated.
 */
using System;
using System.Collections.Generic;

namespace ValteMex.NetFlow.Processing
{
    internal interface IFlowEnginesDAL
    {
        void UpdateKeepAlive(string hostName);
        void InsertEngine(string hostName, int port);
        Dictionary<string, object> FindEngineSettings(string hostName);
        void Add(string hostName);
        void UpdateLastIPAddressGroup();
        DateTime LastIPAddressGroupUpdate(string hostName);
    }
}
