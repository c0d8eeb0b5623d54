using System;
using System.IO;
using System.Configuration;

namespace ValteMex.NetFlowRealtime.UI
{
    /// <summary>
    /// Helper class to work with directories used by the product.
    /// </summary>
    internal static class DirectoryHelper
    {
        /// <summary>
        /// Computed once per AppDomain; changes to My Documents after the first access are not
        /// picked up until restart.
        /// </summary>
        static DirectoryHelper()
        {
            _exeLocation = AppDomain.CurrentDomain.SetupInformation.ApplicationBase;
            _myDocsLocation = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            // The capture directory is nested under the Toolset directory, so both share the same
            // My Documents root.
            _toolsetDocumentDirectory = Path.Combine(_myDocsLocation, "Toolset");
            _captureDocumentsLocation = Path.Combine(_toolsetDocumentDirectory, "NetFlowCapture");
        }

        /// <summary>
        /// Returns the physical directory of the executable location.
        /// </summary>
        public static string ExeLocation
        {
            get
            {
                return _exeLocation;
            }
        }

        /// <summary>
        /// Returns the location of My Documents folder.
        /// </summary>
        public static string MyDocumentsLocation
        {
            get
            {
                return _myDocsLocation;
            }
        }

        /// <summary>
        /// Returns the directory to use for the purpose of storing the Toolset-related documents.
        /// </summary>
        public static string ToolsetDocumentsDirectory
        {
            get
            {
                return _toolsetDocumentDirectory;
            }
        }

        /// <summary>
        /// Returns the directory to use for the purpose of storing the NetFlow Capture (Netflow Packets, Database and configuration).
        /// </summary>
        public static string CaptureDocumentsDirectory
        {
            get
            {
                return _captureDocumentsLocation;
            }
        }

        /// <summary>
        /// Returns the directory name for the user scoped settings path.
        /// </summary>
        public static string SettingsDirectory
        {
            get
            {
                // We use this directory to display default settings path to user
                // This directory is only used to display the path, actual settings path is determined by Framework
                Configuration cfg = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.PerUserRoamingAndLocal);
                return Path.GetDirectoryName(cfg.FilePath);
            }
        }

        /// <summary>
        /// Creates all directories and subdirectories as specified by path, if they do not already exist.
        /// </summary>
        public static void EnsureDirectoryExists(string path)
        {
            // The existence check only skips a call; CreateDirectory already succeeds for an
            // existing path. A file with the same name still makes CreateDirectory throw.
            if (!Directory.Exists(path))
                Directory.CreateDirectory(path);
        }

        private static string _exeLocation;                           // Location of Executable
        private static string _myDocsLocation;                        // My Docs Location
        private static string _toolsetDocumentDirectory;              // Directory to use when writing Toolset files
        private static string _captureDocumentsLocation;              // NetFlow Capture Directory
    }
}
