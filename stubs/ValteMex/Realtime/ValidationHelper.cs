// Stand-in for ValteMex.Common.Utility.ValidationHelper (the maker's common library): checks of
// user input.
using System.Net;
using System.Net.Sockets;

namespace ValteMex.Common.Utility
{
    public static class ValidationHelper
    {
        /// <summary>
        /// True for an IPv4 address in dotted form of four parts (a.b.c.d, each 0-255) or an IPv6
        /// address; false for host names and for the short forms IPAddress.TryParse also accepts
        /// ("10.1", "167772161").
        /// </summary>
        public static bool IsValidIPAddress(string address)
        {
            if (string.IsNullOrEmpty(address))
            {
                return false;
            }
            string text = address.Trim();
            if (!IPAddress.TryParse(text, out IPAddress ip))
            {
                return false;
            }
            if (ip.AddressFamily == AddressFamily.InterNetwork)
            {
                return text.Split('.').Length == 4;
            }
            return ip.AddressFamily == AddressFamily.InterNetworkV6;
        }
    }
}
