// Stand-in for ValteMex.Common.Utility.EndianHelper: network (big-endian) to host byte order.
using System.Net;

namespace ValteMex.Common.Utility
{
    public static class EndianHelper
    {
        public static ushort NetworkToHostOrder(ushort value)
        {
            return (ushort)IPAddress.NetworkToHostOrder((short)value);
        }

        public static uint NetworkToHostOrder(uint value)
        {
            return (uint)IPAddress.NetworkToHostOrder((int)value);
        }
    }
}
