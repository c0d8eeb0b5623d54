/*
 * Event arguments that carry a device of type T together with an optional SNMP credentials object,
 * which a handler can fill in for the code that raised the event to read back.
 */
namespace ValteMex.NetFlowRealtime.UI
{
    class CredentialHintEventArgs<T> : DeviceLookupEventArgs<T>
    {
        private TrafficMonitorCore.TrafficMonitor.ISNMPCredentials _credentials;
        
        public TrafficMonitorCore.TrafficMonitor.ISNMPCredentials Credentials
        {
            get { return _credentials; }
            set { _credentials = value; }
        }

        public CredentialHintEventArgs(T device) : base(device)
        {
        }
    }
}
