/*
 * Converts NetFlow header fields into values for the database: timestamps, flow durations, and
 * IPv4 addresses packed into doubles and unpacked again.
 */
using System;
using ValteMex.NetFlow.Core;

namespace ValteMex.NetFlow.Core
{
    internal static class PacketHelper
    {
        /// <summary>
        /// Adds the seconds and the 100-ns ticks to the Unix epoch, and the result has
        /// DateTimeKind.Unspecified.
        /// </summary>
        public static DateTime GetTimeStamp(long epocSeconds, long ticks)
        {
            // Create the timespan
            System.TimeSpan ts = System.TimeSpan.FromSeconds(epocSeconds);
            ts += System.TimeSpan.FromTicks(ticks);

            // Create the unix base time
            System.DateTime unixBaseTime = new System.DateTime(1970, 1, 1);

            return unixBaseTime.Add(ts);
        }

        public static double ComputeFlowTimespan(NetFlowPacket packet, FlowRecord PDU)
        {
            double timespan;
            // TCP flows use their own end minus start; a zero result, and every other protocol,
            // falls back to packet uptime minus flow start. For example, start 5000, end 5000 and
            // packet uptime 12000 give 7000 / 1000 = 7. Math.Abs keeps the result non-negative.
            if (PDU.ProtocolType == (byte)Protocol.TCP)
            {
                timespan = (PDU.SysUpTimeAtFlowEnd - PDU.SysUpTimeAtFlowStart) / 1000;
                if (timespan == 0)
                {
                    timespan = (packet.SysUpTime - PDU.SysUpTimeAtFlowStart) / 1000;
                }
            }
            else
            {
                timespan = (packet.SysUpTime - PDU.SysUpTimeAtFlowStart) / 1000;
            }
            timespan = Math.Abs(timespan);
            return timespan;
        }

        /// <param name="ipAddress">IP address formatted for db</param>
        public static string GetAddressFromDB(double ipAddress)
        {
            long remaining;
            string result;
            int remainingOctets = 3;

            // For 192168001010 this takes 10. The remaining value is then 192168001, since the
            // fraction is at most .255 and rounding keeps the floor, and the loop prepends 1, 168
            // and 192 to give 192.168.1.10.
            result = (ipAddress % 1000).ToString();


            remaining = Convert.ToInt64(ipAddress / 1000.0);
            while (remainingOctets > 0)
            {
                long byteTmp = remaining % 1000;
                result = byteTmp + "." + result;

                remaining /= 1000;

                remainingOctets--;
            }

            return result;
        }

        public static double GetAddressForDb(string ipAddress)
        {
            return GetAddressForDb(System.Net.IPAddress.Parse(ipAddress));
        }

        /// <param name="ip">IP address </param>
        /// <returns>IP address formatted for db</returns>
        public static double GetAddressForDb(System.Net.IPAddress ip)
        {
            byte[] addrBytes = ip.GetAddressBytes();

            return Convert.ToDouble(addrBytes[0]) * 1000000000.0
                + Convert.ToDouble(addrBytes[1]) * 1000000.0
                + Convert.ToDouble(addrBytes[2]) * 1000.0
                + Convert.ToDouble(addrBytes[3]);
        }
    }
}
