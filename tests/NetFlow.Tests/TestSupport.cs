using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;

namespace NetFlow.Tests
{
    /// <summary>Real NetFlow v5 datagrams, as a device exports them (network byte order).</summary>
    public static class NetFlowDatagrams
    {
        /// <summary>One 48-byte v5 flow record: 10 packets, first seen at uptime 1000 ms, last at 2000 ms.</summary>
        public static byte[] Flow(string source, int sourcePort, string destination, int destinationPort, byte protocol, int input, int output, long bytes)
        {
            var record = new byte[48];
            IPAddress.Parse(source).GetAddressBytes().CopyTo(record, 0);
            IPAddress.Parse(destination).GetAddressBytes().CopyTo(record, 4);
            Put(record, 12, input, 2);
            Put(record, 14, output, 2);
            Put(record, 16, 10, 4);
            Put(record, 20, bytes, 4);
            Put(record, 24, 1000, 4);
            Put(record, 28, 2000, 4);
            Put(record, 32, sourcePort, 2);
            Put(record, 34, destinationPort, 2);
            record[37] = 0x18;
            record[38] = protocol;
            return record;
        }

        /// <summary>A v5 datagram holding the records, sent now at uptime 3000 ms.</summary>
        public static byte[] V5(params byte[][] flows)
        {
            var datagram = new byte[24 + 48 * flows.Length];
            Put(datagram, 0, 5, 2);
            Put(datagram, 2, flows.Length, 2);
            Put(datagram, 4, 3000, 4);
            Put(datagram, 8, (long)(DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalSeconds, 4);
            Put(datagram, 16, 1, 4);
            for (int i = 0; i < flows.Length; i++)
                flows[i].CopyTo(datagram, 24 + 48 * i);
            return datagram;
        }

        private static void Put(byte[] buffer, int offset, long value, int length)
        {
            for (int i = length - 1; i >= 0; i--, value >>= 8)
                buffer[offset + i] = (byte)value;
        }

        public static int FreeUdpPort()
        {
            using (var probe = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0)))
                return ((IPEndPoint)probe.Client.LocalEndPoint).Port;
        }
    }

    public static class UiTest
    {
        /// <summary>Every control of type T below the parent, depth first.</summary>
        public static IEnumerable<T> Find<T>(Control parent) where T : Control
        {
            foreach (Control child in parent.Controls)
            {
                if (child is T)
                    yield return (T)child;
                foreach (var found in Find<T>(child))
                    yield return found;
            }
        }

        /// <summary>Pumps the UI thread's messages until the condition holds; false after the time is up.</summary>
        public static bool Pump(Func<bool> until, int milliseconds)
        {
            var watch = Stopwatch.StartNew();
            while (!until())
            {
                if (watch.ElapsedMilliseconds > milliseconds)
                    return false;
                Application.DoEvents();
                Thread.Sleep(10);
            }
            return true;
        }
    }
}
