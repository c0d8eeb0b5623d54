/*
 * Declares a delegate type that takes a host string and returns a string.
 */
using ValteMex.NetFlowRealtime.UI.TrafficMonitorCore.TrafficMonitor;
using ValteMex.Logging;

namespace ValteMex.NetFlowRealtime.UI
{
    internal delegate string GetCredentialHint(string host);

}
