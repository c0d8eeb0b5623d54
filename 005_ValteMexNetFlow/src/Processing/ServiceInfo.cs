/*
 * Describes a known service by port, name and protocol, with value equality over all three fields
 * so instances can be compared or used as hash keys. Clone goes through the copy constructor. The
 * setters leave instances mutable, so changing one after it is placed in a hashed collection stops
 * it from being found there.
 */
using System;
using ValteMex.NetFlow.Core;

namespace ValteMex.NetFlow.Processing
{
    /// <summary>
    /// Metadata about a known service
    /// </summary>
    [System.Diagnostics.DebuggerDisplay("Name={ServiceName}, Port={Port}")]
    public class ServiceInfo
    {
        private ushort _port;
        private Protocol _protocol;
        /// <summary>
        /// Starts as an empty string, but the setter accepts null, which Equals and GetHashCode
        /// both handle.
        /// </summary>
        private string _serviceName = String.Empty;

        public ServiceInfo()
        {
        }

        public ServiceInfo(ushort port, string serviceName, Protocol protocol)
        {
            this._serviceName = serviceName;
            this._port = port;
            this._protocol = protocol;
        }

        /// <summary>
        /// A null argument throws NullReferenceException. The name string is shared, not copied.
        /// </summary>
        public ServiceInfo(ServiceInfo serviceInfo)
        {
            this._serviceName = serviceInfo._serviceName;
            this._port = serviceInfo._port;
            this._protocol = serviceInfo._protocol;
        }

        /// <summary>
        /// The name of the service
        /// </summary>
        public string ServiceName
        {
            get { return _serviceName; }
            set { _serviceName = value; }
        }

        /// <summary>
        /// The port number on which the service runs
        /// </summary>
        public ushort Port
        {
            get { return _port; }
            set { _port = value; }
        }
        /// <summary>
        /// The protocol used by the service.
        /// </summary>
        public Protocol Protocol
        {
            get { return _protocol; }
            set { _protocol = value; }
        }

        /// <summary>
        /// Deep Cloning
        /// </summary>
        public ServiceInfo Clone()
        {
            return new ServiceInfo(this);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(obj, null))
            {
                return false;
            }

            if (!(obj is ServiceInfo))
            {
                return false;
            }

            ServiceInfo serviceInfo = obj as ServiceInfo;

            // String == is ordinal and case-sensitive, and two null names compare equal.
            return _port == serviceInfo._port && _serviceName == serviceInfo._serviceName && _protocol == serviceInfo._protocol;
        }

        public override int GetHashCode()
        {
            // Port 80 gives 17*37+80 = 709, which is then multiplied by 37 twice as the name hash
            // and the protocol hash are added. Overflow wraps unless checked arithmetic is
            // enabled.
            int hash = 17;
            hash = hash * 37 + _port.GetHashCode();
            hash = hash * 37 + (_serviceName != null ? _serviceName.GetHashCode() : 0);
            hash = hash * 37 + _protocol.GetHashCode();

            return hash;
        }
    }
}
