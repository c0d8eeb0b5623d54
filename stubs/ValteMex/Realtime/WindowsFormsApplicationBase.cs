// Stand-in for ValteMex.Common.ApplicationServices: the application base class of the maker's
// programs. It builds on Microsoft.VisualBasic's WindowsFormsApplicationBase and adds the runtime
// data read from the command line (RuntimeDataRead / RuntimeData), the command-line help request
// (HelpRequested) and the change of the runtime data by a second start of a single-instance
// program (RuntimeDataChange / RuntimeDataChanged), plus a ValteMex log.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Forms;
using VB = Microsoft.VisualBasic.ApplicationServices;

namespace ValteMex.Common.ApplicationServices
{
    public delegate void StartupEventHandler(object sender, StartupEventArgs e);

    public class StartupEventArgs : VB.StartupEventArgs
    {
        public StartupEventArgs(ReadOnlyCollection<string> args)
            : base(args)
        {
        }
    }

    /// <summary>Asks the program to turn the command line into its runtime data.</summary>
    public class RuntimeDataReadEventArgs : EventArgs
    {
        public RuntimeDataReadEventArgs(IList<string> commandLine)
        {
            CommandLine = commandLine;
        }

        public IList<string> CommandLine { get; }

        /// <summary>The program's runtime data; null when the command line gives none.</summary>
        public object Data { get; set; }
    }

    /// <summary>Raised before new runtime data replaces the current one; Cancel keeps the current data.</summary>
    public class RuntimeDataChangeEventArgs : CancelEventArgs
    {
        public RuntimeDataChangeEventArgs(object oldData, object newData)
        {
            OldData = oldData;
            NewData = newData;
        }

        public object OldData { get; }
        public object NewData { get; }
    }

    public class RuntimeDataChangedEventArgs : EventArgs
    {
        public RuntimeDataChangedEventArgs(object data)
        {
            Data = data;
        }

        public object Data { get; }
    }

    public class WindowsFormsApplicationBase : VB.WindowsFormsApplicationBase
    {
        private const string HelpSwitch = "/?";

        /// <summary>The VB event arguments, seen under this name by the derived program.</summary>
        public class UnhandledExceptionEventArgs : VB.UnhandledExceptionEventArgs
        {
            public UnhandledExceptionEventArgs(bool exitApplication, Exception exception)
                : base(exitApplication, exception)
            {
            }
        }

        private readonly ValteMex.Logging.Log _log;

        public WindowsFormsApplicationBase()
        {
            _log = new ValteMex.Logging.Log(GetType());
            // The VB base only catches exceptions of the message loop while its own event has a
            // handler; OnUnhandledException below hands them to this class's event.
            base.UnhandledException += delegate { };
        }

        public new ValteMex.Logging.Log Log => _log;

        /// <summary>What the program made of its command line (RuntimeDataRead's Data).</summary>
        public object RuntimeData { get; private set; }

        public bool VisualStylesEnabled => EnableVisualStyles && Application.RenderWithVisualStyles;

        public new event StartupEventHandler Startup;
        public new event EventHandler<UnhandledExceptionEventArgs> UnhandledException;
        public event EventHandler<RuntimeDataReadEventArgs> RuntimeDataRead;
        public event EventHandler HelpRequested;
        public event EventHandler<RuntimeDataChangeEventArgs> RuntimeDataChange;
        public event EventHandler<RuntimeDataChangedEventArgs> RuntimeDataChanged;

        /// <summary>
        /// The help request first ("/?" raises HelpRequested and ends the start), then Startup (a
        /// handler may cancel the start), then the runtime data read from the command line.
        /// </summary>
        protected override bool OnStartup(VB.StartupEventArgs eventArgs)
        {
            if (IsHelpRequested(eventArgs.CommandLine))
            {
                OnHelpRequested(EventArgs.Empty);
                return false;
            }
            var e = new StartupEventArgs(eventArgs.CommandLine);
            Startup?.Invoke(this, e);
            if (e.Cancel)
            {
                return false;
            }
            RuntimeData = ReadRuntimeData(e.CommandLine);
            return true;
        }

        /// <summary>
        /// A second start of a single-instance program hands its command line here: help, or new
        /// runtime data that the handlers of RuntimeDataChange may refuse.
        /// </summary>
        protected override void OnStartupNextInstance(VB.StartupNextInstanceEventArgs eventArgs)
        {
            base.OnStartupNextInstance(eventArgs);
            if (IsHelpRequested(eventArgs.CommandLine))
            {
                OnHelpRequested(EventArgs.Empty);
                return;
            }
            object data = ReadRuntimeData(eventArgs.CommandLine);
            var change = new RuntimeDataChangeEventArgs(RuntimeData, data);
            RuntimeDataChange?.Invoke(this, change);
            if (change.Cancel)
            {
                _log.Info("The new start-up options were refused");
                return;
            }
            RuntimeData = data;
            RuntimeDataChanged?.Invoke(this, new RuntimeDataChangedEventArgs(data));
        }

        protected override bool OnUnhandledException(VB.UnhandledExceptionEventArgs e)
        {
            var handler = UnhandledException;
            if (handler == null)
            {
                return false;
            }
            var args = new UnhandledExceptionEventArgs(e.ExitApplication, e.Exception);
            handler(this, args);
            e.ExitApplication = args.ExitApplication;
            if (args.ExitApplication)
            {
                Application.Exit();
            }
            return true;
        }

        protected virtual void OnHelpRequested(EventArgs e)
        {
            HelpRequested?.Invoke(this, e);
        }

        private object ReadRuntimeData(IList<string> commandLine)
        {
            var e = new RuntimeDataReadEventArgs(commandLine);
            RuntimeDataRead?.Invoke(this, e);
            return e.Data;
        }

        private static bool IsHelpRequested(IList<string> commandLine)
        {
            foreach (string arg in commandLine)
            {
                if (arg == HelpSwitch)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
