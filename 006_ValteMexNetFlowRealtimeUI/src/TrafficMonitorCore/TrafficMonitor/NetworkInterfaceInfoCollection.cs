/*
 * Keyed collection of interfaces, indexed by SNMP index. When it is built with an owning device,
 * every item that is inserted or replaced has its Device set to that owner. Collections built with
 * the public constructors have no owner and leave each item's Device unchanged.
 */
using System;
using System.Collections.ObjectModel;

using TrafficMonitor;

namespace ValteMex.NetFlowRealtime.UI.TrafficMonitorCore.TrafficMonitor
{
    public class NetworkInterfaceInfoCollection : KeyedCollection<int, NetworkInterfaceInfo>
    {
        private readonly NetworkDevice _device = null;

        internal NetworkInterfaceInfoCollection(NetworkDevice device)
        {
            this._device = device;
        }

        public NetworkInterfaceInfoCollection()
        {
        }

        /// <summary>
        /// The copy has no owner, so the copied items keep their current Device.
        /// </summary>
        public NetworkInterfaceInfoCollection(NetworkInterfaceInfoCollection items)
        {
            this.Add(items);
        }

        public void ForEach(Action<NetworkInterfaceInfo> action)
        {
            foreach (NetworkInterfaceInfo current in this)
            {
                action(current);
            }
        }

        public void Add(NetworkInterfaceInfoCollection items)
        {
            // An item whose SnmpIndex is already present makes KeyedCollection throw
            // ArgumentException, and the items added before it stay in the collection.
            items.ForEach(this.Add);
        }

        protected override void InsertItem(int index, NetworkInterfaceInfo item)
        {
            UpdateItem(item);
            base.InsertItem(index, item);
        }

        private void UpdateItem(NetworkInterfaceInfo item)
        {
            if (this._device != null)
            {
                item.Device = this._device;
            }
        }

        protected override void SetItem(int index, NetworkInterfaceInfo item)
        {
            UpdateItem(item);
            base.SetItem(index, item);
        }

        /// <summary>
        /// The key is read only when an item is inserted or replaced, so it must not change while
        /// the item is stored.
        /// </summary>
        protected override int GetKeyForItem(NetworkInterfaceInfo item)
        {
            return item.SnmpIndex;
        }
    }
}
