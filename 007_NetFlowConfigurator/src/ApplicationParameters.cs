/*
 * Turns command-line arguments into a NetworkDevice at start-up. Parse walks the arguments as
 * key/value pairs, with keys written with or without a leading slash. Each value goes to a helper
 * that fills one shared device, created on first use, so address and credentials may come in any
 * order. The v3 key takes several following values and moves the loop index past them. Unreadable
 * credential values are logged and replaced by defaults, while a bad address or port throws.
 */
using System;
using System.Collections.Generic;
using System.Net;

using NetFlowConfigurator.Data;

namespace NetFlowConfigurator
{
    internal class ApplicationParameters
    {
        private const string ARGUMENT_KEYS_PREFIX = "/";
        private const string ARGUMENT_KEY_DEVICE = "d";
        private const string ARGUMENT_KEY_CREDENTIALS_V1 = "v1";
        private const string ARGUMENT_KEY_CREDENTIALS_V2 = "v2";
        private const string ARGUMENT_KEY_CREDENTIALS_V3 = "v3";
        /// <summary>
        /// Must stay sorted for the binary search in IsArgumentKey; the static constructor sorts it
        /// once.
        /// </summary>
        static readonly string[] ARGUMENT_KEYS = new string[]
            {
                ARGUMENT_KEY_DEVICE,
                ARGUMENT_KEY_CREDENTIALS_V1,
                ARGUMENT_KEY_CREDENTIALS_V2,
                ARGUMENT_KEY_CREDENTIALS_V3
            };
        private const char PORT_DELIMITER = ':';

        static ApplicationParameters() {
            Array.Sort<string>(ARGUMENT_KEYS);
        }

        private ApplicationParameters() {
        }

        /// <summary>
        /// Returns null when no recognised key has a value. For example "/d host /v1 pub" sets the
        /// device on the first pair, skips the pair "host /v1" because its value is a key, and sets
        /// credentials on the third pair. Unknown keys are ignored, and the last argument is never
        /// read as a key.
        /// </summary>
        public static NetworkDevice Parse(IList<string> args) {
            NetworkDevice result = null;
            for (int i = 0; i < (args.Count - 1); i += 1) {
                string key = args[i];
                if (key.StartsWith(ARGUMENT_KEYS_PREFIX)) {
                    key = key.Substring(1);
                }

                string value = args[i + 1];
                if (IsArgumentKey(value)) {
                    continue;
                }

                switch (key) {
                    case ARGUMENT_KEY_DEVICE:
                        AcquireDevice(ref result, value);
                        break;
                    case ARGUMENT_KEY_CREDENTIALS_V1:
                        AcquireCredentialsV1(ref result, value);
                        break;
                    case ARGUMENT_KEY_CREDENTIALS_V2:
                        AcquireCredentialsV2(ref result, value);
                        break;
                    case ARGUMENT_KEY_CREDENTIALS_V3:
                        AcquireCredentialsV3(ref result, args, ref i);
                        break;
                }
            }

            return result;
        }

        /// <summary>
        /// Matches "/?" anywhere inside any argument, not only as a whole argument.
        /// </summary>
        public static bool IsHelpRequested(IList<string> args) {
            foreach (string a in args) {
                if (a.IndexOf("/?") != -1) {
                    return true;
                }
            }
            
            return false;
        }

        /// <summary>
        /// The value goes to the Snmp2Credentials constructor; a later credential key replaces
        /// these credentials, so the last one given wins.
        /// </summary>
        private static void AcquireCredentialsV1(ref NetworkDevice device, string value) {
            AcquireDevice(ref device).Credentials = new Snmp2Credentials(value);
        }

        private static void AcquireCredentialsV2(ref NetworkDevice device, string value) {
            AcquireDevice(ref device).Credentials = new Snmp2Credentials(value);
        }

        /// <summary>
        /// Reads up to six values after the key, stopping early at the end of the list or at the
        /// next known key, and leaves index on the last value read so that Parse's own increment
        /// moves past it. The positions are user name, authentication password, authentication
        /// method, context, encryption password and encryption method. Missing positions stay null
        /// and fall back to empty strings and None, so "/v3 admin secret X" fills only the first
        /// three.
        /// </summary>
        private static void AcquireCredentialsV3(ref NetworkDevice device, IList<string> args, ref int index) {
            string[] arguments = new string[6];

            int count = 0;
            for (++index; index < args.Count; ++index, ++count) {
                arguments[count] = args[index];
                if (index + 1 >= args.Count || IsArgumentKey(args[index + 1]) || count == 5) {
                    break;
                }
            }

            AcquireDevice(ref device).Credentials = new Snmp3Credentials(
                GetObjectValue(arguments[0], string.Empty),
                GetObjectValue(arguments[3], string.Empty),
                GetEnumValue(arguments[2], AuthenticationMethod.None),
                GetObjectValue(arguments[1], string.Empty),
                GetEnumValue(arguments[5], EncryptionMethod.None),
                GetObjectValue(arguments[4], string.Empty)
            );
        }

        /// <summary>
        /// Shared by every handler so that all keys write into the same device instance.
        /// </summary>
        private static NetworkDevice AcquireDevice(ref NetworkDevice device) {
            if (device == null) {
                device = new NetworkDevice();
            }

            return device;
        }
        /// <summary>
        /// Splits "host:port". A plain IP address is kept as both name and address; a host name is
        /// resolved through DNS, keeping the resolved host name and the first returned address. A
        /// DNS failure, or a port that is not a number from 0 to 65535, throws out of Parse.
        /// </summary>
        private static void AcquireDevice(ref NetworkDevice device, string value) {
            string[] args = value.Split(PORT_DELIMITER);
            string ip = args[0];
            IPAddress address;
            IPHostEntry hostInfo = IPAddress.TryParse(ip, out address)
                ? new IPHostEntry { HostName = ip, AddressList = new[] { address } }
                : Dns.GetHostEntry(ip);
            AcquireDevice(ref device);
            device.Name = hostInfo.HostName;
            device.IPAddress = hostInfo.AddressList[0].ToString();

            if (args.Length > 1) {
                device.Port = UInt16.Parse(args[1]);
            }
        }

        /// <summary>
        /// Only a slash followed by one of the known keys counts; other slashed text, such as a
        /// path, is accepted as a value.
        /// </summary>
        private static bool IsArgumentKey(string value) {
            if (value.StartsWith(ARGUMENT_KEYS_PREFIX) && Array.BinarySearch<string>(ARGUMENT_KEYS, value.Substring(1)) >= 0) {
                return true;
            }

            return false;
        }

        private static T GetObjectValue<T>(object value) {
            try {
                if (value != null) {
                    return (T)Convert.ChangeType(value, typeof(T));
                }
            } catch (Exception x) {
                Application.Log.Warn("Failed to get sturt up agrument value", x);
            }

            T result = Activator.CreateInstance<T>();
            return result;
        }

        /// <summary>
        /// A value ChangeType cannot convert is logged and gives the default; a null value gives
        /// the default without logging.
        /// </summary>
        private static T GetObjectValue<T>(object value, T defaultValue) {
            try {
                if (value != null) {
                    return (T)Convert.ChangeType(value, typeof(T));
                }
            } catch (Exception x) {
                Application.Log.Warn("Failed to get start up agrument value", x);
            }

            return defaultValue;
        }

        /// <summary>
        /// Enum.Parse here is case-sensitive and also accepts numeric text; an unknown name is
        /// logged and the default returned.
        /// </summary>
        private static T GetEnumValue<T>(string value, T defaultValue) {
            try {
                if (value != null) {
                    return (T)Enum.Parse(typeof(T), value);
                }
            } catch (Exception x) {
                Application.Log.Warn("Failed to get sturt up agrument value", x);
            }

            return defaultValue;
        }
    }
}
