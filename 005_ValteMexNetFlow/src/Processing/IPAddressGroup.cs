/*
 * Holds an IP range whose ends are dotted IPv4 addresses encoded as base-1000 doubles, and
 * computes at construction how many addresses the range spans.
 */
using System;

namespace ValteMex.NetFlow.Processing
{
    /// <summary>Netflow IP Address Group</summary>
    public sealed class IPAddressGroup
    {
        /// <summary>
        /// Inclusive count of addresses from start to end, set by CalculateRange.
        /// </summary>
        private Double m_IPRange = 0;
        private Double m_IPRangeStart = 0;
        private Double m_IPRangeEnd = 0;
        private Int32 m_IPAddressGroupID = -1;

        public IPAddressGroup(Int32 id, double rangeStart, double rangeEnd)
        {
            m_IPAddressGroupID = id;
            m_IPRangeStart = rangeStart;
            m_IPRangeEnd = rangeEnd;
            CalculateRange();
        }

        public double IPRangeStart
        {
            get { return m_IPRangeStart; }
        }

        public double IPRangeEnd
        {
            get { return m_IPRangeEnd; }
        }


        public int IPAddressGroupID
        {
            get { return m_IPAddressGroupID; }
        }

        internal static Double IPAddress2Double(String value)
        {
            String x = null;
            Int32 pos;

            Double y = 0;

            for (Int32 i = 3; i > 0; i--)
            {
                pos = value.IndexOf('.');
                x = value.Substring(0, pos);
                y = (y * 1000) + Double.Parse(x);
                value = value.Substring(pos + 1);
            }

            y = (y * 1000) + Double.Parse(value);

            return y;
        }

        internal Double IPRange { get { return m_IPRange; } set { m_IPRange = value; } }

        private void CalculateRange()
        {
            Double x, y;
            Int32 ipRange1, ipRange2, ipRange3, ipRange4;
            Int32 IPClass1, IPClass2, IPClass3, IPClass4;

            // Octets are peeled off by dividing by powers of 1000. Convert.ToInt16 rounds the
            // leftover fraction, which stays at or below .255 for octets up to 255, so each result
            // rounds down to its octet.
            IPClass4 = Convert.ToInt16(m_IPRangeStart % 1000);
            IPClass3 = Convert.ToInt16((m_IPRangeStart / 1000) % 1000);
            IPClass2 = Convert.ToInt16(((m_IPRangeStart / 1000) / 1000) % 1000);
            IPClass1 = Convert.ToInt16(((m_IPRangeStart / 1000) / 1000) / 1000);

            ipRange4 = Convert.ToInt16(m_IPRangeEnd % 1000);
            ipRange3 = Convert.ToInt16((m_IPRangeEnd / 1000) % 1000);
            ipRange2 = Convert.ToInt16(((m_IPRangeEnd / 1000) / 1000) % 1000);
            ipRange1 = Convert.ToInt16(((m_IPRangeEnd / 1000) / 1000) / 1000);

            x = ipRange1 * 256d * 256d * 256d + ipRange2 * 256d * 256d + ipRange3 * 256 + ipRange4;
            y = IPClass1 * 256d * 256d * 256d + IPClass2 * 256d * 256d + IPClass3 * 256 + IPClass4;

            x = x - y + 1;

            m_IPRange = x;

        }
    }
}
