/*
 * Turns command-line start-up arguments into one NetworkDevice and an optional port. Parse walks
 * the list as key/value pairs and passes each recognised key to an Acquire method. Every Acquire
 * method reaches the lazily created Device, so whether _device exists decides if Parse returns an
 * instance or null. IsArgumentKey, backed by the sorted ARGUMENT_KEYS table, tells keys apart from
 * values, which lets the SNMPv3 option consume a variable number of following tokens. The
 * conversion helpers log failures and fall back to defaults instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using ValteMex.NetFlowRealtime.UI.TrafficMonitorCore.TrafficMonitor;

namespace ValteMex.NetFlowRealtime.UI
{
    /// <summary>
    /// This class is responsible for parsing application start up options and providing 
    /// NetFlowRealtime application with the requested data checking and converting  it first if necessary.
    /// </summary>
    internal sealed class NetFlowApplicationData
    {
        /// <summary>
        /// Parse strips this prefix from keys, but IsArgumentKey recognises only prefixed tokens. A
        /// key may therefore be written "d" or "/d", while a value of "d" counts as data and "/d"
        /// counts as a key.
        /// </summary>
        private const string ARGUMENT_KEYS_PREFIX = "/";
        /// <summary>
        /// Separates host from port in the /d value, for example "router1:2055".
        /// </summary>
        private const char PORT_DELIMITER = ':';

        private static readonly string[] ARGUMENT_KEYS;

        /// <summary>
        /// Stays null until a handler reads Device; Parse relies on this to tell that nothing was
        /// obtained.
        /// </summary>
        private NetworkDevice _device;
        /// <summary>
        /// Set only when the /d value carries a port part; otherwise it stays null.
        /// </summary>
        private ushort? _port;

        public NetworkDevice Device
        {
            get
            {
                if (null == _device)
                {
                    _device = new NetworkDevice();
                }
                return _device;
            }
        }

        public ushort? Port
        {
            get
            {
                return _port;
            }
        }

        /// <summary>
        /// Array.Sort and Array.BinarySearch both use the default string comparer here, so they
        /// agree on the ordering.
        /// </summary>
        static NetFlowApplicationData()
        {
            ARGUMENT_KEYS = new string[] { "d", "i", "v1", "v2", "v3" };
            //This array must be sorted in order to perform a faster binary search
            Array.Sort(ARGUMENT_KEYS);
        }

        /// <summary>
        /// Instances come only from Parse.
        /// </summary>
        private NetFlowApplicationData()
            : base()
        {
        }

        /// <summary>
        /// Parses a list of application start up options/values and returns an instance of NetFlowApplicationData
        /// </summary>
        /// <param name="args">List of application startup options/values</param>
        /// <returns>Instance of the NetFlowApplicationData class or null if no data was obtained</returns>
        public static NetFlowApplicationData Parse(IList<string> args)
        {
            var applicationData = new NetFlowApplicationData();
            // Declared outside the loop because AcquireCredentialsV3 advances it by reference past
            // the values it consumes. The loop's own increment then moves to the next token.
            int index = 0;
            try
            {
                for (; index < args.Count - 1; index++)
                {
                    string key = args[index];
                    if (key.StartsWith(ARGUMENT_KEYS_PREFIX))
                    {
                        key = key.Substring(1);
                    }
                    string value = args[index + 1];
                    // A key followed by another key is skipped. An unknown key falls through the
                    // switch silently, and a token just used as a value is read as a key on the
                    // next pass.
                    if (!IsArgumentKey(value))
                    {
                        switch (key)
                        {
                            case "d":
                                applicationData.AcquireDevice(value);
                                break;
                            case "i":
                                applicationData.AcquireInterface(value);
                                break;
                            case "v1":
                                applicationData.AcquireCredentialsV1(value);
                                break;
                            case "v2":
                                applicationData.AcquireCredentialsV2(value);
                                break;
                            case "v3":
                                applicationData.AcquireCredentialsV3(args, ref index);
                                break;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // An exception from any handler, such as a bad number, a failed DNS lookup or an
                // empty address list, ends parsing here. Options applied before it are kept.
                NetFlowApplication.Instance.Log.Warn("Error evaluating NetFlowRealtime start up options", e);
            }
            // Returns null only when no handler ran. A lone "/i 3" still gives an instance, with
            // an interface but no address.
            return (null != applicationData._device) ? applicationData : null;
        }

        public static bool IsHelpRequested(IList<string> args)
        {
            foreach (string arg in args)
            {
                // Matches "/?" anywhere inside any argument, so "x/?y" also counts.
                if (-1 != arg.IndexOf("/?"))
                {
                    return true;
                }
            }
            return false;
        }

        private void AcquireCredentialsV1(string value)
        {
            // Replaces any credentials set by an earlier v1, v2 or v3 option, so the last one
            // given wins.
            Device.Credentials = new SNMPCredentialsV1(value);
        }

        private void AcquireCredentialsV2(string value)
        {
            Device.Credentials = new SNMPCredentialsV2(value);
        }

        private void AcquireCredentialsV3(IList<string> args, ref int index)
        {
            // Upper bound on the tokens taken after /v3, one for each credential field assigned
            // below.
            const int MAX_SNMP_V3_INPUT_DATA = 8;
            SNMPCredentialsV3 credentials = new SNMPCredentialsV3();
            string[] inputData = new string[MAX_SNMP_V3_INPUT_DATA];
            int index2 = 0;
            // The pre-increment skips the /v3 token itself. Collection stops at the end of args,
            // before the next argument key, or after the eighth value, and index is left on the
            // last value consumed. Example: ["/v3","user","ctx","pw","MD5"] fills slots 0 to 3 and
            // leaves index at 4.
            for (index++; index < args.Count; index++)
            {
                inputData[index2] = args[index];
                if ((index + 1 >= args.Count) || (IsArgumentKey(args[index + 1])) || (MAX_SNMP_V3_INPUT_DATA - 1 == index2))
                {
                    break;
                }
                index2++;
            }
            // Slots that were never filled stay null and take the given defaults.
            credentials.UserName = GetObjectValue(inputData[0], string.Empty);
            credentials.ContextName = GetObjectValue(inputData[1], string.Empty);
            credentials.AuthenticationPassword = GetObjectValue(inputData[2], string.Empty);
            // The text goes through Enum.Parse, so it must name a member with matching case or be
            // a number. Anything else is logged and the default is used.
            credentials.AuthenticationType = GetEnumValue(inputData[3], TrafficMonitor.AuthenticationTypes.NoAuthentication);
            credentials.AuthenticationKey = GetObjectValue(inputData[4], string.Empty);
            credentials.PrivacyPassword = GetObjectValue(inputData[5], string.Empty);
            credentials.PrivacyType = GetEnumValue(inputData[6], TrafficMonitor.PrivacyTypes.NoAuthentication);
            credentials.PrivacyKey = GetObjectValue(inputData[7], string.Empty);
            Device.Credentials = credentials;
        }

        private void AcquireInterface(string value)
        {
            // On non-numeric text this throws before Device is read, so the device is not created.
            int interfaceIndex = int.Parse(value);
            string name = "...";
            Device.Interfaces.Add(new TrafficMonitor.NetworkInterfaceInfo(Device, interfaceIndex, name));
        }

        private void AcquireDevice(string value)
        {
            string[] info = value.Split(PORT_DELIMITER);
            string ip = info[0];
            if (info.Length > 1)
            {
                _port = ushort.Parse(info[1]);
            }
            // A plain IP address is kept as given, and its reverse lookup only supplies the name.
            // A host name is resolved through DNS, and the first returned address becomes the
            // device IP. A failed host name lookup ends parsing.
            IPAddress address;
            if (IPAddress.TryParse(ip, out address))
            {
                Device.IPAddress = ip;
                try
                {
                    Device.Name = Dns.GetHostEntry(address).HostName;
                }
                catch (SocketException)
                {
                    // When the reverse lookup fails, the address text also serves as the name.
                    // Exceptions other than SocketException still reach Parse.
                    Device.Name = ip;
                }
                return;
            }
            var hostEntry = Dns.GetHostEntry(ip);
            Device.Name = hostEntry.HostName;
            // Only the first resolved address is kept. An empty address list throws here.
            Device.IPAddress = hostEntry.AddressList[0].ToString();
        }

        private static bool IsArgumentKey(string value)
        {
            if (value.StartsWith(ARGUMENT_KEYS_PREFIX))
            {
                // Substring(1) drops the prefix, so "/v3" is looked up as "v3". A non-negative
                // result from BinarySearch means an exact match.
                if (Array.BinarySearch(ARGUMENT_KEYS, value.Substring(1)) >= 0)
                {
                    return true;
                }
            }
            return false;
        }

        private static T GetObjectValue<T>(object value)
        {
            try
            {
                if (null != value)
                {
                    return (T)Convert.ChangeType(value, typeof(T));
                }
            }
            catch (Exception e)
            {
                NetFlowApplication.Instance.Log.Warn("Failed to get sturt up agrument value", e);
            }
            T defaultValue = Activator.CreateInstance<T>();
            return defaultValue;
        }

        /// <summary>
        /// Returns defaultValue when the input is null or when Convert.ChangeType fails; a failure
        /// is logged rather than thrown.
        /// </summary>
        private static T GetObjectValue<T>(object value, T defaultValue)
        {
            try
            {
                if (null != value)
                {
                    return (T)Convert.ChangeType(value, typeof(T));
                }
            }
            catch (Exception e)
            {
                NetFlowApplication.Instance.Log.Warn("Failed to get sturt up agrument value", e);
            }
            return defaultValue;
        }

        /// <summary>
        /// A null value returns the default without logging anything.
        /// </summary>
        public static T GetEnumValue<T>(string value, T defaultValue)
        {
            try
            {
                if (null != value)
                {
                    return (T)Enum.Parse(typeof(T), value);
                }
            }
            catch (Exception e)
            {
                NetFlowApplication.Instance.Log.Warn("Failed to get sturt up agrument value", e);
            }
            return defaultValue;
        }
    }
}
