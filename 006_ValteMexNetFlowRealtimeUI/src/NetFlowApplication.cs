/*
 * Application object built on WindowsFormsApplicationBase, created lazily as a single instance
 * behind a lock and reached through static properties. The private constructor attaches the
 * lifecycle handlers, sets the base options and runs Initialize. Initialize copies the bundled
 * services.xml port list into the settings directory when it is missing there, and loads the
 * recent-file list from user settings. At startup the handler sets up logging and cancels startup
 * if the license check fails. Command-line text is parsed into runtime data, and at shutdown the
 * recent-file list is written back to settings.
 */
using ValteMex.Common.ApplicationServices;
using ValteMex.Logging;
using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;

namespace ValteMex.NetFlowRealtime.UI
{
    /// <summary>
    /// NetFlow application - contains all application-wide data (settings, recent files, ...)
    /// and provides a static interface to get to that information from anywhere inside the
    /// application.
    /// </summary>
	class NetFlowApplication : WindowsFormsApplicationBase
	{
        private const string PortListFilename = "services.xml";

        /// <summary>
        /// Created by Instance under __lockObject, so concurrent first reads build only one object.
        /// </summary>
        private static NetFlowApplication __instance = null;
        private static readonly object __lockObject = new object();

        private RecentFileList   _recentFileList = null;
        /// <summary>
        /// Stays null when no port list exists in the settings directory after Initialize, so
        /// PortRegistry can return null.
        /// </summary>
        private ServiceRegistry  _portRegistry   = null;

        #region Static members

        public static NetFlowApplication Instance
        {
            get
            {
                lock (__lockObject)
                {
                    if (__instance == null)
                    {
                        __instance = new NetFlowApplication();
                    }
                }
                return __instance;
            }
        }

        /// <summary>List of most recently opened files.</summary>
        public static RecentFileList RecentFileList
        {
            get { return Instance._recentFileList; }
        }

        public static ServiceRegistry PortRegistry
        {
            get { return Instance._portRegistry; }
        }

        public static NetFlowApplicationData RuntimeData
        {
            // The cast reads the base class's RuntimeData, and the as-cast gives null whenever the
            // stored data is not a NetFlowApplicationData.
            get { return ((WindowsFormsApplicationBase)Instance).RuntimeData as NetFlowApplicationData; }
        }

        /// <summary>Default port list file used by application if user has no port list.</summary>
        public static string ApplicationPortsFile
        {
            // The bundled copy lives next to the executable and is used only as the source that is
            // copied into the settings directory.
            get { return Path.Combine(DirectoryHelper.ExeLocation, PortListFilename); }
        }

        /// <summary>Port list file in the settings directory.</summary>
        public static string SettingsPortsFile
        {
            get { return Path.Combine(DirectoryHelper.SettingsDirectory, PortListFilename); }
        }

        #endregion // Static members

        #region Constructor & Initialization

        private NetFlowApplication()
        {
            this.UnhandledException          += Application_UnhandledException;
            this.RuntimeDataRead             += Application_RuntimeDataRead;
            this.HelpRequested               += Application_HelpRequested;
            this.Startup                     += Application_Startup;
            this.Shutdown                    += Application_Shutdown;

            IsSingleInstance   = true;
            EnableVisualStyles = true;
            // Application_Shutdown checks this flag before it saves the recent-file list.
            SaveMySettingsOnExit = true;

            Initialize();
        }

        private void Initialize()
        {
            // try to install port list in settings directory if it's not there yet
            if (!File.Exists(SettingsPortsFile) && File.Exists(ApplicationPortsFile))
            {
                // The settings directory is created first because File.Copy needs the target
                // folder to exist; the copy runs without overwrite, which the File.Exists check
                // above allows.
                string dir = Path.GetDirectoryName(SettingsPortsFile);
                if (!Directory.Exists(dir))
                {
                    Directory.CreateDirectory(dir);
                }
                File.Copy(ApplicationPortsFile, SettingsPortsFile);
            }
            else if (!File.Exists(ApplicationPortsFile))
            {
                // This runs whenever the bundled list is absent, even when a settings copy already
                // exists.
                Log.WarnFormat("Application port list file not found: {0}", ApplicationPortsFile);
            }
            
            // Only the settings copy is loaded, so with no settings copy the registry stays null.
            if (File.Exists(SettingsPortsFile))
            {
                _portRegistry = new ServiceRegistry(SettingsPortsFile);
            }

            // The recent file list
            string recentFileOpenList = ValteMex.NetFlowRealtime.UI.Properties.Settings.Default.RecentFileList;
            // A null or empty stored setting gives an empty list instead of one built from the
            // text.
            if (!string.IsNullOrEmpty(recentFileOpenList))
            {
                _recentFileList = new RecentFileList(recentFileOpenList);
            }
            else
            {
                _recentFileList = new RecentFileList();
            }
        }

        #endregion // Constructor & Initialization

        #region Exception handling

        /// <summary>
        /// Logs the exception as fatal, or logs a plain message when it is null, then shows the
        /// fatal-error text over the main form. It always returns false, and
        /// Application_UnhandledException negates that into ExitApplication = true, so every
        /// unhandled exception ends the application.
        /// </summary>
        public bool ProcessException(Exception ex)
        {
            if (ex == null)
            {
                Log.Fatal("Fatal error. No exception");
            }
            else
            {
                Log.Fatal("Fatal error.", ex);
            }

            MessageBox.Show(
                  MainForm
                , Properties.Resources.ErrorFatal
                , Info.Title
                , MessageBoxButtons.OK
                , MessageBoxIcon.Error
                );

            return false;
        }

        #endregion // Exception handling

        #region Event handling

        void Application_RuntimeDataRead(object sender, RuntimeDataReadEventArgs e)
        {
            try
            {
                // If parsing throws, the failure is logged as a warning and e.Data is left as it
                // was, so startup goes on without command-line data.
                e.Data = NetFlowApplicationData.Parse(e.CommandLine);
            }
            catch (Exception ex)
            {
                Log.Warn("Failed to initialize application by command line arguments on start up", ex);
            }
        }

        void Application_HelpRequested(object sender, EventArgs e)
        {
            MessageBox.Show(
                  MainForm
                , Properties.Resources.ComandLineHelp
                , Info.Title
                , MessageBoxButtons.OK
                , MessageBoxIcon.Exclamation
                );
        }

        void Application_Startup(object sender, StartupEventArgs e)
        {
            // Logging is set up before the license check so that a failed check can be logged.
            LoggingHelper.SetupLogging();
            var license = new ValteMex.License.ClassicLicense.License()
            {
                PackageName = ",f1u9dxNx-ffPJ6643bfPJ66Za292t9u,NM,dMhh1"
            };
            // Any status other than Ok cancels startup.
            if (license.CheckLicense() != License.ClassicLicense.LicenseStatus.Ok)
            {
                Log.Error("The license check failed");
                e.Cancel = true;
            }
        }

        void Application_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            Log.Error("Unhandled Exception thrown!", e.Exception);
            e.ExitApplication = !ProcessException(e.Exception);
        }

        void Application_Shutdown(object sender, EventArgs e)
        {
            if (SaveMySettingsOnExit)
            {
                // Saves the list as one joined string, the form that Initialize passes to
                // RecentFileList on the next start.
                ValteMex.NetFlowRealtime.UI.Properties.Settings.Default.RecentFileList = _recentFileList.GetJoinedList();
                ValteMex.NetFlowRealtime.UI.Properties.Settings.Default.Save();
            }
        }

        #endregion // Event handling

        #region WindowsFormsApplicationBase overrides

        protected override void OnCreateMainForm()
        {
            // The main form is the ConfigurationForm singleton, not a new form.
            MainForm = Forms.ConfigurationForm.Instance;
        }

        #endregion // WindowsFormsApplicationBase overrides
	}
}
