using System;
using System.Windows.Forms;

namespace ValteMex.NetFlowRealtime.UI
{
    /// <summary>
    /// Entry point. Command-line arguments are passed unchanged to the application singleton.
    /// </summary>
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            NetFlowApplication.Instance.Run(args);
        }
    }
}
