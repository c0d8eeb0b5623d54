using System;
using System.IO;
using System.Reflection;
using System.Threading;
using Xunit;

namespace NetFlow.Tests
{
    /// <summary>
    /// The launchers 002 and 003 start the exe beside their own assembly. The test's own folder holds
    /// the real exes, so the launchers run in a second domain whose folder holds copies of them and of
    /// the tool stand-in, named as the exes, which records its command line.
    /// </summary>
    public class LauncherTests : IDisposable
    {
        /// <summary>
        /// Runs in the launchers' domain. The test domain calls it through a MarshalByRefObject
        /// proxy, so the launcher's assembly is loaded from that domain's folder.
        /// </summary>
        public sealed class Runner : MarshalByRefObject
        {
            public void Invoke(string assembly, string type, string method, object[] args)
            {
                object launcher = Activator.CreateInstance(Assembly.Load(assembly).GetType(type, true));
                launcher.GetType().GetMethod(method).Invoke(launcher, args);
            }
        }

        /// <summary>
        /// Held from construction to Dispose so that only one test at a time sets the process-wide
        /// TOOL_STANDIN_LOG variable.
        /// </summary>
        private static readonly object Gate = new object();
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "launcher-" + Guid.NewGuid().ToString("N"));
        private readonly string _log;
        private readonly AppDomain _domain;

        public LauncherTests()
        {
            Monitor.Enter(Gate);
            string tests = Path.GetDirectoryName(typeof(LauncherTests).Assembly.Location);
            Directory.CreateDirectory(_folder);
            // The test assembly is copied too, so Runner can be created in the new domain.
            foreach (string file in new[] { "ValteMex.NetFlowConfigurator.dll", "ValteMex.NetFlowRealtime.dll", "NetFlow.Tests.dll" })
                File.Copy(Path.Combine(tests, file), Path.Combine(_folder, file));
            // Each launcher starts its exe from the folder of its own assembly, so the ToolStandIn
            // copy takes the exe's name there.
            foreach (string exe in new[] { "NetFlowConfigurator.exe", "NetFlowRealtime.exe" })
                File.Copy(Path.Combine(tests, "ToolStandIn.exe"), Path.Combine(_folder, exe));
            _log = Path.Combine(_folder, "received.txt");
            Environment.SetEnvironmentVariable("TOOL_STANDIN_LOG", _log);
            _domain = AppDomain.CreateDomain("launchers", null, new AppDomainSetup { ApplicationBase = _folder });
        }

        public void Dispose()
        {
            // Unloaded before the folder is deleted, since the domain loaded its assemblies from
            // there.
            AppDomain.Unload(_domain);
            Environment.SetEnvironmentVariable("TOOL_STANDIN_LOG", null);
            Directory.Delete(_folder, true);
            Monitor.Exit(Gate);
        }

        private void Configurator(string method, params object[] args)
        {
            Run("ValteMex.NetFlowConfigurator", "ValteMex.NetFlowConfigurator.NetFlowConfiguratorEx", method, args);
        }

        private void Realtime(string method, params object[] args)
        {
            Run("ValteMex.NetFlowRealtime", "ValteMex.NetFlowRealtime.NetFlowRealtimeEx", method, args);
        }

        private void Run(string assembly, string type, string method, object[] args)
        {
            var runner = (Runner)_domain.CreateInstanceAndUnwrap(typeof(Runner).Assembly.FullName, typeof(Runner).FullName);
            runner.Invoke(assembly, type, method, args);
        }

        private string[] Received()
        {
            // Waits up to 200 × 50 ms = 10 s for ToolStandIn to write the log, then 100 ms more so
            // the write is complete.
            for (int i = 0; i < 200 && !File.Exists(_log); i++)
                Thread.Sleep(50);
            Thread.Sleep(100);
            // The fields are split on '|', with the exe name first. Empty arguments stay as empty
            // fields.
            return File.ReadAllText(_log).TrimEnd('\r', '\n').Split('|');
        }

        [Fact]
        public void ConfiguratorOpenStartsWithoutArguments()
        {
            Configurator("Open");
            Assert.Equal(new[] { "NetFlowConfigurator.exe" }, Received());
        }

        [Fact]
        public void ConfiguratorConfigurePassesTheDevice()
        {
            Configurator("Configure", "10.1.2.3");
            Assert.Equal(new[] { "NetFlowConfigurator.exe", "/d", "10.1.2.3" }, Received());
        }

        [Fact]
        public void ConfiguratorSnmp2PassesCommunityWithSpacesAndQuotes()
        {
            Configurator("ConfigureWithSnmp2", "router", "pub \"lic\"");
            Assert.Equal(new[] { "NetFlowConfigurator.exe", "/d", "router", "/v2", "pub \"lic\"" }, Received());
        }

        [Fact]
        public void ConfiguratorSnmp3PassesEveryFieldInOrder()
        {
            Configurator("ConfigureWithSnmp3", "router", "user", "auth pw", "2", "", "priv", "1");
            Assert.Equal(new[] { "NetFlowConfigurator.exe", "/d", "router", "/v3", "user", "auth pw", "2", "", "priv", "1" },
                Received());
        }

        [Fact]
        public void RealtimeOpenStartsWithoutArguments()
        {
            Realtime("Open");
            Assert.Equal(new[] { "NetFlowRealtime.exe" }, Received());
        }

        [Fact]
        public void RealtimeCapturePassesDeviceInterfaceAndCommunity()
        {
            Realtime("Capture", "10.0.0.1", 3, "public");
            Assert.Equal(new[] { "NetFlowRealtime.exe", "/d", "10.0.0.1", "/i", "3", "/v2", "public" }, Received());
        }

        [Fact]
        public void RealtimeSnmp1QuotesACommunityWithASpace()
        {
            Realtime("CaptureWithSnmp1", "10.0.0.1", 7, "my community");
            Assert.Equal(new[] { "NetFlowRealtime.exe", "/d", "10.0.0.1", "/i", "7", "/v1", "my community" }, Received());
        }

        [Fact]
        public void RealtimeSnmp3KeepsEmptyFieldsInPlace()
        {
            // The last argument ends in a backslash, which under the Windows command-line rules
            // would escape a closing quote.
            Realtime("CaptureWithSnmp3", "10.0.0.1", 4, "user", "", "apw", "1", "", "p\"pw", "2", @"c:\dir\");
            Assert.Equal(new[] { "NetFlowRealtime.exe", "/d", "10.0.0.1", "/i", "4", "/v3",
                "user", "", "apw", "1", "", "p\"pw", "2", @"c:\dir\" }, Received());
        }
    }
}
