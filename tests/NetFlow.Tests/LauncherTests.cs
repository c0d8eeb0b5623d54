using System;
using System.IO;
using System.Reflection;
using System.Threading;
using ValteMex.NetFlowConfigurator;
using ValteMex.NetFlowRealtime;
using Xunit;

namespace NetFlow.Tests
{
    /// <summary>
    /// The launchers 002 and 003 start the exe beside their own assembly. Here a copy of the tool
    /// stand-in, named as that exe, sits beside them in the test folder and records its command line.
    /// </summary>
    public class LauncherTests : IDisposable
    {
        private static readonly object Gate = new object();
        private readonly string _log = Path.GetTempFileName();

        public LauncherTests()
        {
            Monitor.Enter(Gate);
            string folder = Path.GetDirectoryName(typeof(LauncherTests).Assembly.Location);
            foreach (string exe in new[] { "NetFlowConfigurator.exe", "NetFlowRealtime.exe" })
                File.Copy(Path.Combine(folder, "ToolStandIn.exe"), Path.Combine(folder, exe), true);
            File.Delete(_log);
            Environment.SetEnvironmentVariable("TOOL_STANDIN_LOG", _log);
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("TOOL_STANDIN_LOG", null);
            File.Delete(_log);
            Monitor.Exit(Gate);
        }

        private string[] Received()
        {
            for (int i = 0; i < 200 && !File.Exists(_log); i++)
                Thread.Sleep(50);
            Thread.Sleep(100);
            return File.ReadAllText(_log).TrimEnd('\r', '\n').Split('|');
        }

        [Fact]
        public void ConfiguratorOpenStartsWithoutArguments()
        {
            new NetFlowConfiguratorEx().Open();
            Assert.Equal(new[] { "NetFlowConfigurator.exe" }, Received());
        }

        [Fact]
        public void ConfiguratorConfigurePassesTheDevice()
        {
            new NetFlowConfiguratorEx().Configure("10.1.2.3");
            Assert.Equal(new[] { "NetFlowConfigurator.exe", "/d", "10.1.2.3" }, Received());
        }

        [Fact]
        public void ConfiguratorSnmp2PassesCommunityWithSpacesAndQuotes()
        {
            new NetFlowConfiguratorEx().ConfigureWithSnmp2("router", "pub \"lic\"");
            Assert.Equal(new[] { "NetFlowConfigurator.exe", "/d", "router", "/v2", "pub \"lic\"" }, Received());
        }

        [Fact]
        public void ConfiguratorSnmp3PassesEveryFieldInOrder()
        {
            new NetFlowConfiguratorEx().ConfigureWithSnmp3("router", "user", "auth pw", "2", "", "priv", "1");
            Assert.Equal(new[] { "NetFlowConfigurator.exe", "/d", "router", "/v3", "user", "auth pw", "2", "", "priv", "1" },
                Received());
        }

        [Fact]
        public void RealtimeOpenStartsWithoutArguments()
        {
            new NetFlowRealtimeEx().Open();
            Assert.Equal(new[] { "NetFlowRealtime.exe" }, Received());
        }

        [Fact]
        public void RealtimeCapturePassesDeviceInterfaceAndCommunity()
        {
            new NetFlowRealtimeEx().Capture("10.0.0.1", 3, "public");
            Assert.Equal(new[] { "NetFlowRealtime.exe", "/d", "10.0.0.1", "/i", "3", "/v2", "public" }, Received());
        }

        [Fact]
        public void RealtimeSnmp1QuotesACommunityWithASpace()
        {
            new NetFlowRealtimeEx().CaptureWithSnmp1("10.0.0.1", 7, "my community");
            Assert.Equal(new[] { "NetFlowRealtime.exe", "/d", "10.0.0.1", "/i", "7", "/v1", "my community" }, Received());
        }

        [Fact]
        public void RealtimeSnmp3KeepsEmptyFieldsInPlace()
        {
            new NetFlowRealtimeEx().CaptureWithSnmp3("10.0.0.1", 4, "user", "", "apw", "1", "", "p\"pw", "2", @"c:\dir\");
            Assert.Equal(new[] { "NetFlowRealtime.exe", "/d", "10.0.0.1", "/i", "4", "/v3",
                "user", "", "apw", "1", "", "p\"pw", "2", @"c:\dir\" }, Received());
        }
    }
}
