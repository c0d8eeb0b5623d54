/*
 * Turns port numbers into labels that pair a service name from the registry with the port, acting
 * both as a row-based data filter and as a text label filter. The protocol for the lookup comes
 * from the row's "Protocol" cell or property when there is one. Otherwise Convert falls back to
 * the Protocol property. Any failure returns the input unchanged.
 */
using System;
using System.ComponentModel;
using ControlTraffic;
using ValteMex.NetFlow.Core;

namespace ValteMex.NetFlowRealtime.UI.Forms.DisplayFilters
{
    /// <summary>
    /// Converts port numbers to well-known service names.
    /// </summary>
    internal class ServiceDisplayFilter : IDisplayDataFilter, ILabelFilter<string>
    {
        public ServiceDisplayFilter(IServiceRegistry registry)
        {
            _registry = registry;
        }

        /// <summary>
        /// Fallback protocol for Convert when the row is null or has no "Protocol" cell.
        /// GetDisplayText does not use it.
        /// </summary>
        public Protocol Protocol
        {
            get { return _protocol; }
            set { _protocol = value; }
        }

        /// <summary>
        /// Accepts only ushort or int values. An int outside 0 to 65535 makes ToUInt16 throw; that
        /// exception is caught, so the value comes back unchanged with false. Example: port 53 with
        /// registry name N gives "N (53)" and true, while a port with no name gives the raw value
        /// and false.
        /// </summary>
        public bool Convert(IDataRow row, object value, out object result)
        {
            if (value is ushort || value is int)
            {
                try
                {
                    ushort port = System.Convert.ToUInt16(value);
                    Protocol protocol = _protocol;
                    if (row != null)
                    {
                        // The row's protocol cell is read as a byte and overrides the fallback
                        // protocol.
                        int pi = row.IndexOfCell("Protocol");
                        if (pi >= 0)
                            protocol = (Protocol)row.GetCellValue<byte>(pi);
                    }
                    string service = _registry.GetName(port, protocol);
                    if (service != null)
                    {
                        result = string.Format("{0} ({1})", service, port);
                        return true;
                    }
                }
                catch
                {
                    // ignored
                }
            }

            result = value;
            return false;
        }

        /// <summary>
        /// Fixed identifier for this filter.
        /// </summary>
        public string FilterID
        {
            get { return "PORTS_VALUE"; }
        }

        /// <summary>
        /// With no row, the two-argument overload skips the lookup, so the text comes back
        /// unchanged.
        /// </summary>
        public string GetDisplayText(string inText)
        {
            return GetDisplayText(inText, null);
        }

        /// <summary>
        /// The row's "Protocol" property is found through TypeDescriptor. If it is missing, the
        /// indexer yields null and the resulting exception is caught, returning the input. Example:
        /// "53" with protocol P gives "N (53/P)" when the registry knows the port and "53/P" when
        /// it does not. Text that is not a ushort is returned as is.
        /// </summary>
        public string GetDisplayText(string inText, Object row)
        {
            ushort port;
            if (ushort.TryParse(inText, out port) && row != null)
            {
                PropertyDescriptorCollection propertyDescriptors = TypeDescriptor.GetProperties(row);
                try
                {
                    object protocolValue = propertyDescriptors["Protocol"].GetValue(row);
                    Protocol protocol = (Protocol)Enum.ToObject(typeof (Protocol), protocolValue);

                    if (_registry.ContainsPort(port, protocol))
                    {
                        return string.Format("{0} ({1}/{2})", _registry.GetName(port, protocol), port, protocol);
                    }

                    return string.Format("{0}/{1}", port, protocol);
                }
                catch
                {
                    // ignored
                }
            }

            return inText;
        }

        private readonly IServiceRegistry _registry;                     // To map ports to service names
        private Protocol _protocol;                                      // The protocol
    }
}
