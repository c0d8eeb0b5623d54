using System;
using TrafficMonitor;

namespace ValteMex.NetFlowRealtime.UI
{
    /// <summary>
    /// A stored credential set that worked for a device during lookup. Device is the name or
    /// address the lookup was queued with.
    /// </summary>
    class NewCredentialsEventArgs : EventArgs
    {
        readonly string _device;
        readonly SNMPVersion _version;
        readonly string _credentialSet;

        public string Device { get { return _device; } }
        public SNMPVersion SNMPVersion { get { return _version; } }
        public string CredentialSet { get { return _credentialSet; } }

        public NewCredentialsEventArgs(string device, SNMPVersion version, string credentialSet)
        {
            _device = device;
            _version = version;
            _credentialSet = credentialSet;
        }
    }
}
