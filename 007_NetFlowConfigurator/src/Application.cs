/*
 * Boots the Windows Forms program as a single-instance application host and exposes process-wide
 * singletons for the log, the device configurator and the user settings. Startup sets up logging,
 * checks the license and turns the command line into the configurator's target device. A later
 * launch hands its command line to OnStartupNextInstance in the running process, which raises
 * Configure. Unhandled exceptions pass through ProcessException, whose result decides whether the
 * process keeps running. Settings are saved at shutdown unless Exit(false) cleared
 * SaveMySettingsOnExit.
 */
using System;
using Microsoft.VisualBasic.ApplicationServices;
using NetFlowConfigurator.Data;
using NetFlowConfigurator.UserInterface;
using ValteMex.License.ClassicLicense;
using ValteMex.Logging;

namespace NetFlowConfigurator
{
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;
    using System.Windows.Forms;
    using Microsoft.VisualBasic.CompilerServices;
    using Microsoft.VisualBasic;

    internal class Application : WindowsFormsApplicationBase
    {
        /// <summary>
        /// Hands out one lazily created T per thread. The ThreadStatic field starts null on every
        /// thread, so the first GetInstance call on a thread builds a new T and later calls on that
        /// thread reuse it.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [ComVisible(false)]
        internal sealed class ThreadSafeObjectProvider<T>
            where T : new()
        {
            [ThreadStatic]
            private static T m_ThreadStaticValue;

            internal T GetInstance
            {
                [DebuggerHidden]
                get
                {
                    if (ThreadSafeObjectProvider<T>.m_ThreadStaticValue == null)
                    {
                        ThreadSafeObjectProvider<T>.m_ThreadStaticValue = new T();
                    }
                    return ThreadSafeObjectProvider<T>.m_ThreadStaticValue;
                }
            }
        }

        /// <summary>
        /// Created once when the type loads; Main runs this same object, so Instance is always the
        /// running application.
        /// </summary>
        private static readonly Application m_ApplicationObjectProvider = new Application();
        public static Application Instance
        {
            [DebuggerHidden]
            get
            {
                return m_ApplicationObjectProvider;
            }
        }

        private static readonly Log m_LogObjectProvider = new Log();
        public static ValteMex.Logging.Log Log
        {
            [DebuggerHidden]
            get
            {
                return m_LogObjectProvider;
            }
        }

        /// <summary>
        /// Built with SnmpNetToolsExecutor as its type argument and exposed only through
        /// IConfigurator; every caller of Configurator shares this one object.
        /// </summary>
        private static readonly Configurator<SnmpNetToolsExecutor> m_ConfiguratorObjectProvider = new Configurator<SnmpNetToolsExecutor>();
        public static IConfigurator Configurator
        {
            [DebuggerHidden]
            get
            {
                return m_ConfiguratorObjectProvider;
            }
        }
        
        public static NetFlowConfigurator.Properties.Settings Settings
        {
            [DebuggerHidden]
            get
            {
                return NetFlowConfigurator.Properties.Settings.Default;
            }
        }

        /// <summary>
        /// Windows Forms needs an STA thread; visual styles are turned on before Run starts the
        /// startup sequence.
        /// </summary>
        [STAThread]
        private static void Main(string[] args)
        {
            System.Windows.Forms.Application.EnableVisualStyles();
            Instance.Run(args);
        }

        [DebuggerStepThrough()]
        public Application() : 
                base(AuthenticationMode.ApplicationDefined)
        {
            // The handlers are attached before Run, so they see the very first startup.
            // IsSingleInstance makes a second launch pass its command line to this running process
            // instead of opening another window.
            this.UnhandledException += Application_UnhandledException;
            this.Shutdown += Application_Shutdown;
            this.Startup += Application_Startup;
            this.IsSingleInstance = true;
            this.EnableVisualStyles = true;
            this.SaveMySettingsOnExit = true;
        }

        /// <summary>
        /// Maps an exception to a log level and a message box and reports whether the program may
        /// go on. It returns true for the three known categories and false for anything else, which
        /// makes the unhandled-exception handler end the application. Branches are tried in order,
        /// so WarningException is matched before the ApplicationException and SystemException
        /// tests. Example: a FormatException is a SystemException, so it is logged with Error and
        /// true is returned.
        /// </summary>
        public static bool ProcessException(Exception ex)
        {
            if (ex is NetFlowConfigurator.WarningException)
            {
                Log.Info(ex);
                MessageBox.Show(
                    Application.Instance.MainForm,
                    ex.Message,
                    Application.Instance.Info.Title,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
                return true;
            }
            
            if (ex is ApplicationException)
            {
                Log.Warn(ex);
                MessageBox.Show(
                    Application.Instance.MainForm, ex.Message,
                    Application.Instance.Info.Title,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Exclamation);
                return true;
            }

            if (ex is InvalidOperationException || 
                ex is SystemException)
            {
                Log.Error(ex);
                MessageBox.Show(
                    Application.Instance.MainForm,
                    ex.Message,
                    Application.Instance.Info.Title,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
                return true;
            }
            else
            {
                // Any other exception is logged as fatal and shown inside the ERR_SYS resource
                // text; returning false asks the caller to exit.
                Log.Fatal(ex);
                MessageBox.Show(Application.Instance.MainForm,
                    string.Format(Properties.Resources.ERR_SYS, ex.Message),
                    Application.Instance.Info.Title,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
                return false;
            }


        }
        /// <summary>
        /// Explicitly exits and saves changes made to user/application settings.
        /// </summary>
		public void Exit()
        {
            Exit(true);
        }

        /// <summary>
        /// Clearing the flag here stops Application_Shutdown from saving settings.
        /// </summary>
        public void Exit(bool saveMySettings)
        {
            this.SaveMySettingsOnExit = saveMySettings;
            System.Windows.Forms.Application.Exit();
        }

        /// <summary>
        /// Passes the arguments to Windows Forms so that a closing form can cancel the exit; the
        /// settings flag is left as it is.
        /// </summary>
        public void Exit(System.ComponentModel.CancelEventArgs e)
        {
            System.Windows.Forms.Application.Exit(e);
        }

        private void Application_Startup(object sender, StartupEventArgs e)
        {
            // Logging is set up first so the license result and any later warnings are recorded.
            LoggingHelper.SetupLogging();

            var license = new ValteMex.License.ClassicLicense.License
            {
                PackageName = ",f1u9dxNx-ffPJ6643bfPJ66Za292t9u,NM,dMhh1"
            };

            // Any status other than Valid logs an error and cancels startup.
            if(license.CheckLicense() != LicenseStatus.Valid)
            {
                Log.Error("The license check failed");
                e.Cancel = true;
            }

            try
            {
                // A help request shows the command-line help and cancels startup; otherwise the
                // parsed device becomes the configurator's target.
                if(ApplicationParameters.IsHelpRequested(e.CommandLine))
                {
                    MessageBox.Show( 
                        Application.Instance.MainForm,
                        Properties.Resources.ComandLineHelp,
                        Application.Instance.Info.Title,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Exclamation);
                    e.Cancel = true;
                }
                else
                {
                    Configurator.Device = ApplicationParameters.Parse(e.CommandLine);
                }
            }
            catch (Exception ex)
            {
                // A failure here is only logged as a warning; startup goes on without a preset
                // device.
                Log.Warn("Failed to initialize application by command line arguments on start up", ex);
            }
        }

        /// <summary>
        /// Saves settings only if SaveMySettingsOnExit is still set when the application shuts
        /// down.
        /// </summary>
        private void Application_Shutdown(object sender, EventArgs e)
        {
            if (this.SaveMySettingsOnExit)
            {
                Settings.Save();
            }
        }

        /// <summary>
        /// ExitApplication is the inverse of ProcessException's result, so only exceptions outside
        /// the known categories close the program.
        /// </summary>
        private void Application_UnhandledException(object sender, Microsoft.VisualBasic.ApplicationServices.UnhandledExceptionEventArgs e)
        {
            m_LogObjectProvider.ErrorFormat("Unhandled Exception thrown! {0}", e.Exception);
            e.ExitApplication = !ProcessException(e.Exception);
        }
        protected override void OnCreateMainForm()
        {
            MainForm = new NetFlowConfigurator.UserInterface.MainForm();
        }


		/// <summary>
		/// Raised when a later launch passes a command line that parses to a device; handlers
		/// receive that device.
		/// </summary>
		public event EventHandler<ApplicationConfigureEventArgs> Configure;

        protected virtual void OnRaiseConfigure(ApplicationConfigureEventArgs e)
        {
            if (Configure != null)
            {
                Configure(this, e);
            }
        }

        /// <summary>
        /// Runs in the first instance when the program is launched again. Unlike startup, a help
        /// request here only shows the help and cancels nothing. A null device raises no event, and
        /// failures are logged without affecting the running window.
        /// </summary>
        protected override void OnStartupNextInstance(StartupNextInstanceEventArgs e)
        {
            base.OnStartupNextInstance(e);
            try
            {
                if (ApplicationParameters.IsHelpRequested(e.CommandLine))
                {
                    MessageBox.Show( 
                        Application.Instance.MainForm,
                        Properties.Resources.ComandLineHelp,
                        Application.Instance.Info.Title,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Exclamation);
                }
                else
                {
                    NetworkDevice device = ApplicationParameters.Parse(e.CommandLine);

                    if (device != null)
                        OnRaiseConfigure(new ApplicationConfigureEventArgs(device));
                }
            }
            catch (Exception ex)
            {
                Log.Warn("Failed to re-initialize application by command line arguments on start up next instance", ex);
            }
        }
    }
}
