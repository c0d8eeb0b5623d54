/*
 * Devices keyed by their IPAddress string; adding a second device with an existing address throws
 * ArgumentException, and ForEach runs an action on each device in insertion order.
 */
using System;
using System.Collections.ObjectModel;

namespace ValteMex.NetFlowRealtime.UI.TrafficMonitorCore.TrafficMonitor
{
	class NetworkDeviceCollection : KeyedCollection<string, NetworkDevice>
	{
		public void ForEach(Action<NetworkDevice> action)
		{
			foreach (NetworkDevice dev in this)
				action(dev);
		}
        protected override string GetKeyForItem(NetworkDevice item)
        {
            return item.IPAddress;
        }
    }
}
