/*
 * Read-only event data that carries one IP address string, given to handlers when a DNS lookup
 * fails.
 */
using System;

namespace ValteMex.NetFlowRealtime.UI
{
    class DnsFailedEventArgs : EventArgs
    {
        readonly string _ipAddress;
        public string IPAddress { get { return _ipAddress; } }
        public DnsFailedEventArgs(string ipAddress)
        {
            _ipAddress = ipAddress;
        }
    }
}
