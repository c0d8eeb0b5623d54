/*
 * Launches external tools by display name. A static table that maps each name to an executable is
 * built once in the static constructor; bundled tools resolve to files next to the application
 * executable, while Telnet stays a bare file name. Execute with a name runs the base Tool, which
 * starts the mapped file with optional arguments. Execute with a type creates that Tool subclass
 * and lets it build arguments from a NetworkDevice. Launch failures are caught and shown in an
 * error message box instead of being thrown.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using TrafficMonitor;
using ValteMex.NetFlowRealtime.UI.TrafficMonitorCore.TrafficMonitor;
using ValteMex.NetFlowRealtime.UI.Resources;
using ValteMex.NetFlowConfigurator;

namespace ValteMex.NetFlowRealtime.UI
{
    public sealed class ToolLauncher
    {
        static Dictionary<string, string> _apps;
        static readonly Tool defaultTool = new Tool();

        public static ICollection<string> Applications
        {
            get { return _apps.Keys; }
        }

        static ToolLauncher()
        {
            _apps = new Dictionary<string, string>();
            AddTool("Cisco Config Viewer", "Cisco-Config-Viewer.exe");
            AddTool("Ping", "Ping.exe");
            AddTool("Traceroute", "TraceRoute.exe");
            AddTool("Port Scanner", "PortScanner.exe");
            AddTool("NetFlow Configurator", "NetFlowConfigurator.exe");

            // Added without AddTool, so the name is not joined to the application directory.
            _apps.Add("Telnet", "telnet.exe");
        }

        private static void AddTool(string appName, string exeName)
        {
            string toolDir = DirectoryHelper.ExeLocation;
            // Dictionary.Add throws on a repeated name, so each display name must be unique.
            _apps.Add(appName, Path.Combine(toolDir, exeName));
        }

        /// <summary>
        /// Executes a tool by name
        /// </summary>
        /// <param name="toolName"></param>
        /// <param name="args"> Additional command line args </param>
        public static void Execute(string toolName, string args)
        {
            defaultTool.Exceute(toolName, args);
        }

        /// <summary>
        /// toolType must be Tool or a subclass with a parameterless constructor, or else
        /// CreateInstance or the cast throws. The base Tool does nothing for a device.
        /// </summary>
        public static void Execute(Type toolType, string toolName, NetworkDevice device)
        {
            Tool tool = (Tool)Activator.CreateInstance(toolType);
            tool.Exceute(toolName, device);
        }

        #region nested types

        internal class Tool
        {
            protected static void ShellExecute(string toolname, string arguments)
            {
                try
                {
                    ProcessStartInfo startInfo = new ProcessStartInfo();
                    // An unknown name throws KeyNotFoundException, which the catch below reports
                    // as a launch error.
                    startInfo.FileName = _apps[toolname];
                    // Null or empty arguments leave Arguments unset.
                    if (!string.IsNullOrEmpty(arguments))
                    {
                        startInfo.Arguments = arguments;
                    }
                    Process.Start(startInfo);
                }
                catch (Exception)
                {
                    MessageBox.Show(
                          string.Format(Resources.Messages.ErrorLaunchingTool, toolname)
                        , Application.ProductName
                        , MessageBoxButtons.OK
                        , MessageBoxIcon.Error
                        );
                }
            }

            #region Virtual members

            public virtual void Exceute(string toolName, string args)
            {
                ShellExecute(toolName, args);
            }

            /// <summary>
            /// Empty in the base class, so a Tool type without an override launches nothing when
            /// given a device.
            /// </summary>
            public virtual void Exceute(string toolName, NetworkDevice device)
            {
            }

            #endregion
        }

        internal class NetflowConfigurator : Tool
        {
            /// <summary>
            /// A null device opens the configurator without a device, and a device without
            /// credentials is configured by address only.
            /// </summary>
            public override void Exceute(string toolName, NetworkDevice device)
            {
                var configurator = new NetFlowConfiguratorEx();
                if (device != null)
                {
                    ISNMPCredentials credentials = device.Credentials;
                    if (credentials != null)
                    {
                        // Credentials that are not v3 carry a community string (v1 or v2).
                        if (credentials.Version == SNMPVersion.SNMP3)
                        {
                            // The cast relies on every credentials object that reports SNMP3 being
                            // an SNMPCredentialsV3.
                            SNMPCredentialsV3 snmp3Creds = (SNMPCredentialsV3)credentials;

                            // Authentication and privacy types are passed as numbers in text form.
                            // The configurator numbers privacy as None 0, DES 1, AES 2, so AES and
                            // DES are swapped from PrivacyTypes' numbering.
                            configurator.ConfigureWithSnmp3(
                                          device.IPAddress
                                        , snmp3Creds.UserName
                                        , snmp3Creds.AuthenticationPassword
                                        , ((int)snmp3Creds.AuthenticationType).ToString()
                                        , snmp3Creds.ContextName
                                        , snmp3Creds.PrivacyPassword
                                        , (snmp3Creds.PrivacyType == PrivacyTypes.AES ? 2 : snmp3Creds.PrivacyType == PrivacyTypes.DES ? 1 : 0).ToString()
                                        );
                        }
                        else
                        {
                            // A V1 object gives its own community string; any other credentials
                            // here must be SNMPCredentialsV2 for the cast to succeed.
                            configurator.ConfigureWithSnmp2(
                                  device.IPAddress
                                , credentials is SNMPCredentialsV1 ? ((SNMPCredentialsV1)credentials).CommunityString : ((SNMPCredentialsV2)credentials).CommunityString
                                );
                        }
                    }
                    else
                    {
                        configurator.Configure(device.IPAddress);
                    }
                }
                else
                {
                    configurator.Open();
                }
            }
        }

        internal class PortScanner : Tool
        {
            public override void Exceute(string toolName, NetworkDevice device)
            {
                string args = @"/" + device.IPAddress + " /" + device.IPAddress;
                ShellExecute(toolName, args);
            }
        }
        internal class ConfigViewer : Tool
        {
            public override void Exceute(string toolName, NetworkDevice device)
            {
                string communityString;

                // Only V2 credentials give a community string here; V1, V3 and null credentials
                // all fall back to "private", because the is-test is false for null.
                if (device.Credentials is SNMPCredentialsV2)
                {
                    communityString = ((SNMPCredentialsV2)device.Credentials).CommunityString;
                }
                else
                {
                    communityString = "private";
                }

                string args = @"/" + device.IPAddress + @" /" + communityString;

                ShellExecute(toolName, args);
            }
        }

        #endregion
    }
}
