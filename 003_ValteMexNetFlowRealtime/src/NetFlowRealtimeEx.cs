/*
 * Exposes a COM-visible automation class that launches NetFlowRealtime.exe from the folder holding
 * this assembly, with a command line built from the caller's capture settings. Each capture method
 * packs the host, the SNMP index, an SNMP version digit and the credentials into one argument
 * string. It passes that string to OnOpen, which starts the process without waiting for it.
 * QuoteArgument escapes values so that Windows command-line parsing reads each one back as a
 * single argument. No state is kept between calls.
 */
using System;
using System.IO;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;

namespace ValteMex.NetFlowRealtime
{

    #region COM interface

    [Guid("989B895D-5F99-4135-9958-6251C82CA875"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface INetFlowRealtime
    {
        [DispId(1)]
        void Open();

        [DispId(2)]
        void Capture(string hostOrIPAddress, int snmpIndex, string comunityString);

        [DispId(3)]
        void CaptureWithSnmp1(string hostOrIPAddress, int snmpIndex, string comunityString);

        [DispId(4)]
		void CaptureWithSnmp3(string hostOrIPAddress, int snmpIndex, string userName, string context, string azPassword, string azType, string azKey, string privPassword, string privType, string privKey);
	}

	#endregion COM interface

    #region ActiveX for COM

	[Guid("FEE93AB6-E218-4da3-8AEE-EC9D1A647E82"), ProgId("ValteMex.NetFlowRealtime")]
    [ClassInterface(ClassInterfaceType.None)]
    public class NetFlowRealtimeEx : INetFlowRealtime  
    {
        /// <summary>
        /// The placeholders are filled in order: host, SNMP index, version digit joined straight
        /// onto /v, then the credential text. For example, Capture("router 1", 5, "public") yields
        /// /d "router 1" /i 5 /v2 public.
        /// </summary>
        private const string PATTERN_CMD_LINE_ARGUMENTS =
            "/d {0} /i {1} /v{2} {3}";
        
        private const string APPLICATION_EXE = "NetFlowRealtime.exe";

        public void Open()
        {
            // An empty argument string starts the program with no options.
            OnOpen(string.Empty);
        }

        public void Capture(string hostOrIPAddress, int snmpIndex, string comunityString)
        {
            OnOpen(string.Format(PATTERN_CMD_LINE_ARGUMENTS,
                QuoteArgument(hostOrIPAddress, false), snmpIndex, 2, QuoteArgument(comunityString, false)));
        }

        public void CaptureWithSnmp1(string hostOrIPAddress, int snmpIndex, string comunityString)
        {
            OnOpen(string.Format(PATTERN_CMD_LINE_ARGUMENTS,
                                 QuoteArgument(hostOrIPAddress, false), snmpIndex, 1, QuoteArgument(comunityString, false)));
        }

		public void CaptureWithSnmp3(string hostOrIPAddress, int snmpIndex, string userName, string context, 
            string azPassword, string azType, string azKey, string privPassword, string privType, string privKey)
        {
            // The eight SNMPv3 values are always quoted, so a null or empty one still takes its
            // own position as "" and the receiver can read them by position.
            string[] parameters = new string[] { userName, context, azPassword, azType, azKey, privPassword, privType, privKey };
            var concatenated = string.Join(" ", Array.ConvertAll(parameters, p => QuoteArgument(p, true)));

            OnOpen(string.Format(PATTERN_CMD_LINE_ARGUMENTS,
			                     QuoteArgument(hostOrIPAddress, false), snmpIndex, 3, concatenated));
		}

        private void OnOpen(string parameters)
        {
            Assembly assembly = Assembly.GetAssembly(typeof(INetFlowRealtime));
            // The executable is looked up beside the assembly that defines the interface, not in
            // the current directory.
            string path = Path.Combine(Path.GetDirectoryName(assembly.Location), APPLICATION_EXE);

            // Process.Start returns once the program is launched and does not wait for it to exit.
            Process.Start(path, parameters);
        }

        private static string QuoteArgument(string value, bool always)
        {
            if (value == null)
                value = string.Empty;
            // Unless always is set, values with no space, tab or quote go out unchanged.
            if (!always && (value.Length == 0 || value.IndexOfAny(new[] { ' ', '\t', '"' }) < 0))
                return value;

            var builder = new StringBuilder("\"");
            // Backslashes are counted, not written, until the next character shows whether they
            // come before a quote.
            int backslashes = 0;
            foreach (char ch in value)
            {
                if (ch == '\\')
                {
                    backslashes++;
                    continue;
                }
                // Before a quote, each pending backslash is doubled and one more escapes the
                // quote, so a\"b becomes a\\\"b.
                if (ch == '"')
                    builder.Append('\\', backslashes * 2 + 1).Append('"');
                else
                    builder.Append('\\', backslashes).Append(ch);
                backslashes = 0;
            }
            // Trailing backslashes are doubled so they do not escape the closing quote, so C:\dir\
            // becomes "C:\dir\\".
            builder.Append('\\', backslashes * 2).Append('"');
            return builder.ToString();
        }
    }

    #endregion ActiveX for COM
}
