/*
 * Event arguments that carry one device value of any type, set once in the constructor and exposed
 * read-only.
 */
using System;

namespace ValteMex.NetFlowRealtime.UI
{
    class DeviceLookupEventArgs<T> : EventArgs
    {
        private readonly T _device;

        public T Device
        {
            get
            {
                return _device;
            }
        }

        public DeviceLookupEventArgs(T device)
        {
            _device = device;
        }
    }
}
