/*
 * Locates and opens capture files. It gives a default capture path, shows an open-file dialog
 * rooted in the capture folder, and opens the chosen file by building a data store, then a browse
 * view over it, then a traffic window. It also pushes the file onto the recent-files list.
 */
using System.IO;
using System.Windows.Forms;
using ValteMex.NetFlow.Core.Access;
using ValteMex.NetFlowRealtime.UI.Forms;
using ValteMex.NetFlowRealtime.UI.Resources;

namespace ValteMex.NetFlowRealtime.UI
{
    static class FileHelper
    {
        public static string DefaultCaptureFilePath
        {
            get
            {
                string captureDirectory = DirectoryHelper.CaptureDocumentsDirectory;
                return Path.Combine(captureDirectory, Strings.DefaultCaptureFileName);
            }
        }

        /// <summary>
        /// This function is to open Netflow capture file
        /// </summary>
        public static bool BrowseForCaptureFile(IWin32Window parent, out string path)
        {
            // Stays null when the dialog is cancelled, and the method then returns false.
            path = null;
            using (var ofd = new OpenFileDialog())
            {
                ofd.InitialDirectory = DirectoryHelper.CaptureDocumentsDirectory;
                ofd.Filter = Strings.OpenFileFilter;
                if (ofd.ShowDialog(parent) == DialogResult.OK)
                {
                    path = ofd.FileName;
                    // The file is opened here, before true is returned, so callers only learn that
                    // it happened and must not open it a second time.
                    OpenCaptureFile(path);
                    return true;
                }
            }
            return false;
        }

        public static void OpenCaptureFile(string fileName)
        {
            var dataStore = new AccessNetFlowDataStore(fileName);
            var netFlowView = new BrowseNetFlowView(dataStore);
            var TrafficForm = new TrafficForm(netFlowView);
            // Show is non-modal, so this returns at once and the traffic window lives on its own;
            // each call opens a new window, even for a file that is already open.
            TrafficForm.Show();

            // Move the file up on the list of MRU files.
            NetFlowApplication.RecentFileList.Add(fileName);
        }
    }
}
