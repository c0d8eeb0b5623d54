using System;
using System.Collections.ObjectModel;

namespace NetFlowConfigurator.Data
{
    /// <summary>Class used for store data about the network coollctors lists.</summary>
    /// <seealso cref="System.Collections.ObjectModel.KeyedCollection&lt;System.String,NetFlowConfigurator.Data.NetworkCollector&gt;" />
    public class NetworkCollectorCollection : KeyedCollection<string, NetworkCollector>
    {
        /// <summary>Constructor</summary>
        public NetworkCollectorCollection() {
        }

        /// <summary>Constructor</summary>
        /// <param name="items">The list of items will be added at creation.</param>
        public NetworkCollectorCollection(NetworkCollectorCollection items) {
            // Adds the same collector instances, not copies.
            Add(items);
        }

        /// <summary>Performs the specified action on each element of the <see cref="NetworkCollectorCollection" />.</summary>
        /// <param name="action">The action delegate to perform on each item.</param>
        public void ForEach(Action<NetworkCollector> action) {
            foreach (NetworkCollector item in this) {
                action(item);
            }
        }

        /// <summary>Adds the specified items into the end of <see cref="NetworkCollectorCollection" />.</summary>
        /// <param name="items">The items to be added.</param>
        public void Add(NetworkCollectorCollection items) {
            // A collector whose IPAddress is already present throws ArgumentException.
            items.ForEach(Add);
        }

        /// <summary>Inserts the specified item at specified index.</summary>
        /// <param name="index">The index where to put item.</param>
        /// <param name="item">The item to be added.</param>
        protected override void InsertItem(int index, NetworkCollector item) {
            base.InsertItem(index, item);
        }

        /// <summary>Sets the specified item under specified index.</summary>
        /// <param name="index">The index where to put item.</param>
        /// <param name="item">The item to be added.</param>
        protected override void SetItem(int index, NetworkCollector item) {
            base.SetItem(index, item);
        }

        /// <summary>Gets the key for specified item.</summary>
        /// <param name="item">The item read key for.</param>
        /// <returns>The item's key.</returns>
        protected override string GetKeyForItem(NetworkCollector item) {
            return item.IPAddress;
        }
    }
}
