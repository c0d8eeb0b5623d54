/*
 * Exposes a COM class whose methods start NetFlowConfigurator.exe from the folder holding this
 * assembly, optionally with a target host and SNMP v2 or v3 credentials. Each public method builds
 * a command line, quoting every value with QuoteArgument, and passes it to OnOpen, which starts
 * the process.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace ValteMex.NetFlowConfigurator
{
    [Guid("BF3E9736-FB2D-4f52-B264-E10986B151B8")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface INetFlowConfigurator
    {
        [DispId(1)]
        void Open();
        [DispId(2)]
        void Configure(string hostOrIPAddress);
        [DispId(3)]
        void ConfigureWithSnmp2(string hostOrIPAddress, string comunityString);
        [DispId(4)]
        void ConfigureWithSnmp3(string hostOrIPAddress, string userName, string azPassword, string azType, string context, string privPassword, string privType);
    }

    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("ValteMex.NetFlowConfigurator")]
    [Guid("E78775A1-52A2-44d1-9754-ECE21584C631")]
    public class NetFlowConfiguratorEx : INetFlowConfigurator
    {
        /// <summary>
        /// Placeholders are the quoted host, the SNMP version number appended directly to /v, and
        /// the quoted credential arguments.
        /// </summary>
        private const string PATTERN_CMD_LINE_ARGUMENTS = "/d {0} /v{1} {2}";
        private const string APPLICATION_EXE = "NetFlowConfigurator.exe";

        private void OnOpen(string parameters)
        {
            Assembly currentAssembly = Assembly.GetAssembly(typeof(INetFlowConfigurator));
            // The executable is found beside the assembly that defines the interface, not in the
            // caller's working directory.
            string starterLocation = Path.Combine(Path.GetDirectoryName(currentAssembly.Location), APPLICATION_EXE);
            Process.Start(starterLocation, parameters);
        }

        private static string QuoteArgument(string value)
        {
            string text = value ?? string.Empty;
            // Backslashes just before a quote are doubled and the quote escaped, so `a"b` becomes
            // `a\"b`.
            text = Regex.Replace(text, @"(\\*)""", @"$1$1\""");
            // Trailing backslashes are doubled so they do not escape the closing quote: `c:\dir\`
            // ends up as `"c:\dir\\"`.
            text = Regex.Replace(text, @"(\\+)$", @"$1$1");
            return "\"" + text + "\"";
        }

        public void Open()
        {
            this.OnOpen(String.Empty);
        }

        public void Configure(string hostOrIPAddress)
        {
            try
            {
                OnOpen(string.Format("/d {0}", QuoteArgument(hostOrIPAddress)));
            }
            catch (Exception ex)
            {
                // Only this method catches start-up errors; the other methods let exceptions reach
                // the COM caller.
                MessageBox.Show(ex.ToString());
            }
        }

        public void ConfigureWithSnmp2(string hostOrIPAddress, string comunityString)
        {
            OnOpen(String.Format(PATTERN_CMD_LINE_ARGUMENTS, QuoteArgument(hostOrIPAddress), 2, QuoteArgument(comunityString)));
        }

        public void ConfigureWithSnmp3(string hostOrIPAddress, string userName, string azPassword, string azType, string context, string privPassword, string privType)
        {
            var arguments = new[]{userName, azPassword, azType, context, privPassword, privType};
            // Credentials are quoted and space-joined in this fixed order, so a null becomes an
            // empty quoted argument and keeps its position.
            string joinedArguments = String.Join(" ", Array.ConvertAll(arguments, QuoteArgument));
            OnOpen(String.Format(PATTERN_CMD_LINE_ARGUMENTS, QuoteArgument(hostOrIPAddress), 3, joinedArguments));
        }
    }
}
