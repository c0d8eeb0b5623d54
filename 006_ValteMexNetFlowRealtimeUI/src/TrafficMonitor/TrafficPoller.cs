using System;
using System.Collections.Generic;
using System.Threading;
using ValteMex.Logging;
using ValteMex.NetFlow.Core;
using ValteMex.NetFlowRealtime.UI.TrafficMonitorCore.TrafficMonitor;

namespace TrafficMonitor
{
    /// <summary>
    /// Polls the ifInOctets and ifOutOctets counters of every interface of the monitored devices
    /// over SNMP and turns them into the InTraffic and OutTraffic rates of each
    /// NetworkInterfaceInfo. The queries run on one background thread; UpdateMonitoringInfo asks
    /// for a poll and returns at once, and requests made while a poll runs fold into the next.
    /// Devices without credentials (not looked up yet) are skipped.
    /// </summary>
    public class TrafficPoller
    {
        private static Log _log = new Log();

        private readonly List<NetworkDevice> _devices = new List<NetworkDevice>();
        private readonly TrafficCalculator _calculator = new TrafficCalculator();
        private readonly AutoResetEvent _pollRequested = new AutoResetEvent(false);
        private readonly Thread _thread;
        private volatile bool _quit;
        private SNMPAssistant _snmpAssistant;

        public TrafficPoller()
        {
            _thread = new Thread(Poll);
            _thread.Name = "Traffic Monitor";
            _thread.IsBackground = true;
            _thread.Start();
        }

        public void AddDevice(NetworkDevice device)
        {
            lock (_devices)
            {
                if (!_devices.Contains(device))
                {
                    _devices.Add(device);
                }
            }
        }

        public void RemoveDevice(NetworkDevice device)
        {
            lock (_devices)
            {
                _devices.Remove(device);
                foreach (NetworkInterfaceInfo nic in device.Interfaces)
                {
                    _calculator.ClearData(nic);
                }
            }
        }

        public void UpdateMonitoringInfo()
        {
            _pollRequested.Set();
        }

        /// <summary>
        /// Stops the thread, cancelling a query that is waiting for an answer.
        /// </summary>
        public void Terminate()
        {
            _quit = true;
            _pollRequested.Set();
            SNMPAssistant assistant = _snmpAssistant;
            if (assistant != null)
            {
                assistant.CancelCurrentRequest();
            }
            _thread.Join(TimeSpan.FromSeconds(5));
        }

        private void Poll()
        {
            _snmpAssistant = new SNMPAssistant();
            try
            {
                while (true)
                {
                    _pollRequested.WaitOne();
                    if (_quit)
                    {
                        break;
                    }

                    List<NetworkDevice> devices;
                    lock (_devices)
                    {
                        devices = new List<NetworkDevice>(_devices);
                    }

                    foreach (NetworkDevice device in devices)
                    {
                        if (_quit)
                        {
                            break;
                        }
                        PollDevice(device);
                    }
                }
            }
            finally
            {
                _snmpAssistant.Dispose();
            }
        }

        private void PollDevice(NetworkDevice device)
        {
            ISNMPCredentials credentials = device.Credentials;
            if (credentials == null)
            {
                return;
            }

            List<NetworkInterfaceInfo> interfaces;
            try
            {
                interfaces = new List<NetworkInterfaceInfo>(device.Interfaces);
            }
            catch (InvalidOperationException)
            {
                // The interface list changed while it was copied; the next poll reads it again.
                return;
            }

            foreach (NetworkInterfaceInfo nic in interfaces)
            {
                if (_quit)
                {
                    return;
                }
                if (nic.SnmpIndex == 0)
                {
                    continue;
                }

                long inOctets, outOctets;
                if (!_snmpAssistant.GetInterfaceOctets(device.IPAddress, credentials, nic.SnmpIndex, out inOctets, out outOctets))
                {
                    _log.DebugFormat("No traffic counters for interface {0} of {1}", nic.SnmpIndex, device.IPAddress);
                    continue;
                }

                lock (_devices)
                {
                    if (_devices.Contains(device))
                    {
                        _calculator.UpdateTraffic(nic, TrafficDirection.In, inOctets);
                        _calculator.UpdateTraffic(nic, TrafficDirection.Out, outOctets);
                    }
                }
            }
        }
    }
}
