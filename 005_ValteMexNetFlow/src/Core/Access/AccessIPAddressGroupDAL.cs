/*
 * Implements IIPAddressGroupDAL over an AccessNetFlowDataStore it keeps. Enumerating enabled
 * groups keys each IPAddressGroup by a double, and each call returns a new, empty dictionary.
 */
using System.Collections.Generic;

using ValteMex.NetFlow.Processing;

namespace ValteMex.NetFlow.Core.Access
{
    internal class AccessIPAddressGroupDAL : IIPAddressGroupDAL
    {
        private readonly AccessNetFlowDataStore _store;

        public AccessIPAddressGroupDAL(AccessNetFlowDataStore store)
        {
            _store = store;
        }

        public Dictionary<double, IPAddressGroup> EnumerateEnabled()
        {
            return new Dictionary<double, IPAddressGroup>();
        }
    }
}
