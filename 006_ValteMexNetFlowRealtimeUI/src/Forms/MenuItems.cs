/*
 * Holds named string constants for menus, tools and controls, so that code compares against one
 * shared spelling of each name.
 */
namespace ValteMex.NetFlowRealtime.UI.Forms
{
    internal static class MenuItems
    {
        /// <summary>
        /// Help and HelpMenu hold different strings, "Help" and "HelpMenu", so one cannot stand in
        /// for the other.
        /// </summary>
        public const string Help = "Help";
        public const string FileMenu = "File";
        public const string EditMenu = "Edit";
        public const string ToolsMenu = "Tools";
        public const string ViewMenu = "View";
        public const string HelpMenu = "HelpMenu";
        /// <summary>
        /// The trailing three dots belong to the value, here and in GenerateReport and MapPort, so
        /// any string compared against these must include them.
        /// </summary>
        public const string NewAnalysis = "New Analysis...";
        public const string OpenAnalysisFile = "Open Analysis File";
        public const string SaveChart = "Save Chart";
        public const string Print = "Print";
        public const string Exit = "Exit";
        public const string Cut = "Cut";
        public const string Copy = "Copy";
        public const string Paste = "Paste";
        public const string HelpContent = "Content";
        public const string Close = "Close";
        public const string GenerateReport = "Generate report...";
        public const string StopAnalysis = "Stop Analysis";
        public const string ApplicationMappings = "Application Mappings";
        public const string SNMPCredentials = "SNMP Credentials";
        public const string InboundTraffic = "Inbound Traffic";
        public const string OutboundTraffic = "Outbound Traffic";
        public const string Period = "Period";
        public const string Display = "Display";
        public const string Units = "Units";
        public const string About = "About";
        /// <summary>
        /// Unlike the spaced phrases around it, this value and AnalysisList are single identifiers
        /// spelled exactly like their constants.
        /// </summary>
        public const string ViewsContextMenu = "ViewsContextMenu";
        public const string MapPort = "Map port...";
        public const string OpenView = "Open View";
        public const string Recent = "Recent";
        public const string Views = "Views";
        public const string AnalysisList = "AnalysisList";
        public const string RefreshRate = "Refresh rate";
        public const string AddNetFlowDevice = "Add NetFlow Device";
        public const string RemoveNetFlowDevice = "Remove NetFlow Device";
        /// <summary>
        /// Casing differs within this pair: StartTime holds "StartTime" but EndTime holds
        /// "Endtime", and an ordinal comparison matches each only as written.
        /// </summary>
        public const string StartTime = "StartTime";
        public const string EndTime = "Endtime";
        public const string ConfigViewer = "Cisco Config Viewer";
        public const string Ping = "Ping";
        public const string PortScanner = "Port Scanner";
        public const string Telnet = "Telnet";
        public const string NetFlowConfigurator = "NetFlow Configurator";
        public const string Traceroute = "Traceroute";
    }
}
