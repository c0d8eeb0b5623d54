/*
 * Keeps, per interface, the last octet counter and poll time for each direction. Each new reading
 * is compared with the stored one to give a bytes-per-second rate, then replaces it. The first
 * reading in a direction only sets a baseline, and ClearData forces a new baseline.
 */
using System;
using System.Collections.Generic;
using ValteMex.NetFlow.Core;
using TrafficMonitor;

namespace ValteMex.NetFlowRealtime.UI.TrafficMonitorCore.TrafficMonitor
{
    /// <summary>
    /// Turns successive octet counter readings per interface into byte rates, and writes them to the
    /// interface's InTraffic and OutTraffic.
    /// </summary>
    class TrafficCalculator
    {
        /// <summary>
        /// Because this is a struct, a copy taken from the dictionary must be stored back after
        /// changes; UpdateData returns the modified copy for that.
        /// </summary>
        private struct TrafficData
        {
            public long InTrafficPrevious;
            public long OutTrafficPrevious;
            public DateTime LastInPoll;
            public DateTime LastOutPoll;

            public void Initialize()
            {
                // -1 and DateTime.MinValue mark a direction that has no reading yet.
                this.InTrafficPrevious = -1;
                this.OutTrafficPrevious = -1;
                this.LastInPoll = DateTime.MinValue;
                this.LastOutPoll = DateTime.MinValue;
            }

            public TrafficData UpdateData(TrafficDirection direction, DateTime newPoll, long octects)
            {
                switch (direction)
                {
                    case TrafficDirection.In:
                        this.InTrafficPrevious = octects;
                        this.LastInPoll = newPoll;
                        break;
                    case TrafficDirection.Out:
                        this.OutTrafficPrevious = octects;
                        this.LastOutPoll = newPoll;
                        break;
                    default:
                        // Only In and Out are tracked; TrafficDirection.All or any other value
                        // throws.
                        throw new ArgumentOutOfRangeException("direction");
                }

                return this;
            }
        }

        private Dictionary<NetworkInterfaceInfo, TrafficData> _data = new Dictionary<NetworkInterfaceInfo, TrafficData>();

        public void ClearData(NetworkInterfaceInfo info)
        {
            if (this._data.ContainsKey(info))
            {
                this._data.Remove(info);
            }
        }

        public void UpdateTraffic(NetworkInterfaceInfo info, TrafficDirection direction, long octects)
        {
            DateTime now = DateTime.Now;

            TrafficData tdata;
            if (this._data.ContainsKey(info))
            {
                tdata = this._data[info];
                if ((direction == TrafficDirection.In) && (tdata.LastInPoll != DateTime.MinValue))
                {
                    TimeSpan tdiff = now - tdata.LastInPoll;
                    long diff = octects - tdata.InTrafficPrevious;
                    // A counter that did not grow leaves the previous rate in place. Example:
                    // 1,000,000 then 1,600,000 octets two seconds apart gives 300,000.
                    if (diff > 0)
                        info.InTraffic = CalculateBps(diff, tdiff);
                }
                else if ((direction == TrafficDirection.Out) && (tdata.LastOutPoll != DateTime.MinValue))
                {
                    TimeSpan tdiff = now - tdata.LastOutPoll;
                    long diff = octects - tdata.OutTrafficPrevious;
                    if (diff > 0) info.OutTraffic = CalculateBps(diff, tdiff);
                }
            }
            else
            {
                tdata = new TrafficData();
                tdata.Initialize();
            }

            // This runs for every reading, including the first, so the newest counter and time
            // become the next baseline.
            this._data[info] = tdata.UpdateData(direction, now, octects);
        }

        private static long CalculateBps(long bytes, TimeSpan timeDiff)
        {
            // Two readings with the same timestamp would divide by zero, so they give 0.
            if (timeDiff.TotalSeconds == 0) return 0;
            return Convert.ToInt64(bytes / timeDiff.TotalSeconds);

        }
    }
}
