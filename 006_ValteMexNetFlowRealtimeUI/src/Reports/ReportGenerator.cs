/*
 * Builds an XHTML report of the current NetFlow view on disk. ExportTo first copies the stylesheet
 * and header images from the WebResources folder beside the executable into a Files folder next to
 * the report. It then writes the page in a fixed order: html, head and header, a capture info
 * table, one block per traffic view with its chart image and grid, a footer, and the closing tags.
 * Device and interface details come from the data store, and time frames come from the view and
 * the query service. The page links into Files by relative paths, so the report and that folder
 * must stay together.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using ControlTraffic;
using ValteMex.NetFlow.Core;
using ValteMex.NetFlow.Processing;
using ValteMex.NetFlowRealtime.UI.Forms;

namespace ValteMex.NetFlowRealtime.UI.Reports
{
    /// <summary>
    /// Handles the details of creating a report.
    /// </summary>
    internal class ReportGenerator
    {
        public ReportGenerator(INetFlowView netflowView)
        {
            // The data store is taken from the view once, here, and serves all later queries.
            _netflowView = netflowView;
            _netflowDataStore = _netflowView.NetFlowDataStore;
        }

        /// <summary>
        /// Gets or sets the title to use for the report.
        /// </summary>
        public string Title
        {
            get { return _title; }
            set { _title = value; }
        }

        /// <summary>
        /// Exports the report to the given path.
        /// </summary>
        public void ExportTo(string path)
        {
            // The support files are copied before the page is written. The page is UTF-8 and
            // indented, and File.Create overwrites any existing report at the same path.
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Encoding = Encoding.UTF8;
            settings.Indent = true;

            string reportFolder = Path.GetDirectoryName(path);
            DirectoryHelper.EnsureDirectoryExists(reportFolder);
            CopyFiles(reportFolder);

            using (FileStream stream = File.Create(path))
            using (XmlWriter writer = XmlWriter.Create(stream, settings))
            {
                // WriteHtmlOpen leaves body and the content div open and WriteHtmlClose closes
                // them, so everything written in between lands inside the content div.
                WriteHtmlOpen(writer, _title);
                WriteInfo(writer);

                // Views are written in the order TrafficViews returns them, and each one saves its
                // chart image as it goes.
                foreach (var view in _netflowView.TrafficViews)
                {
                    WriteView(reportFolder, writer, view);
                }

                WriteGeneratedInfo(writer);
                WriteHtmlClose(writer);

                writer.Close();
            }
        }

        /// <summary>
        /// With no nodes, the whole block is left out, including the report title paragraph.
        /// Otherwise it writes a four-row table of device, interface, displayed time frame and
        /// capture time frame, each row a th label and a td value.
        /// </summary>
        private void WriteInfo(XmlWriter writer)
        {
            IList<Node> nodes = _netflowDataStore.NodesDAL.GetNodes();
            if (nodes.Count == 0)
                return;

            writer.WriteStartElement("p");
            writer.WriteAttributeString("id", "report_title");
            writer.WriteString(GetTitle());
            writer.WriteEndElement();

            writer.WriteStartElement("table");
            writer.WriteAttributeString("class", "capture_info");

            writer.WriteStartElement("tr");

            writer.WriteStartElement("th");
            writer.WriteString(Resources.Strings.ReportsDevice);
            writer.WriteEndElement();

            writer.WriteStartElement("td");
            WriteNode(nodes, writer);
            writer.WriteEndElement();

            writer.WriteEndElement();

            // report interfaces
            writer.WriteStartElement("tr");

            writer.WriteStartElement("th");
            writer.WriteString(Resources.Strings.ReportsInterface);
            writer.WriteEndElement();

            writer.WriteStartElement("td");
            WriteInterface(nodes, writer);
            writer.WriteEndElement();

            writer.WriteEndElement();

            // report data display time frame
            writer.WriteStartElement("tr");

            writer.WriteStartElement("th");
            writer.WriteString(Resources.Strings.ReportsDisplayedTimeFrame);
            writer.WriteEndElement();

            writer.WriteStartElement("td");
            WriteDisplayedDataTimeFrame(writer);
            writer.WriteEndElement();

            writer.WriteEndElement();

            // report capture time frame
            writer.WriteStartElement("tr");

            writer.WriteStartElement("th");
            writer.WriteString(Resources.Strings.ReportsTimeFrame);
            writer.WriteEndElement();

            writer.WriteStartElement("td");
            WriteCaptureTimeframeInfo(writer);
            writer.WriteEndElement();

            writer.WriteEndElement();

            writer.WriteEndElement();
        }

        /// <summary>
        /// Only the first node is reported. A node with no caption shows just its address;
        /// otherwise the caption comes first, followed by the address in parentheses.
        /// </summary>
        private static void WriteNode(IList<Node> nodes, XmlWriter writer)
        {
            string format = "{0} ({1})";
            string unknown = "{0}";

            Node node = nodes[0];
            if (string.IsNullOrEmpty(node.Caption))
                writer.WriteString(string.Format(unknown, node.IPAddress));
            else
                writer.WriteString(string.Format(format, node.Caption, node.IPAddress));
        }

        /// <summary>
        /// Uses the first interface whose NodeId matches the first node. When none is found, the
        /// cell stays empty.
        /// </summary>
        private void WriteInterface(IList<Node> nodes, XmlWriter writer)
        {
            Node node = nodes[0];
            NodeInterfaceID interfaceID = GetInterface(node.Id);

            if (interfaceID != null)
                writer.WriteString(string.Format("{0} (SNMP Index {1})", interfaceID.InterfaceName, interfaceID.InterfaceIndex));
        }

        /// <summary>
        /// Both times use DateTime's default current-culture format.
        /// </summary>
        private void WriteDisplayedDataTimeFrame(XmlWriter writer)
        {
            DateTime start = _netflowView.StartTime;
            DateTime end = _netflowView.EndTime;

            string timeFrame = string.Format("{0} - {1}", start, end);
            writer.WriteString(timeFrame);
        }

        /// <summary>
        /// Covers the full span of stored data, from the query service's earliest date to its
        /// latest, as opposed to the span the view displays.
        /// </summary>
        private void WriteCaptureTimeframeInfo(XmlWriter writer)
        {
            INetFlowQueryService queryService = _netflowDataStore.GetQueryService();
            DateTime minDate = queryService.GetMinDate();
            DateTime maxDate = queryService.GetMaxDate();
            string timeFrame = string.Format("{0} - {1}", minDate, maxDate);
            writer.WriteString(timeFrame);
        }

        /// <summary>
        /// Scans all interfaces linearly and returns null when none belongs to the node.
        /// </summary>
        private NodeInterfaceID GetInterface(int id)
        {
            IList<NodeInterfaceID> interfaces = _netflowDataStore.InterfacesDAL.GetInterfaces();
            foreach (NodeInterfaceID ii in interfaces)
            {
                if (ii.NodeId == id)
                    return ii;
            }
            return null;
        }

        /// <summary>
        /// The image is saved before the markup so that its name is known. The img src is relative,
        /// under the Files folder.
        /// </summary>
        private static void WriteView(string path, XmlWriter writer, ITrafficControlView view)
        {
            string imageName = SaveImage(path, view);

            writer.WriteStartElement("div");
            writer.WriteAttributeString("class", "traffic_data");

            writer.WriteStartElement("p");
            writer.WriteAttributeString("class", "traffic_data_title");
            writer.WriteString(view.Title);
            writer.WriteEndElement();

            writer.WriteStartElement("img");
            writer.WriteAttributeString("src", FilesDirectoryName + "/" + imageName);
            writer.WriteEndElement();

            WriteGrid(view, writer);
            writer.WriteEndElement();
        }

        /// <summary>
        /// The file name is the view title plus ".jpg", so two views with the same title write to
        /// the same file. The chart is rendered at 620 by 320 and saved as JPEG at quality 100. If
        /// GDI+ fails with an ExternalException, the error is swallowed and the name is still
        /// returned, so the page keeps an img element that points to a missing file.
        /// </summary>
        private static string SaveImage(string path, ITrafficControlView view)
        {
            string imageName = view.Title + ".jpg";

            try
            {
                Size imageArea = new Size(620, 320);

                string filesFolder = Path.Combine(path, FilesDirectoryName);
                DirectoryHelper.EnsureDirectoryExists(filesFolder);

                string fullImagePath = Path.Combine(filesFolder, imageName);
                using (Image image = view.GetChartImage(imageArea))
                {
                    EncoderParameters ep = new EncoderParameters(1);
                    ep.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, 100L);

                    ImageCodecInfo ici = ImageHelper.GetEncoder("image/jpeg");
                    image.Save(fullImagePath, ici, ep);
                }
            }
            catch (ExternalException)
            {
                // Could not save image. Just continue on with the report.
            }

            return imageName;
        }

        /// <summary>
        /// Writes one table row per RowItem. The row's CellType decides whether all of its cells
        /// become th or td.
        /// </summary>
        private static void WriteGrid(ITrafficControlView view, XmlWriter writer)
        {
            writer.WriteStartElement("table");

            IEnumerable<RowItem> rowItems = view.GetGridEnumerator();
            foreach (RowItem rowItem in rowItems)
            {
                writer.WriteStartElement("tr");

                foreach (CellItem cellItem in rowItem)
                {
                    if (rowItem.CellType == GridEntityType.Header)
                        writer.WriteStartElement("th");
                    else
                        writer.WriteStartElement("td");

                    writer.WriteString(cellItem.DisplayText);

                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
            }

            writer.WriteEndElement();
        }

        /// <summary>
        /// Uses the ReportTitle resource as a format string, with the product name as its first
        /// argument.
        /// </summary>
        private static string GetTitle()
        {
            return String.Format(Resources.Strings.ReportTitle, Application.ProductName);
        }

        private static void WriteHtmlOpen(XmlWriter writer, string title)
        {
            // Starts the root element in the XHTML namespace.
            writer.WriteStartElement(string.Empty, "html", @"http://www.w3.org/1999/xhtml");
            writer.WriteAttributeString("xmlns", @"http://www.w3.org/1999/xhtml");

            WriteHeadElement(writer, title);

            writer.WriteStartElement("body");

            writer.WriteStartElement("div");
            writer.WriteAttributeString("id", "header");

            // The spacer image is tiled horizontally as the header background, behind the header
            // image.
            string spacerImageName = FilesDirectoryName + @"/" + SpacerImageFilename;
            string style = string.Format("background-image: url({0}); background-repeat: repeat-x;", spacerImageName);
            writer.WriteAttributeString("style", style);

            writer.WriteStartElement("img");
            writer.WriteAttributeString("src", FilesDirectoryName + "/" + HeaderImageFilename);
            writer.WriteEndElement();

            // End of header div
            writer.WriteEndElement();

            // Left open here; WriteHtmlClose closes it.
            writer.WriteStartElement("div");
            writer.WriteAttributeString("id", "content");
        }

        private static void WriteHeadElement(XmlWriter writer, string title)
        {
            writer.WriteStartElement("head");

            // The browser title joins the product report title and the caller's title with a
            // hyphen. A null Title leaves a trailing hyphen.
            var reportTitle = string.Format("{0}-{1}", GetTitle(), title);
            writer.WriteStartElement("title");
            writer.WriteString(reportTitle);
            writer.WriteEndElement();

            writer.WriteStartElement("link");
            writer.WriteAttributeString("rel", "stylesheet");
            // This hard-coded path equals FilesDirectoryName plus ReportStylesFilename and must be
            // kept in step if either constant changes.
            writer.WriteAttributeString("href", @"Files/ReportStyles.css");
            writer.WriteAttributeString("type", "text/css");
            writer.WriteAttributeString("media", "all");
            writer.WriteEndElement();

            writer.WriteEndElement();
        }

        /// <summary>
        /// Closes the content div, body and html in that order, matching what WriteHtmlOpen opened.
        /// </summary>
        private static void WriteHtmlClose(XmlWriter writer)
        {
            // End of content div
            writer.WriteEndElement();

            // End of body tag
            writer.WriteEndElement();

            // End of html tag
            writer.WriteEndElement();

            writer.Flush();
        }

        private static void WriteGeneratedInfo(XmlWriter writer)
        {
            writer.WriteStartElement("div");
            writer.WriteAttributeString("id", "footer");

            writer.WriteStartElement("p");
            // The "f" format gives the full date and a short time in the current culture.
            string info = string.Format(Resources.Strings.ReportsGeneratedBy, 
                Application.ProductName, 
                Application.ProductVersion, 
                DateTime.Now.ToString("f", CultureInfo.CurrentCulture));
            // WriteRaw inserts the formatted string without escaping, so the resource text may
            // contain markup but must be well-formed XML.
            writer.WriteRaw(info);
            writer.WriteEndElement();

            writer.WriteEndElement();
        }

        /// <summary>
        /// Copies the stylesheet, spacer and header files that the page references.
        /// </summary>
        private static void CopyFiles(string reportFolder)
        {
            string srcDirectory = WebResourcesFolder;
            string destDirectory = Path.Combine(reportFolder, FilesDirectoryName);

            CopyFile(ReportStylesFilename, srcDirectory, destDirectory);
            CopyFile(SpacerImageFilename, srcDirectory, destDirectory);
            CopyFile(HeaderImageFilename, srcDirectory, destDirectory);
        }

        /// <summary>
        /// Creates the target folder, then copies only when the source exists, overwriting any
        /// earlier copy. A missing source is skipped without an error.
        /// </summary>
        private static void CopyFile(string filename, string srcDirectory, string destDirectory)
        {
            string srcFilepath = Path.Combine(srcDirectory, filename);
            string destFilepath = Path.Combine(destDirectory, filename);

            DirectoryHelper.EnsureDirectoryExists(destDirectory);
            if (File.Exists(srcFilepath))
                File.Copy(srcFilepath, destFilepath, true);
        }

        /// <summary>
        /// Resolved beside the executable through DirectoryHelper.ExeLocation.
        /// </summary>
        private static string WebResourcesFolder
        {
            get
            {
                return Path.Combine(DirectoryHelper.ExeLocation, "WebResources");
            }
        }

        private const string SpacerImageFilename = "Spacer2.jpg";                   // File used as header spacer
        private const string HeaderImageFilename = "Header2.jpg";                   // File used as header image
        private const string ReportStylesFilename = "ReportStyles.css";             // Default name to use for the css styles file
        /// <summary>
        /// Holds the copied support files and the chart images, and forms the prefix of every link
        /// to them.
        /// </summary>
        private const string FilesDirectoryName = "Files";                          // Directory to use to store report images and css
        private readonly INetFlowView _netflowView;                                 // Reference to NetFlowView so we can get the data from there
        private readonly INetFlowDataStore _netflowDataStore;                       // Reference to NetFlowDataStore
        private string _title;                                                      // The title to use for the report
    }
}
