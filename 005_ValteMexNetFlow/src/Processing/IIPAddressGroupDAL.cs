/*
 * Returns the enabled address groups in a dictionary keyed by double.
 */
using System.Collections.Generic;

namespace ValteMex.NetFlow.Processing
{
    public interface IIPAddressGroupDAL
    {
        Dictionary<double, IPAddressGroup> EnumerateEnabled();
    }
}
