/*
 * Represents SNMP credentials: reports their SNMP version and writes their settings onto a
 * request.
 */
using TrafficMonitor;
using SNMPV7Lib;

namespace ValteMex.NetFlowRealtime.UI.TrafficMonitorCore.TrafficMonitor
{
    public interface ISNMPCredentials
    {
        SNMPVersion Version { get; }
        
        void ApplyTo(SNMPRequest snmpRequest);
    }
}
