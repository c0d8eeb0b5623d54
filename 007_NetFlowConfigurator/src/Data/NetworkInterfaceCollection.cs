using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace NetFlowConfigurator.Data
{
    /// <summary>Class used for the store and manage a list of network interfaces.</summary>
    /// <seealso cref="System.Collections.ObjectModel.KeyedCollection&lt;System.Int32,NetFlowConfigurator.Data.NetworkInterface&gt;" />
    public class NetworkInterfaceCollection : KeyedCollection<int, NetworkInterface>
    {
        /// <summary>Constructor</summary>
        public NetworkInterfaceCollection() {
        }

        /// <summary>Constructor</summary>
        /// <param name="items">The list of items will be added at creation.</param>
        public NetworkInterfaceCollection(NetworkInterfaceCollection items) {
            // The same NetworkInterface instances are added, not copies, and this collection
            // subscribes to their Changed events as well. Duplicate Index values throw
            // ArgumentException.
            Add(items);
        }

        /// <summary>Retuens the enternal list of network interface wtitch was modified.</summary>
        /// <returns>Collection of items.</returns>
        public NetworkInterface[] GetModified() {
            // The result follows collection order. It is an empty array when nothing is modified.
            List<NetworkInterface> itemList = new List<NetworkInterface>();
            foreach (NetworkInterface item in Items) {
                if (item.Modified) {
                    itemList.Add(item);
                }
            }

            return itemList.ToArray();
        }

        /// <summary>Determines whether any(at least one) item of the collection meets the condition defined by the specified predicate.</summary>
        /// <param name="predicate">The predicate that defines the conditions items to search for.</param>
        /// <returns><b>true</b> if any item of the <see cref="NetworkInterfaceCollection" /> meets the condition defined by the specified predicate; otherwise, <b>false</b>.</returns>
        public bool IsForAny(bool match, Predicate<NetworkInterface> predicate) {
            foreach (NetworkInterface item in this) {
                if (predicate(item) == match) {
                    return true;
                }
            }

            return false;
        }

        /// <summary>Determines whether all items of the collection meet the condition defined by the specified predicate.</summary>
        /// <param name="predicate">The predicate that defines the conditions items to search for.</param>
        /// <returns><b>true</b> if all items of the <see cref="NetworkInterfaceCollection" /> meet the condition defined by the specified predicate; otherwise, <b>false</b>.</returns>
        public bool IsForAll(bool match, Predicate<NetworkInterface> predicate) {
            foreach (NetworkInterface item in this) {
                if (predicate(item) != match) {
                    return false;
                }
            }

            return true;
        }

        /// <summary>Performs the specified action on each element of the <see cref="NetworkInterfaceCollection" />.</summary>
        /// <param name="action">The action delegate to perform on each item.</param>
        public void ForEach(Action<NetworkInterface> action) {
            foreach (NetworkInterface item in this) {
                action(item);
            }
        }

        /// <summary>Adds list of network interfaces into the end of the <see cref="NetworkInterfaceCollection" />.</summary>
        /// <param name="items">The items list to be added.</param>
        public void Add(NetworkInterfaceCollection items) {
            // Add resolves to the single-item Add, so each item goes through InsertItem and gets
            // subscribed. Passing this collection to itself throws, because it would be modified
            // while being enumerated.
            items.ForEach(Add);
        }

        /// <summary>Extracts the key from the specified element.</summary>
        /// <param name="item">The item.</param>
        /// <returns>The key of item.</returns>
        protected override int GetKeyForItem(NetworkInterface item) {
            return item.Index;
        }

        /// <summary>Inserts the item into the collection at specified index.</summary>
        /// <param name="index">The index.</param>
        /// <param name="item">The item.</param>
        protected override void InsertItem(int index, NetworkInterface item) {
            // Subscribing here bubbles item changes up as this collection's Changed event. SetItem
            // and RemoveItem unsubscribe so a replaced or removed item no longer raises it.
            item.Changed += OnChanging;

            base.InsertItem(index, item);
        }

        /// <summary>Sets the item at the specified index.</summary>
        /// <param name="index">The index.</param>
        /// <param name="item">The item.</param>
        protected override void SetItem(int index, NetworkInterface item) {
            NetworkInterface prevItem = Items[index];
            if (prevItem != null) {
                prevItem.Changed -= OnChanging;
            }

            item.Changed += OnChanging;

            base.SetItem(index, item);
        }

        /// <summary>Removes the item at the specified index.</summary>
        /// <param name="index">The index of the item to be removed.</param>
        protected override void RemoveItem(int index) {
            NetworkInterface itemToRemove = Items[index];
            if (itemToRemove != null) {
                itemToRemove.Changed -= OnChanging;
            }

            base.RemoveItem(index);
        }

        /// <summary>This event raises when an network interface property values was changed.</summary>
        public event EventHandler Changed;

        /// <summary>Raises the <see cref="E:Changed" /> event.</summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
        protected virtual void OnChanging(object sender, EventArgs e) {
            OnChanged(e);
        }

        protected virtual void OnChanged(EventArgs e) {
            if (Changed != null) {
                Changed(this, e);
            }
        }

        /// <summary>Gets a value indicating whether this <see cref="NetworkInterfaceCollection" /> is modified.</summary>
        /// <value><b>true</b> if modified; otherwise, <b>false</b>.</value>
        public bool Modified {
            // True when at least one item is modified. An empty collection is not modified.
            get {
                return IsForAny(true, IsModified);
            }
        }

        /// <summary>Gets a value indicating whether this <see cref="NetworkInterfaceCollection" /> is enabled.</summary>
        /// <value><b>true</b> if enabled; otherwise, <b>false</b>.</value>
        public bool Enabled {
            // True when no item has state None. An empty collection counts as enabled.
            get {
                return IsForAll(true, IsEnabled);
            }
        }

        private static bool IsModified(NetworkInterface item) {
            return item.Modified;
        }

        private static bool IsEnabled(NetworkInterface item) {
            return item.State != NetworkInterfaceDirection.None;
        }
    }
}
