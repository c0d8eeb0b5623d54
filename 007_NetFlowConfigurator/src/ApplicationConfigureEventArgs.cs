using System;
using NetFlowConfigurator.Data;

namespace NetFlowConfigurator
{
    /// <summary>
    /// Carries the device that a later launch passed on its command line.
    /// </summary>
    public class ApplicationConfigureEventArgs : EventArgs
    {
        public ApplicationConfigureEventArgs(NetworkDevice device)
        {
            _device = device;
        }

        public NetworkDevice Device
        {
            get { return _device; }
        }

        private readonly NetworkDevice _device;
    }
}
