/*
 * Holds status panel name constants, each spelled exactly like the constant that holds it.
 */
namespace ValteMex.NetFlowRealtime.UI
{
    internal static class Panels
    {
        public const string TrafficIn = "TrafficIn";
        public const string TrafficOut = "TrafficOut";
        public const string TimeRemaining = "TimeRemaining";
        public const string StorageSpace = "StorageSpace";
        public const string InterfaceName = "InterfaceName";
    }
}
