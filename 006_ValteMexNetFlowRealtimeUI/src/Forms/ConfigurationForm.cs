/*
 * Shows NetFlow exporters and their interfaces in a grid grouped by device, and starts a capture
 * of one interface into a new analysis database. A ReceiverService listening on the chosen port
 * reports each new exporter. The exporter becomes a placeholder device, and a DeviceLookupQueue
 * then fills in its name, vendor and interfaces from a background thread. The shared maps
 * _devices, _collectors and _items are locked, and changes from other threads reach the UI thread
 * through InvokeMethod or BeginInvoke. The static singleton is built first. OnLoad then restores
 * saved devices and queues lookups, and OnShown runs Init, which starts the receiver and, when
 * runtime data is present, preselects an interface and waits for its NetFlow before capturing. A
 * 3-second timer recomputes each row's NetFlow state and brings back removed devices that export
 * again.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinStatusBar;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinToolTip;
using ValteMex.Common.ApplicationServices;
using ValteMex.Common.IO;
using ValteMex.Common.Utility;
using ValteMex.CredentialSetManager;
using ValteMex.Logging;
using ValteMex.NetFlow.Core;
using ValteMex.NetFlow.Core.Access;
using ValteMex.NetFlow.Processing;
using ValteMex.NetFlowRealtime.UI.Properties;
using ValteMex.NetFlowRealtime.UI.Resources;
using ValteMex.NetFlowRealtime.UI.TrafficMonitorCore.TrafficMonitor;
using TrafficMonitor;
using static ValteMex.NetFlowRealtime.UI.ToolLauncher;

namespace ValteMex.NetFlowRealtime.UI.Forms
{
    public partial class ConfigurationForm : Form
    {
        /// <summary>
        /// Column keys must equal the bound property names of NetworkInterfaceInfo, because the
        /// grid builds its columns from the BindingList it is given. The caption strings are the
        /// header texts set in MonitorUltraGrid_InitializeLayout.
        /// </summary>
        private class Constants
        {
            public const string InterfaceColumn = "InterfaceName";
            public const string SendingNetFlowBooleanColumn = "SendingNetFlow";
            public const string DeviceColumn = "DeviceName";
            public const string TrafficOutColumn = "OutTraffic";
            public const string SendingNetFlowImageColumn = "SendingNetFlowImage";
            public const string TrafficInColumn = "InTraffic";
            public const string InterfaceColumnCaption = "Interface";
            public const string TrafficInColumnCaption = "Traffic In";
            public const string TrafficOutColumnCaption = "Traffic Out";
            public const string SendingNetFlowColumnCaption = "Sending NetFlow";
            public const string SnmpIndexColumn = "SnmpIndex";
            public const string DeviceIPColumn = "DeviceIPAddress";
        }

        /// <summary>
        /// Guards the one-shot check and clear of _overrideGetCredentialHint in GetCredentialHint,
        /// which can be called from the lookup queue.
        /// </summary>
        private readonly object _lockObject = new object();
        /// <summary>
        /// Shared modal dialog shown while waiting for NetFlow from a preselected interface; its
        /// FormClosed event ends the polling loop.
        /// </summary>
        private static readonly ConfigurationEvalDialog __slashDialog = new ConfigurationEvalDialog();
        /// <summary>
        /// Holds the window layout, the last capture path and the saved device list, all written
        /// back by SaveSettings.
        /// </summary>
        private static readonly ConfigurationFormSettings __settings = new ConfigurationFormSettings();
        /// <summary>
        /// Static fields are initialized in text order, so this constructor runs after the two
        /// fields above and before the fields below it get their initializers.
        /// </summary>
        private static readonly ConfigurationForm __instance = new ConfigurationForm();
        // No initializer: it would run after __instance's constructor and drop the database it opened.
        private static DiscoveryDB __discoveryDB;
        /// <summary>
        /// One image shared by every row that is sending NetFlow; it is disposed together with the
        /// form.
        /// </summary>
        private static Image CheckmarkImage = Properties.Resources.Checkmark;

        /// <summary>
        /// The constructor is private, so this is the only way to reach the form.
        /// </summary>
        public static ConfigurationForm Instance => __instance;

        private readonly Log _log = new Log();
        /// <summary>
        /// Traffic poller for each registered device; the timer asks it for fresh figures every
        /// tick.
        /// </summary>
        private TrafficPoller _monitor;
        /// <summary>
        /// Per-device SNMP version and credential set name, keyed by IP address or device name,
        /// loaded in OnLoad and saved in SaveSettings.
        /// </summary>
        private DeviceStorage _storage;
        /// <summary>
        /// Background lookups. A result comes back through DeviceLookupComplete and is merged into
        /// the matching device.
        /// </summary>
        private DeviceLookupQueue _deviceLookup;
        private ReceiverService _receiverService;
        private RecentFilesMenuHelper _menuHelper;
        /// <summary>
        /// The most recently opened capture window; Application_RuntimeDataChange closes it before
        /// allowing new runtime data.
        /// </summary>
        private static TrafficForm _trafficForm;

        /// <summary>
        /// Grid rows, one per interface. Every edit takes this lock and runs on the UI thread,
        /// because the list is the grid's data source.
        /// </summary>
        private BindingList<NetworkInterfaceInfo> _items;
        /// <summary>
        /// Devices keyed by IP address. Collector keys use the same strings, so a device and its
        /// collector share a key.
        /// </summary>
        private Dictionary<string, NetworkDevice> _devices;
        /// <summary>
        /// Live collectors keyed by their address string; AddCollector ignores an address that is
        /// already present.
        /// </summary>
        private Dictionary<string, NetFlowCollector> _collectors;
        /// <summary>Collectors of removed devices, with the time each was last seen when its device was removed.</summary>
        private readonly Dictionary<NetFlowCollector, DateTime> _removedCollectors = new Dictionary<NetFlowCollector, DateTime>();
        /// <summary>
        /// Interface whose capture is running. CaptureStarted sets it and CaptureStopped clears it,
        /// and a non-null value blocks any second capture.
        /// </summary>
        private NetworkInterface _currentCapture;

        private ConfigurationForm()
        {
            // Must run first: every control used below is created here.
            InitializeComponent();

            // Keeps the port within 0..65535 so that SelectedPort's Convert.ToUInt16 cannot
            // overflow.
            PortNumericUpDown.MaxValue = ushort.MaxValue;

            _collectors = new Dictionary<string, NetFlowCollector>();
            _devices = new Dictionary<string, NetworkDevice>();
            _storage = new DeviceStorage();
            _items = new BindingList<NetworkInterfaceInfo>();

            _monitor = new TrafficPoller();
            // Binding the empty list now means later Add/Remove calls on _items show up in the
            // grid as they happen.
            MonitorUltraGrid.DataSource = _items;
            MonitorUltraGrid.DataBind();
            // GetDiscoveryDb also fills the static __discoveryDB that GetUnknownVendor reads. If
            // the file is missing, the queue gets null.
            _deviceLookup = new DeviceLookupQueue(GetDiscoveryDb());
            _deviceLookup.LookupComplete += DeviceLookupComplete;
            _deviceLookup.CredentialHint += GetCredentialHint;
            _deviceLookup.NewCredentialsFound += CredentialsFound;

            // The "Recent" popup is created in InitializeComponent, so this lookup by key depends
            // on the call above.
            _menuHelper =
                new RecentFilesMenuHelper(ToolbarsManager.Tools["Recent"] as PopupMenuTool);

            _menuHelper.FileOpened += RecentFileOpened;

            // The dialog is static, so this subscription lives as long as the process.
            __slashDialog.FormClosed += SlashDialog_FormClosed;

            // RuntimeDataChange can cancel a change of analysis target; RuntimeDataChanged reruns
            // Init for the new one.
            NetFlowApplication.Instance.RuntimeDataChange += Application_RuntimeDataChange;
            NetFlowApplication.Instance.RuntimeDataChanged += Application_RuntimeDataChanged;
        }

        /// <summary>
        /// Queues a lookup for every known device IP. Each result comes back through
        /// DeviceLookupComplete and updates the existing entry in place.
        /// </summary>
        private void DoLookupForDevices()
        {
            lock (_devices)
            {
                foreach (var d in _devices.Values)
                {
                    _deviceLookup.LookupDeviceInfo(d.IPAddress);
                }
            }
        }

        /// <summary>
        /// Opens the discovery database once and caches it. When the file is absent, it logs and
        /// returns null, and the next call tries again.
        /// </summary>
        private DiscoveryDB GetDiscoveryDb()
        {
            if (__discoveryDB == null)
            {
                var path = DiscoveryDB.DefaultLocation;
                if (System.IO.File.Exists(path))
                {
                    __discoveryDB = new DiscoveryDB(path);
                }
                else
                {
                    _log.Error("Discovery.cfg file not found at " + path);
                }
            }
            return __discoveryDB;
        }

        /// <summary>
        /// Empty analysis database next to the executable; CreateNewAnalysisFile copies it for each
        /// new capture.
        /// </summary>
        private static string GetTemplateDB()
        {
            var exeLocation = DirectoryHelper.ExeLocation;
            return System.IO.Path.Combine(exeLocation, "netflow.mdb");
        }

        /// <summary>
        /// Runs from OnShown and again after each runtime data change. With runtime data, the
        /// credential override is armed and the device and port are set before InitNTA, so the
        /// receiver starts on that port. InitCapture comes last because it needs the device's rows
        /// in the grid.
        /// </summary>
        private void Init()
        {
            bool useRuntimeData = NetFlowApplication.RuntimeData != null;

            if (useRuntimeData)
            {
                _overrideGetCredentialHint = true;
                InitByRuntimeData();
            }

            InitNTA();
            if (useRuntimeData)
            {
                InitCapture();
            }
        }

        /// <summary>
        /// Adding with update true merges into a device already loaded from settings instead of
        /// skipping it. The lookup then fills in details, using the overridden credentials for its
        /// first hint.
        /// </summary>
        private void InitByRuntimeData()
        {
            if (NetFlowApplication.RuntimeData != null)
            {
                // A null port keeps whatever the editor already shows.
                if (NetFlowApplication.RuntimeData.Port != null)
                {
                    PortNumericUpDown.Value = NetFlowApplication.RuntimeData.Port.Value;
                }

                AddDevice(NetFlowApplication.RuntimeData.Device, true);
                _deviceLookup.LookupDeviceInfo(NetFlowApplication.RuntimeData.Device.IPAddress);
            }

            CredentialsButtonsVisibility();
        }

        /// <summary>
        /// The first call creates the service and subscribes to it. A later call stops a running
        /// service only when the port differs, and then both paths set the port and start. A
        /// failure shows the port in a message box and is logged, and the form keeps working
        /// without a receiver.
        /// </summary>
        private void InitNTA()
        {
            try
            {
                if (_receiverService == null)
                {
                    _log.Debug("NTA Core: Initializing");
                    _receiverService = new ReceiverService();
                    _receiverService.CriticalError += ReceiverService_CriticalError;
                    _receiverService.CollectorDetected += CollectorDetected;
                }
                else
                {
                    if (_receiverService.Port != SelectedPort && _receiverService.Running)
                    {
                        _log.Debug("NTA Core: Stop listening on port " + _receiverService.Port);
                        _receiverService.Stop();
                    }
                }

                _log.Debug("NTA Core: Start listening on port " + SelectedPort);
                _receiverService.Port = SelectedPort;
                _receiverService.Start();
            }
            catch (Exception ex)
            {
                var msg = string.Format(Messages.ErrorStartingNetFlowReceiver, SelectedPort);
                MessageBox.Show(this, msg, Application.ProductName, MessageBoxButtons.OK);

                _log.ErrorFormat("NTA Core: Error starting NetFlow receiver service {0}", ex.Message);
            }

            _log.Debug("NTA Core: Initializing complete successfully.");
        }

        // select interface, if analysis runtime data present
        private void InitCapture()
        {
            if (NetFlowApplication.RuntimeData != null && NetFlowApplication.RuntimeData.Device.Interfaces.Count > 0)
            {
                // Walks the interface rows beneath the device group rows; the group rows hold no
                // list object.
                foreach (var row in MonitorUltraGrid.Rows.GetAllNonGroupByRows())
                {
                    var nic = row.ListObject as NetworkInterfaceInfo;
                    if (nic == null)
                    {
                        continue;
                    }

                    // Rows are matched by device address, then by the row's SNMP index being in the
                    // runtime device's interface collection.
                    if (nic.DeviceIPAddress == NetFlowApplication.RuntimeData.Device.IPAddress &&
                        NetFlowApplication.RuntimeData.Device.Interfaces.Contains(nic.SnmpIndex))
                    {
                        // The wait and the capture take the first selected row, so it must be the only one.
                        MonitorUltraGrid.Selected.Rows.Clear();
                        row.Selected = true;
                        // Opens the device group so the selected interface is visible.
                        row.ExpandAncestors();
                        // Blocks here until the waiting dialog closes, so the loop breaks right
                        // after one match.
                        BegingWaitingNetFlowData();
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// The receiver may raise this off the UI thread, so the handler reposts itself before
        /// showing the message.
        /// </summary>
        private void ReceiverService_CriticalError(object sender, ReceiverExceptionEventArgs e)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new MethodInvoker(() => { ReceiverService_CriticalError(sender, e); }));

                return;
            }

            MessageBox.Show(this, e.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// Raised by the receiver for each new exporter, and called directly by MainTimer_Tick when
        /// a removed exporter is seen again. The lookup then replaces the placeholder name, vendor
        /// and interface names.
        /// </summary>
        private void CollectorDetected(object sender, NetFlowCollectorEventArgs e)
        {
            _log.InfoFormat("Collector {0} detected.", e.Collector.Address);
            AddCollector(e.Collector);
            _deviceLookup.LookupDeviceInfo(e.Collector.Address.ToString());
        }

        /// <summary>
        /// Registers a new collector and creates a placeholder device named by its address. If the
        /// address is already registered, nothing changes. If a device with that IP already exists,
        /// for example one loaded from settings, AddDevice keeps it and drops the placeholder.
        /// </summary>
        private void AddCollector(NetFlowCollector netFlowCollector)
        {
            string collectorKey = netFlowCollector.Address.ToString();
            string deviceIpAddress = collectorKey;

            lock (_collectors)
            {
                if (_collectors.ContainsKey(collectorKey))
                {
                    return;
                }

                // These handlers maintain _currentCapture; RemoveDevice detaches them again.
                netFlowCollector.CaptureStarted += CaptureStarted;
                netFlowCollector.CaptureStopped += CaptureStopped;
                _collectors.Add(collectorKey, netFlowCollector);
            }

            // add devices
            var vendor = GetUnknownVendor();
            var device = CreateDevice(deviceIpAddress, collectorKey, vendor, null);

            var interfaces = netFlowCollector.GetInterfaces();
            foreach (var netFlowCollectorInterface in interfaces)
            {
                // The SNMP index is narrowed to int to match NetworkInterfaceInfo and the
                // collector lookups by index.
                var ni = new NetworkInterfaceInfo(device, (int) netFlowCollectorInterface.SNMPIndex,
                    netFlowCollectorInterface.Name);
                device.Interfaces.Add(ni);
            }

            AddDevice(device, false);
        }

        private static NetworkDevice CreateDevice(string deviceName, string deviceIPAddress, VendorInfo vendor, ISNMPCredentials credentials)
        {
            return new NetworkDevice(deviceName, deviceIPAddress, vendor) {Credentials = credentials};
        }

        /// <summary>
        /// True only when the device's collector knows this SNMP index and saw it within
        /// Settings.Default.NetFlowTimeout seconds. Example: with a timeout of 10 and LastSeen 12 s
        /// ago, the span is 12 and the result is false. Both the grid refresh and the wait thread
        /// call this, hence the lock.
        /// </summary>
        private bool InterfaceInNetFlowStream(NetworkInterfaceInfo interfaceItem)
        {
            lock (_collectors)
            {
                NetFlowCollector collector;
                if (_collectors.TryGetValue(interfaceItem.DeviceIPAddress, out collector))
                {
                    if (collector.HasInterface(interfaceItem.SnmpIndex))
                    {
                        NetworkInterface nic = collector.GetInterface(interfaceItem.SnmpIndex);
                        double sspan = (DateTime.Now - nic.LastSeen).TotalSeconds;
                        return sspan <= Settings.Default.NetFlowTimeout;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// A new IP is registered, handed to the poller, and has its interfaces added to the grid
        /// after the lock is released. A known IP is left alone when update is false. When update
        /// is true, the IP is merged through UpdateDevice and its group row is refreshed.
        /// </summary>
        private void AddDevice(NetworkDevice device, bool update)
        {
            bool loadInterfaces = false;
            lock (_devices)
            {
                if (_devices.ContainsKey(device.IPAddress))
                {
                    NetworkDevice existingDevice = _devices[device.IPAddress];
                    if (!update)
                        return;

                    UpdateDevice(device, existingDevice);
                    RefreshRow(device.IPAddress);
                }
                else
                {
                    _log.DebugFormat("Adding device {0}", device.IPAddress);
                    _devices[device.IPAddress] = device;
                    _monitor.AddDevice(device);
                    loadInterfaces = true;
                }
            }

            if (loadInterfaces)
            {
                AddInterfaces(device.Interfaces);
            }
        }

        /// <summary>
        /// Merges newDevice into the existing instance, keeping that instance and its interface
        /// objects, because grid rows and the poller hold those references. Example: existing
        /// indexes {1,2,3} and new {2,3,4} give 1 removed from device and grid, 2 and 3 renamed,
        /// and 4 added to both.
        /// </summary>
        private void UpdateDevice(NetworkDevice newDevice, NetworkDevice existingDevice)
        {
            _log.InfoFormat("Updating device from {0} to {1}", existingDevice.Name, newDevice.Name);

            // update device information
            existingDevice.Name = newDevice.Name;

            // Only the icon and type are copied; the existing VendorInfo object stays attached to
            // the device.
            existingDevice.VendorInfo.VendorIcon = newDevice.VendorInfo.VendorIcon;
            existingDevice.VendorInfo.DeviceType = newDevice.VendorInfo.DeviceType;
            existingDevice.Credentials = newDevice.Credentials;

            // first remove old...
            var copyOfInterfaces = new NetworkInterfaceInfoCollection(existingDevice.Interfaces);
            // Enumerates a copy because the loop removes entries from the collection it would
            // otherwise be walking.
            foreach (var nic in copyOfInterfaces)
            {
                if (!newDevice.Interfaces.Contains(nic.SnmpIndex))
                {
                    existingDevice.Interfaces.Remove(nic.SnmpIndex);
                    RemoveInterface(nic);
                }
            }

            // add/update new...
            foreach (var nic in newDevice.Interfaces)
            {
                if (existingDevice.Interfaces.Contains(nic.SnmpIndex))
                {
                    NetworkInterfaceInfo iface = existingDevice.Interfaces[nic.SnmpIndex];
                    if (_log.IsDebugEnabled)
                    {
                        _log.DebugFormat("Updating interface name: {0} to {1}", iface.InterfaceName,
                            nic.InterfaceName);
                    }

                    iface.InterfaceName = nic.InterfaceName;
                }
                else
                {
                    existingDevice.Interfaces.Add(nic);
                    AddInterface(nic);
                }
            }
        }

        /// <summary>
        /// Runs func on the UI thread. Invoke blocks the calling thread until it finishes, so
        /// callers see the change before they continue.
        /// </summary>
        private void InvokeMethod(ThreadStart func)
        {
            if (InvokeRequired)
            {
                Invoke(func);
                return;
            }

            func();
        }

        /// <summary>
        /// Grid list edits must happen on the UI thread, since _items is the bound data source.
        /// </summary>
        private void RemoveInterface(NetworkInterfaceInfo nic)
        {
            InvokeMethod(() =>
            {
                lock (_items)
                {
                    _items.Remove(nic);
                }
            });
        }

        private void AddInterface(NetworkInterfaceInfo nic)
        {
            InvokeMethod(() =>
            {
                lock (_items)
                {
                    if (_log.IsDebugEnabled)
                    {
                        _log.DebugFormat("Adding new interface {0} for device {1}", nic.InterfaceName, nic.DeviceName);
                    }

                    _items.Add(nic);
                }
            });
        }

        /// <summary>
        /// Adds a device's interfaces in one UI-thread call. Entries with SNMP index 0 stay on the
        /// device but get no grid row.
        /// </summary>
        private void AddInterfaces(NetworkInterfaceInfoCollection interfaces)
        {
            InvokeMethod(() =>
            {
                lock (_items)
                {
                    foreach (NetworkInterfaceInfo nic in interfaces)
                    {
                        if (nic.SnmpIndex != 0)
                            _items.Add(nic);
                    }
                }
            });
        }

        /// <summary>
        /// Dispatches on the tool keys given in InitializeComponent; any other key, such as
        /// "Recent", does nothing here. Device tools first check that a device is selected, then
        /// pass either its IP address or the device object.
        /// </summary>
        private void ToolbarsManager_ToolClick(object sender, ToolClickEventArgs e)
        {
            switch (e.Tool.Key)
            {
                case "Open Analysis File":
                    OpenExistingFile();
                    break;
                case "Close":
                    DoClose();
                    break;
                case "Exit":
                    Exit();
                    break;
                case "Copy":
                    DoCopy();
                    break;
                case "Cut":
                    DoCut();
                    break;
                case "Paste":
                    DoPaste();
                    break;
                case "Application Mappings":
                    DisplayApplicationMappings();
                    break;
                case "SNMP Credentials":
                    ShowSNMPCredentials();
                    break;
                case "Content":
                    Help.DisplayTopic("ToolsetPHCiscoSpecificToolsNetFlowRealtime");
                    break;
                case "About":
                    AboutSWLauncher aboutNetflowRealtime = new AboutSWLauncher();
                    aboutNetflowRealtime.ShowDialog();
                    break;
                case "Add NetFlow Device":
                    ShowAddDeviceCredentials();
                    break;
                case "Remove NetFlow Device":
                    RemoveSelectedDevice();
                    break;
                case "Ping":
                case "Telnet":
                case "Traceroute":
                    if (ValidateToolData())
                    {
                        ToolLauncher.Execute(e.Tool.Key, GetSelectedDevice().IPAddress);
                    }
                    break;
                case "Port Scanner":
                    if (ValidateToolData())
                    {
                        ToolLauncher.Execute(typeof(PortScanner), e.Tool.Key, GetSelectedDevice());
                    }
                    break;
                case "Cisco Config Viewer":
                    if (ValidateToolData())
                    {
                        ToolLauncher.Execute(typeof(ConfigViewer), e.Tool.Key, GetSelectedDevice());
                    }
                    break;
                case "NetFlow Configurator":
                    if (ValidateToolData())
                    {
                        ToolLauncher.Execute(typeof(NetflowConfigurator), e.Tool.Key, GetSelectedDevice());
                    }
                    break;
            }
        }

        /// <summary>
        /// Closes only when this is the last open form. Otherwise it hides, so capture windows stay
        /// alive and can show this form again.
        /// </summary>
        private void DoClose()
        {
            if (Application.OpenForms.Count == 1)
            {
                Close();
            }
            else
            {
                Hide();
            }
        }

        /// <summary>
        /// Close goes through OnClosing, which first closes the capture windows and may cancel.
        /// </summary>
        private void Exit()
        {
            Close();
        }

        /// <summary>
        /// Each edit command acts on whichever of the two editors has focus, and does nothing
        /// otherwise.
        /// </summary>
        private void DoCopy()
        {
            if (fileInput.Focused)
            {
                // Clipboard.SetText refuses an empty text: with nothing selected there is nothing to copy.
                if (fileInput.SelectionLength > 0)
                {
                    Clipboard.SetText(fileInput.SelectedText);
                }
            }
            else if (PortNumericUpDown.Focused)
            {
                PortNumericUpDown.Copy();
            }
        }

        private void DoCut()
        {
            if (fileInput.Focused)
            {
                fileInput.Cut();
            }
            else if (PortNumericUpDown.Focused)
            {
                PortNumericUpDown.Cut();
            }
        }

        private void DoPaste()
        {
            if (fileInput.Focused)
            {
                fileInput.Paste();
            }
            else if (PortNumericUpDown.Focused)
            {
                PortNumericUpDown.Paste();
            }
        }

        /// <summary>
        /// Does nothing without a port registry. Edits are saved only when the dialog returns OK,
        /// and a save failure is shown rather than thrown.
        /// </summary>
        private void DisplayApplicationMappings()
        {
            var registry = NetFlowApplication.PortRegistry;
            if (registry == null)
            {
                return;
            }
            using (var f = new ApplicationMappingForm(registry))
            {
                if (f.ShowDialog(this) != DialogResult.OK)
                {
                    return;
                }

                try
                {
                    registry.Save();
                }
                catch (Exception ex)
                {
                    string msg = string.Format(Messages.ErrorSavingServiceInfo, ex.Message);
                    MessageBox.Show(this, msg, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        private static void ShowSNMPCredentials()
        {
            var credManager = new CredentialManager();
            credManager.ShowCredentialsManager();
        }

        /// <summary>
        /// Order matters: devices from settings come first so lookups can merge into them. Storage
        /// is loaded before the lookups are queued, because GetCredentialHint reads it for each
        /// lookup.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            __settings.LoadFormSettings(this);

            DeserializeDevices();

            if (string.IsNullOrEmpty(__settings.LastCaptureFile))
            {
                fileInput.Text = FileHelper.DefaultCaptureFilePath;
            }
            else
            {
                fileInput.Text = __settings.LastCaptureFile;
            }

            _storage.Load();

            DoLookupForDevices();
        }

        /// <summary>
        /// Init runs here, after the form is first displayed, because it can show message boxes and
        /// a modal dialog owned by this form.
        /// </summary>
        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);

            Init();
        }

        /// <summary>
        /// StartAnalysis disables the form and hides it on success, so showing it again must
        /// re-enable it.
        /// </summary>
        protected override void OnVisibleChanged(EventArgs e)
        {
            if (Visible)
            {
                Enabled = true;
            }
        }

        /// <summary>
        /// Closes every capture window, iterating a copy so the collection can change meanwhile. If
        /// any window is still registered afterwards, closing is cancelled and nothing is torn
        /// down; otherwise Cleanup runs.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            var forms = new List<TrafficForm>(TrafficForm.TrafficForms);

            foreach (var f in forms)
            {
                f.Close();
            }

            base.OnClosing(e);

            e.Cancel = TrafficForm.TrafficForms.Count > 0;
            if (!e.Cancel)
            {
                Cleanup();
            }
        }

        /// <summary>
        /// Restores saved devices, giving each one its own clone of the unknown-vendor icon, so the
        /// shared VendorInfo can be disposed at the end of the using block. Without a discovery
        /// database, vendor is null and the saved icons stay unchanged.
        /// </summary>
        private void DeserializeDevices()
        {
            var deviceList = __settings.DeviceList;
            using (var vendor = GetUnknownVendor())
            {
                foreach (NetworkDevice device in deviceList)
                {
                    if (vendor != null)
                    {
                        device.VendorInfo.VendorIcon = (Image) vendor.VendorIcon.Clone();
                    }
                    AddDevice(device, false);
                }
            }
        }

        /// <summary>
        /// Stops the receiver first so no new collectors arrive, then stops the lookup queue and
        /// finally the poller.
        /// </summary>
        private void Cleanup()
        {
            _receiverService.Stop();
            _receiverService.CollectorDetected -= CollectorDetected;

            _deviceLookup.LookupComplete -= DeviceLookupComplete;
            _deviceLookup.Exit();
            _monitor.Terminate();
        }

        /// <summary>
        /// Returns false when no collector exists for the interface's device, for example after it
        /// was removed. Otherwise it opens the copied database, loads the service names into it,
        /// names the collector after the device and shows a capture window. Closing that window
        /// brings this form back.
        /// </summary>
        private bool CreateNewAnalysis(string outputFile, NetworkInterfaceInfo nic)
        {
            using (_log.Block())
            {
                var deviceIPAddress = nic.DeviceIPAddress;
                var collector = GetCollector(deviceIPAddress);
                if (collector == null)
                {
                    return false;
                }

                var dataStore = new AccessNetFlowDataStore(outputFile);
                SetupDataStore(dataStore);

                collector.Name = nic.DeviceName;

                var netflowView = new CaptureNetFlowView(dataStore, nic, collector);
                _trafficForm = new TrafficForm(netflowView);
                _trafficForm.Closed += TrafficWindowClosed;
                _trafficForm.Show();
                
                return true;
            }
        }

        private static void SetupDataStore(INetFlowDataStore dataStore)
        {
            // Without a port list (no services.xml) the capture starts with no service names.
            if (NetFlowApplication.PortRegistry == null)
            {
                return;
            }
            using (var services = new ValteMex.NetFlow.Core.NetFlowProcessing.NetFlowDS.ServicePortsTable())
            {
                // Rows are added inside one load batch, so the table handles the bulk fill at once
                // and not row by row.
                services.BeginLoadData();
                foreach (var service in NetFlowApplication.PortRegistry.Data)
                {
                    services.AddServicePortsInfo(service.Port, service.Protocol, service.ServiceName);
                }
                services.EndLoadData();

                dataStore.ServicePortsDAL.AddServices(services);
            }
        }

        /// <summary>
        /// Checks run in order, each with its own message: no capture running, a valid path, an
        /// interface selected, and that interface seen sending NetFlow. Only the first selected row
        /// is tested, and the grid allows a single selection.
        /// </summary>
        public bool ValidateData()
        {
            if (CaptureInProgress)
            {
                string capturingTooMuchData = string.Format(Messages.TooManyCaptures,
                    _currentCapture.Collector.Name);
                MessageBox.Show(this, capturingTooMuchData, Application.ProductName, MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
                return false;
            }

            if (!PathHelper.IsValidPath(FileInput))
            {
                MessageBox.Show(this, Messages.InvalidPath, Application.ProductName, MessageBoxButtons.OK,
                    MessageBoxIcon.Exclamation);
                return false;
            }

            var nicInfos = GetSelectedInterfaces();
            if (nicInfos.Count == 0)
            {
                MessageBox.Show(this, Messages.InterfaceIsNotSelected, Application.ProductName, MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
                return false;
            }

            if (!InterfaceInNetFlowStream(nicInfos[0]))
            {
                MessageBox.Show(this, Messages.NetflowNotDetected, Application.ProductName, MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
                return false;
            }

            return true;
        }

        public bool ValidateToolData()
        {
            // The static object.Equals, true when no device is resolved from the active row.
            if (Equals(GetSelectedDevice(), null))
            {
                MessageBox.Show(this, Messages.DeviceNotSelected, Application.ProductName, MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Three cases, with E standing for Strings.AnalysisFileExtension. A path with no extension
        /// gets ChangeExtension(path, E). A path with another extension keeps it and has E
        /// appended, so "a.txt" becomes "a.txt" followed by E. A path whose extension matches E,
        /// ignoring case, is returned as is.
        /// </summary>
        public string FixExtension(string path)
        {
            string extension = System.IO.Path.GetExtension(path);
            string fixedPath;

            if (string.IsNullOrEmpty(extension))
            {
                fixedPath = System.IO.Path.ChangeExtension(path, Strings.AnalysisFileExtension);
            }
            else if (0 != string.Compare(extension, Strings.AnalysisFileExtension, StringComparison.OrdinalIgnoreCase))
            {
                fixedPath = path + Strings.AnalysisFileExtension;
            }
            else
            {
                fixedPath = path;
            }
            return fixedPath;
        }

        /// <summary>
        /// Copies the template over any existing file, which the user agreed to in StartAnalysis,
        /// after creating the folder. It clears a read-only flag the copy may carry. It always
        /// returns true; failures arrive as exceptions.
        /// </summary>
        private static bool CreateNewAnalysisFile(string path)
        {
            var template = GetTemplateDB();
            var directory = System.IO.Path.GetDirectoryName(path);
            DirectoryHelper.EnsureDirectoryExists(directory);
            System.IO.File.Copy(template, path, true);
            var file = new System.IO.FileInfo(path);
            if (file.IsReadOnly)
            {
                file.IsReadOnly = false;
            }
            return true;
        }

        private void StartAnalysisButton_Click(object sender, EventArgs e)
        {
            StartAnalysis();
        }

        /// <summary>
        /// Sets the flag, then starts the polling thread before ShowDialog blocks this method. The
        /// thread's Invoke calls are served by the dialog's modal message loop. The first status
        /// uses the runtime device name, so RuntimeData must be set; InitCapture checks this.
        /// </summary>
        private void BegingWaitingNetFlowData()
        {
            _waitingForNetFlowData = true;
            UseWaitCursor = true;
            new Thread(WaitingNetFlowDataAsync) {Name = "Prepare Analysis", IsBackground = true}.Start();
            __slashDialog.Status = string.Format(Messages.WaitingForNetFlow,
                string.Format(Messages.Device, NetFlowApplication.RuntimeData.Device.Name));
            __slashDialog.ShowDialog(this);
        }

        /// <summary>
        /// Polls once a second until the dialog closes or the selected interface is seen sending
        /// NetFlow. Then it completes the dialog and returns. An interface still named "..." is
        /// neither reported nor tested. The finally block hands control back to the UI thread in
        /// every case.
        /// </summary>
        private void WaitingNetFlowDataAsync()
        {
            try
            {
                while (_waitingForNetFlowData)
                {
                    var nics = GetSelectedInterfaces();

                    if (nics.Count > 0)
                    {
                        NetworkInterfaceInfo inf = nics[0];
                        if (inf.InterfaceName != "...")
                        {
                            InvokeMethod(() =>
                            {
                                __slashDialog.Status = string.Format(Messages.WaitingForNetFlow,
                                    string.Format(Messages.Device, inf.DeviceName) + ", " +
                                    string.Format(Messages.Interface, inf.InterfaceName));
                            });

                            if (InterfaceInNetFlowStream(inf))
                            {
                                InvokeMethod(__slashDialog.Complete);
                                return;
                            }
                        }
                    }

                    Thread.Sleep(1000);
                }
            }
            finally
            {
                InvokeMethod(EndWaitingNetFlowData);
            }
        }

        /// <summary>
        /// Starts the capture only when the dialog ended with OK. _waitingForUserInput stays set
        /// during StartAnalysis, so a runtime data change raised meanwhile is refused.
        /// </summary>
        private void EndWaitingNetFlowData()
        {
            UseWaitCursor = false;
            if (__slashDialog.DialogResult == DialogResult.OK)
            {
                _waitingForUserInput = true;
                StartAnalysis();
                _waitingForUserInput = false;
            }
        }

        /// <summary>
        /// Ends the polling loop, which checks the flag at most one second later.
        /// </summary>
        private void SlashDialog_FormClosed(object sender, FormClosedEventArgs e)
        {
            _waitingForNetFlowData = false;
        }

        /// <summary>
        /// Validates, adds the extension, and asks before overwriting. The form is disabled
        /// throughout. On success, the path goes to the recent list and the form hides. Otherwise,
        /// including when overwrite is declined (the return still runs finally), the form is
        /// re-enabled.
        /// </summary>
        private void StartAnalysis()
        {
            if (!ValidateData())
            {
                return;
            }

            string filePath = string.Empty;
            bool success = false;
            try
            {
                Enabled = false;

                filePath = FixExtension(fileInput.Text);

                if (System.IO.File.Exists(filePath))
                {
                    if (MessageBox.Show(this, Messages.OverwriteCapture, Application.ProductName,
                        MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                    {
                        return;
                    }
                }

                // Shows the user the path that will actually be written, extension included.
                fileInput.Text = filePath;

                var nicInfos = GetSelectedInterfaces();
                var nicInfo = nicInfos[0];
                success = StartAnalysis(nicInfo, filePath);
            }
            finally
            {
                if (success)
                {
                    NetFlowApplication.RecentFileList.Add(filePath);
                    Hide();
                }
                else
                {
                    Enabled = true;
                }
            }
        }

        /// <summary>
        /// Reports access-denied and application errors with a message and returns false. Any other
        /// exception propagates to the caller.
        /// </summary>
        private bool StartAnalysis(NetworkInterfaceInfo nicInfo, string newAnalysisPath)
        {
            var success = false;

            try
            {
                if (CreateNewAnalysisFile(newAnalysisPath))
                {
                    success = CreateNewAnalysis(newAnalysisPath, nicInfo);
                }
            }
            catch (UnauthorizedAccessException ex)
            {
                var errMsg = string.Format(Messages.ErrorStartingAnalysis, ex.Message);
                MessageBox.Show(this, errMsg, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (ApplicationException ex)
            {
                _log.Error("Error starting capture", ex);
                var errMsg = string.Format(Messages.ErrorStartingAnalysis, ex.Message);
                MessageBox.Show(this, errMsg, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            return success;
        }

        private NetFlowCollector GetCollector(string ipAddress)
        {
            NetFlowCollector collector = null;
            lock (_collectors)
            {
                if (_collectors.ContainsKey(ipAddress))
                {
                    collector = _collectors[ipAddress];
                }
            }
            return collector;
        }

        private void TrafficWindowClosed(object sender, EventArgs e)
        {
            Enabled = true;
            Show();
        }

        /// <summary>
        /// Raised by collectors subscribed in AddCollector. Only the most recent capture is
        /// tracked.
        /// </summary>
        private void CaptureStarted(object sender, CollectorCaptureEventArgs e)
        {
            _currentCapture = e.Nic;
        }

        private void CaptureStopped(object sender, CollectorCaptureEventArgs e)
        {
            // A stop for any other interface leaves the tracked capture in place.
            if (e.Nic.Equals(_currentCapture))
            {
                _currentCapture = null;
            }
        }

        public bool CaptureInProgress
        {
            get { return _currentCapture != null; }
        }

        /// <summary>
        /// Group rows carry the device name as their description (see InitializeGroupByRow). Other
        /// rows fall back to the hidden DeviceName cell.
        /// </summary>
        public string SelectedDeviceName
        {
            get
            {
                if (MonitorUltraGrid.ActiveRow == null)
                {
                    return string.Empty;
                }

                return MonitorUltraGrid.ActiveRow.Description ?? MonitorUltraGrid.ActiveRow.Cells[Constants.DeviceColumn].Value.ToString();
            }
        }

        /// <summary>
        /// Resolves the active row, a group or interface row, to its device IP, then to the
        /// registered device. Returns null when nothing matches.
        /// </summary>
        private NetworkDevice GetSelectedDevice()
        {
            if (MonitorUltraGrid.ActiveRow == null) return null;
            var deviceIP = GetDeviceIP(MonitorUltraGrid.ActiveRow);
            NetworkDevice device;
            lock (_devices)
            {
                _devices.TryGetValue(deviceIP, out device);
            }
            return device;
        }

        /// <summary>
        /// Collects the list objects of selected interface rows, skipping group rows. The grid
        /// allows one selected row, so the list holds at most one entry.
        /// </summary>
        private List<NetworkInterfaceInfo> GetSelectedInterfaces()
        {
            List<NetworkInterfaceInfo> nicList = new List<NetworkInterfaceInfo>();

            foreach (UltraGridRow row in MonitorUltraGrid.Selected.Rows)
            {
                if (row.IsGroupByRow == false)
                {
                    nicList.Add(row.ListObject as NetworkInterfaceInfo);
                }
            }

            return nicList;
        }

        /// <summary>
        /// Grouping by the hidden device IP column (SortedColumns.Add with groupBy true) produces
        /// the device group rows. FindDeviceRow, GetDeviceIP and InitializeGroupByRow read the
        /// first child of those rows. Visible positions put interface and traffic in/out first and
        /// the NetFlow flag after them.
        /// </summary>
        private void MonitorUltraGrid_InitializeLayout(object sender, InitializeLayoutEventArgs e)
        {
            MonitorUltraGrid.DisplayLayout.GroupByBox.Hidden = true;
            MonitorUltraGrid.DisplayLayout.ViewStyle = ViewStyle.SingleBand;
            MonitorUltraGrid.DisplayLayout.ViewStyleBand = ViewStyleBand.OutlookGroupBy;

            MonitorUltraGrid.DisplayLayout.Appearance.TextVAlign = VAlign.Middle;
            ColumnsCollection columns = MonitorUltraGrid.DisplayLayout.Bands[0].Columns;

            columns[Constants.SnmpIndexColumn].Hidden = true;
            columns[Constants.DeviceColumn].Hidden = true;
            columns[Constants.SendingNetFlowBooleanColumn].Hidden = true;

            var column = columns[Constants.DeviceIPColumn];
            column.HiddenWhenGroupBy = DefaultableBoolean.True;

            MonitorUltraGrid.DisplayLayout.Bands[0].SortedColumns.Add(column, false, true);

            column = columns[Constants.InterfaceColumn];
            column.Header.VisiblePosition = 0;
            column.Header.Appearance.TextHAlign = HAlign.Left;
            column.Header.Caption = Constants.InterfaceColumnCaption;
            column.Width = 273;

            column = columns[Constants.TrafficInColumn];
            column.CellAppearance.TextHAlign = HAlign.Right;
            column.Header.VisiblePosition = 1;
            column.Header.Appearance.Image = Properties.Resources.TrafficIn;
            column.Header.Caption = Constants.TrafficInColumnCaption;
            column.Width = 86;
            column.Editor = GetEditor();

            column = columns[Constants.TrafficOutColumn];
            column.CellAppearance.TextHAlign = HAlign.Right;
            column.Header.Appearance.Image = Properties.Resources.TrafficOut;
            column.Header.Caption = Constants.TrafficOutColumnCaption;
            column.Header.VisiblePosition = 2;
            column.Width = 84;
            column.Editor = GetEditor();

            column = columns[Constants.SendingNetFlowImageColumn];
            column.CellAppearance.ImageHAlign = HAlign.Center;
            column.Header.VisiblePosition = 5;
            column.Header.Appearance.TextHAlign = HAlign.Center;
            column.Header.Caption = Constants.SendingNetFlowColumnCaption;
            column.SortIndicator = SortIndicator.Descending;
            column.Width = 97;
        }

        /// <summary>
        /// Returns a new editor for each column, showing byte rates scaled automatically to a
        /// suitable unit.
        /// </summary>
        private static EmbeddableEditorBase GetEditor()
        {
            var filter = new ControlTraffic.BytesEditorDataFilter(UnitType.Bytes) { AutoScale = true, MeasurementType = MeasurementType.BytesRate };
            return new EditorWithText { DataFilter = filter };
        }

        /// <summary>
        /// Runs for every row on each timer tick, so the NetFlow flag and checkmark follow the
        /// timeout in InterfaceInNetFlowStream.
        /// </summary>
        private void MonitorUltraGrid_InitializeRow(object sender, InitializeRowEventArgs e)
        {
            NetworkInterfaceInfo nicItem = e.Row.ListObject as NetworkInterfaceInfo;
            if (nicItem != null)
            {
                if (InterfaceInNetFlowStream(nicItem))
                {
                    nicItem.SendingNetFlow = true;
                    nicItem.SendingNetFlowImage = CheckmarkImage;
                }
                else
                {
                    nicItem.SendingNetFlow = false;
                    nicItem.SendingNetFlowImage = null;
                }
            }
        }

        /// <summary>
        /// Labels and iconizes a device group from its first interface row, the only place the
        /// group row can reach its device.
        /// </summary>
        private void MonitorUltraGrid_InitializeGroupByRow(object sender, InitializeGroupByRowEventArgs e)
        {
            var nic = e.Row.ChildBands[0].Rows[0].ListObject as NetworkInterfaceInfo;
            if (nic == null)
            {
                return;
            }

            e.Row.Description = nic.DeviceName;

            var device = nic.Device;
            e.Row.Appearance.Image = device.VendorInfo.VendorIcon;
        }

        private void MonitorUltraGrid_AfterSelectChange(object sender, AfterSelectChangeEventArgs e)
        {
            CredentialsButtonsVisibility();
        }

        /// <summary>
        /// Fires every 3000 ms. It refreshes all rows so the NetFlow state is recomputed, then
        /// updates the traffic figures and detects removed devices that export again.
        /// </summary>
        private void MainTimer_Tick(object sender, EventArgs e)
        {
            // Fires InitializeRow for every row, recursively, so the NetFlow checkmarks are
            // recomputed.
            MonitorUltraGrid.Rows.Refresh(Infragistics.Win.UltraWinGrid.RefreshRow.FireInitializeRow, true);
            _monitor.UpdateMonitoringInfo();

            // Iterates a copy because re-detection removes entries. Example: a collector stored
            // with last-seen time T, now showing T plus 5 s, is removed from the list and re-added
            // through CollectorDetected.
            foreach (var removed in new List<KeyValuePair<NetFlowCollector, DateTime>>(_removedCollectors))
            {
                if (removed.Key.LastDateSeen != removed.Value)
                {
                    _removedCollectors.Remove(removed.Key);
                    CollectorDetected(_receiverService, new NetFlowCollectorEventArgs(removed.Key));
                }
            }
        }

        private void AddButton_ClickEvent(object sender, EventArgs e)
        {
            ShowAddDeviceCredentials();
        }

        /// <summary>
        /// The credentials dialog returns the IP at index 0 and the set name at index 1. A length
        /// of 2 is stored as SNMP v2 and 3 as SNMP v3; any other length stores nothing, though the
        /// lookup is still queued. A known IP is overwritten only after confirmation.
        /// </summary>
        private void ShowAddDeviceCredentials()
        {
            var credManager = new CredentialManager { Title = Strings.AddCredentialsTitle, DeviceDescription = Strings.CredentialsDeviceDescription };
            var cred = credManager.ShowSNMPCredentials();
            if (cred == null)
            {
                return;
            }

            var ipAddress = cred[0];
            if (_storage.ContainsDevice(ipAddress))
            {
                string deviceExists = string.Format(Messages.DeviceExists, ipAddress);
                var confirm = MessageBox.Show(this, deviceExists, Application.ProductName,
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (confirm != DialogResult.Yes)
                {
                    return;
                }
            }

            switch (cred.Length)
            {
                case 2:
                    _storage.AddDevice(ipAddress, SNMPVersion.SNMP2, cred[1]);
                    break;
                case 3:
                    _storage.AddDevice(ipAddress, SNMPVersion.SNMP3, cred[1]);
                    break;
                default:
                    break;
            }

            _deviceLookup.LookupDeviceInfo(ipAddress);
        }

        private void OpenButton_ClickEvent(object sender, EventArgs e)
        {
            BrowseForSaveLocation();
        }

        /// <summary>
        /// Only fills the path box; the file is created when the capture starts.
        /// </summary>
        private void BrowseForSaveLocation()
        {
            using (var dialog = new SaveFileDialog())
            {
                dialog.DefaultExt = Strings.AnalysisFileExtension;
                dialog.Title = Strings.SaveCaptureTitle;
                dialog.Filter = Strings.OpenFileFilter;
                dialog.AddExtension = true;

                var initDir = DirectoryHelper.CaptureDocumentsDirectory;
                dialog.InitialDirectory = initDir;

                if (dialog.ShowDialog() != DialogResult.OK) 
                {
                    return;
                }
                fileInput.Text = dialog.FileName;
            }
        }

        /// <summary>
        /// Unregisters the device everywhere it is held: map, grid rows, storage, poller. It then
        /// disposes the device and parks its collector. Grid row synchronization is suspended while
        /// the rows are removed and resumed at the end. This runs on the UI thread, so _items is
        /// edited directly.
        /// </summary>
        private void RemoveDevice(string ipAddress)
        {
            NetworkDevice device;
            lock (_devices)
            {
                if (_devices.ContainsKey(ipAddress))
                {
                    device = _devices[ipAddress];
                    _devices.Remove(ipAddress);

                    MonitorUltraGrid.SuspendRowSynchronization();

                    lock (_items)
                    {
                        foreach (NetworkInterfaceInfo nic in device.Interfaces)
                        {
                            _items.Remove(nic);
                        }
                    }

                    _storage.RemoveDevice(ipAddress);
                    _monitor.RemoveDevice(device);
                    device.Dispose();

                    // The receiver keeps its collector; the device comes back once it exports again (MainTimer_Tick).
                    NetFlowCollector collector;
                    lock (_collectors)
                    {
                        if (_collectors.TryGetValue(ipAddress, out collector))
                        {
                            _collectors.Remove(ipAddress);
                            collector.CaptureStarted -= CaptureStarted;
                            collector.CaptureStopped -= CaptureStopped;
                            _removedCollectors[collector] = collector.LastDateSeen;
                        }
                    }

                    MonitorUltraGrid.ResumeRowSynchronization();
                }
            }
        }

        private void RemoveButton_ClickEvent(object sender, EventArgs e)
        {
            RemoveSelectedDevice();
        }

        /// <summary>
        /// Works from a group row or an interface row. Selection and the active row are cleared
        /// whatever the answer, and the buttons follow.
        /// </summary>
        private void RemoveSelectedDevice()
        {
            var activeRow = MonitorUltraGrid.ActiveRow;
            if (activeRow == null) return;
            var deviceName = GetDeviceName(activeRow);
            var confirmation =
                string.Format(Messages.RemoveDevice, deviceName);
            var confirm = MessageBox.Show(this, confirmation, Application.ProductName,
                MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (confirm == DialogResult.Yes)
            {
                var deviceIP = GetDeviceIP(MonitorUltraGrid.ActiveRow);
                RemoveDevice(deviceIP);
            }
            MonitorUltraGrid.ActiveRow = null;
            MonitorUltraGrid.Selected.Rows.Clear();
            CredentialsButtonsVisibility();
        }

        /// <summary>
        /// A group row's description is the device name; an interface row gives its own device
        /// name, or empty when it holds no interface.
        /// </summary>
        private static string GetDeviceName(UltraGridRow activeRow)
        {
            string deviceName;
            if (activeRow.IsGroupByRow)
            {
                deviceName = activeRow.Description;
            }
            else
            {
                var nic = activeRow.ListObject as NetworkInterfaceInfo;
                deviceName = nic != null ? nic.DeviceName : string.Empty;  
            }
            return deviceName;
        }

        /// <summary>
        /// A group row resolves through its first child. Empty is returned when no interface is
        /// found, and no device entry is keyed by it.
        /// </summary>
        private static string GetDeviceIP(UltraGridRow row)
        {
            if (row.IsGroupByRow)
            {
                row = row.ChildBands[0].Rows[0];
            }
            var nicItem = row.ListObject as NetworkInterfaceInfo;
            if (nicItem != null)
            {
                return nicItem.DeviceIPAddress;
            }
            return string.Empty;
        }

        /// <summary>
        /// Pre-fills the dialog from storage, looked up by IP and then by device name. It defaults
        /// to version 1 and no set name when neither is stored. The SNMPVersion enum is passed as
        /// its underlying number.
        /// </summary>
        private void ChangeCredentialsButton_ClickEvent(object sender, EventArgs e)
        {
            if (MonitorUltraGrid.ActiveRow == null) return;
            var devIP = GetDeviceIP(MonitorUltraGrid.ActiveRow);
            var deviceName = GetDeviceName(MonitorUltraGrid.ActiveRow);
            int deviceVersion = 1;
            string credSetName = string.Empty;
            DeviceCredentialInfo deviceInfo;
            if (_storage.GetDeviceData(devIP, out deviceInfo))
            {
                deviceVersion = Convert.ToInt32(deviceInfo.SNMPVersion);
                credSetName = deviceInfo.CredentialSet;
            }
            else if (_storage.GetDeviceData(deviceName, out deviceInfo))
            {
                deviceVersion = Convert.ToInt32(deviceInfo.SNMPVersion);
                credSetName = deviceInfo.CredentialSet;
            }
            var credManager = new CredentialManager();
            var cred = credManager.ShowModifiableSNMPCredentials(devIP, credSetName, deviceVersion);
            if (cred == null)
            {
                return;
            }
            // Two entries (a community) are stored as SNMP v2, as when adding. Anything else is
            // treated as v3, with the set name read at the index the constants define.
            if (cred.Length == 2)
            {
                _storage.AddDevice(cred[0], SNMPVersion.SNMP2,
                    cred[1]);
            }
            else
            {
                int credIndex = Convert.ToInt32(TrafficMonitor.Constants.SNMP3CredentialsIndexes.CredentialSetName);
                _storage.AddDevice(cred[0], SNMPVersion.SNMP3,
                    cred[credIndex]);
            }
            // Re-queues the lookup so the new credentials are used at once.
            _deviceLookup.LookupDeviceInfo(devIP);
        }

        /// <summary>
        /// Settings are written after closing is confirmed, so a cancelled close saves nothing.
        /// </summary>
        protected override void OnClosed(EventArgs e)
        {
            SaveSettings();
            base.OnClosed(e);
        }

        /// <summary>
        /// Refuses a new analysis target while waiting for NetFlow or while a start launched from
        /// that wait is running. During a capture, it tries to close the capture window and refuses
        /// if the window is still visible. The flag set around Close makes a change raised during
        /// that close be refused.
        /// </summary>
        private void Application_RuntimeDataChange(object sender, RuntimeDataChangeEventArgs e)
        {
            bool allowed = true;
            
            if (_waitingForNetFlowData)
            {
                allowed = false;
            }
            else if (_waitingForUserInput)
            {
                allowed = false;
            }
            else if (CaptureInProgress && _trafficForm != null)
            {
                _waitingForUserInput = true;
                _trafficForm.Close();
                _waitingForUserInput = false;
                if (_trafficForm.Visible)
                {
                    allowed = false;
                }
            }

            if (!allowed)
            {
                e.Cancel = true;
            }
        }

        private void Application_RuntimeDataChanged(object sender, RuntimeDataChangedEventArgs e)
        {
            Init();
        }

        /// <summary>
        /// Restarts the receiver on the new port. The button stays disabled until the port changes
        /// again.
        /// </summary>
        private void ApplyButton_Click(object sender, EventArgs e)
        {
            ApplyButton.Enabled = false;
            _receiverService.Stop();
            _receiverService.Port = SelectedPort;
            _receiverService.Start();
        }

        /// <summary>
        /// Reads the static field directly, so this returns null until GetDiscoveryDb has opened
        /// the database. Each call builds a new VendorInfo, which callers own.
        /// </summary>
        private static VendorInfo GetUnknownVendor()
        {
            if (__discoveryDB == null)
            {
                return null;
            }

            Image unknownVendor = __discoveryDB.GetUnknownVendorIcon();

            var type = "Unknown";
            return new VendorInfo(type, unknownVendor);
        }

        /// <summary>
        /// Scans only top-level rows, which are the device group rows; null when the device has no
        /// rows.
        /// </summary>
        private UltraGridRow FindDeviceRow(string deviceIP)
        {
            foreach (UltraGridRow r in MonitorUltraGrid.Rows)
            {
                if (r.IsGroupByRow)
                {
                    var ni = r.ChildBands[0].Rows[0].ListObject as NetworkInterfaceInfo;
                    if (ni != null && ni.DeviceIPAddress == deviceIP)
                    {
                        return r;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Posted with BeginInvoke, so it can be called off the UI thread and without waiting. It
        /// refires InitializeRow for the group and its children.
        /// </summary>
        private void RefreshRow(string ipAddress)
        {
            this.BeginInvoke(new MethodInvoker(() =>
            {
                var groupBy = FindDeviceRow(ipAddress);
                if (groupBy != null)
                {
                    groupBy.Refresh(Infragistics.Win.UltraWinGrid.RefreshRow.FireInitializeRow, true);
                }
            }));
        }

        private void PortNumericUpDown_ValueChanged(object sender, EventArgs e)
        {
            ApplyButton.Enabled = true;
        }

        /// <summary>
        /// The remove and credentials buttons need a selected row. The menu's remove tool follows
        /// the button.
        /// </summary>
        private void CredentialsButtonsVisibility()
        {
            if (MonitorUltraGrid.DisplayLayout.Rows.Count == 0 || MonitorUltraGrid.Selected.Rows.Count == 0)
            {
                RemoveButton.Enabled = false;
                ChangeCredentialsButton.Enabled = false;
            }
            else
            {
                RemoveButton.Enabled = true;
                ChangeCredentialsButton.Enabled = true;
            }
            ToolbarsManager.Tools["Remove NetFlow Device"].SharedProps.Enabled = RemoveButton.Enabled;
        }

        /// <summary>
        /// Copy, Cut and Paste are offered only while one of the two editors they act on has focus.
        /// </summary>
        private void ToolbarsManager_BeforeToolDropdown(object sender, BeforeToolDropdownEventArgs e)
        {
            if (e.Tool.Key == "Edit")
            {
                ToolbarsManager.Tools["Copy"].SharedProps.Enabled = IsEditorEnabled();
                ToolbarsManager.Tools["Paste"].SharedProps.Enabled = IsEditorEnabled();
                ToolbarsManager.Tools["Cut"].SharedProps.Enabled = IsEditorEnabled();
            }
        }

        private bool IsEditorEnabled()
        {
            return fileInput.Focused || PortNumericUpDown.Focused;
        }

        /// <summary>
        /// Hides this form once a capture file has been chosen.
        /// </summary>
        private void OpenExistingFile()
        {
            string defaultPath;
            if (FileHelper.BrowseForCaptureFile(this, out defaultPath))
            {
                Hide();
            }
        }

        /// <summary>
        /// Saves the layout and a valid last path, then the credential storage, then replaces the
        /// saved device list with the current devices before writing settings.
        /// </summary>
        private void SaveSettings()
        {
            __settings.SaveSettings(this);

            if (PathHelper.IsValidPath(fileInput.Text))
            {
                __settings.LastCaptureFile = fileInput.Text;
            }

            _storage.Save();
            __settings.DeviceList.Clear();
            __settings.DeviceList.AddRange(_devices.Values);

            __settings.Save();
        }

        /// <summary>
        /// Lookup results arrive off the UI thread; merging is posted there with update true, so
        /// existing entries are refreshed.
        /// </summary>
        private void DeviceLookupComplete(object sender, DeviceLookupEventArgs<NetworkDevice> e)
        {
            this.BeginInvoke(new MethodInvoker(() => { AddDevice(e.Device, true); }));
        }

        public string FileInput
        {
            get { return fileInput.Text; }
            set { fileInput.Text = value; }
        }

        public ushort SelectedPort
        {
            // The editor's range, set in the constructor, guarantees the conversion fits.
            get { return Convert.ToUInt16(PortNumericUpDown.Value); }
            set { PortNumericUpDown.Value = value; }
        }

        /// <summary>
        /// Set by Init when runtime data exists; consumed once by the first matching credential
        /// hint.
        /// </summary>
        private bool _overrideGetCredentialHint = false;
        /// <summary>
        /// Written by the UI thread and read by the polling thread; true while the waiting dialog
        /// is open.
        /// </summary>
        private bool _waitingForNetFlowData;
        /// <summary>
        /// True while a start triggered by the wait, or a capture window's close, is in progress;
        /// makes Application_RuntimeDataChange refuse.
        /// </summary>
        private bool _waitingForUserInput = false;

        /// <summary>
        /// Supplies credentials for a lookup. The runtime device's own credentials are used once,
        /// when the override is armed and the IP matches. Otherwise stored data gives a community
        /// for v1/v2, or eight SNMP v3 fields in a fixed order, with the authentication and privacy
        /// types parsed to enums. No stored data, or an empty set name, leaves the hint unset.
        /// </summary>
        private void GetCredentialHint(object sender, CredentialHintEventArgs<string> e)
        {
            lock (_lockObject)
            {
                if (_overrideGetCredentialHint && NetFlowApplication.RuntimeData.Device.Credentials != null &&
                    e.Device == NetFlowApplication.RuntimeData.Device.IPAddress)
                {
                    e.Credentials = NetFlowApplication.RuntimeData.Device.Credentials;
                    this._overrideGetCredentialHint = false;
                    return;
                }
            }

            DeviceCredentialInfo deviceInfo;
            if (!_storage.GetDeviceData(e.Device, out deviceInfo))
            {
                return;
            }

            if (string.IsNullOrEmpty(deviceInfo.CredentialSet))
            {
                return;
            }

            switch (deviceInfo.SNMPVersion)
            {
                case SNMPVersion.SNMP1:
                case SNMPVersion.SNMP2:
                    e.Credentials = new SNMPCredentialsV2(deviceInfo.CredentialSet);
                    break;
                case SNMPVersion.SNMP3:
                    var credManager = new CredentialManager();
                    var credSets = credManager.GetSNMP3PrivateData(deviceInfo.CredentialSet);
                    // A set since removed in the credentials manager gives no hint.
                    if (credSets == null)
                    {
                        break;
                    }
                    var credentialsV3 = new SNMPCredentialsV3();
                    credentialsV3.UserName = credSets[0];
                    credentialsV3.ContextName = credSets[1];
                    credentialsV3.AuthenticationPassword = credSets[2];
                    credentialsV3.AuthenticationType = EnumHelper.ParseEnum<AuthenticationTypes>(credSets[3]);
                    credentialsV3.AuthenticationKey = credSets[4];
                    credentialsV3.PrivacyPassword = credSets[5];
                    credentialsV3.PrivacyType = EnumHelper.ParseEnum<PrivacyTypes>(credSets[6]);
                    credentialsV3.PrivacyKey = credSets[7];
                    e.Credentials = credentialsV3;
                    break;
            }
        }

        /// <summary>
        /// Stores credentials that a lookup found to work, so later hints reuse them.
        /// </summary>
        private void CredentialsFound(object sender, NewCredentialsEventArgs e)
        {
            _storage.AddDevice(e.Device, e.SNMPVersion, e.CredentialSet);
        }

        private void RecentFileOpened(object sender, EventArgs e)
        {
            Hide();
        }

        /// <summary>
        /// CheckmarkImage is static; disposing it here relies on the form being a single instance.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }

                CheckmarkImage.Dispose();
            }

            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// This method is required for Windows Forms designer support.
        /// Do not change the method contents inside the source code editor. The Forms designer might
        /// not be able to load this method if it was changed manually.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            UltraToolbar ultraToolbar1 = new UltraToolbar("MainMenu");
            var file = new PopupMenuTool("File");
            var edit = new PopupMenuTool("Edit");
            var tools = new PopupMenuTool("Tools");
            var help = new PopupMenuTool("HelpMenu");
            var btnHelpButton = new ButtonTool("Help");
            var appearance15 = new Infragistics.Win.Appearance();
            var popupMenuTool1 = new PopupMenuTool("File");
            var open = new ButtonTool("Open Analysis File");
            var close = new ButtonTool("Close");
            var recent = new PopupMenuTool("Recent");
            var exit = new ButtonTool("Exit");
            var popupMenuTool2 = new PopupMenuTool("Edit");
            var copy = new ButtonTool("Copy");
            var cut = new ButtonTool("Cut");
            var paste = new ButtonTool("Paste");
            var popupMenuTool3 = new PopupMenuTool("Tools");
            var addNFDevice = new ButtonTool("Add NetFlow Device");
            var removeNFDevice = new ButtonTool("Remove NetFlow Device");
            var openNC = new ButtonTool("NetFlow Configurator");
            var openConfigViewer = new ButtonTool("Cisco Config Viewer");
            var ping = new ButtonTool("Ping");
            var portScanner = new ButtonTool("Port Scanner");
            var telnet = new ButtonTool("Telnet");
            var traceroute = new ButtonTool("Traceroute");
            var mappings = new ButtonTool("Application Mappings");
            var snmpCredentials = new ButtonTool("SNMP Credentials");
            var popupMenuTool4 = new PopupMenuTool("HelpMenu");
            var content = new ButtonTool("Content");
            var about = new ButtonTool("About");
            var openFile = new ButtonTool("Open Analysis File");
            var appearance16 = new Infragistics.Win.Appearance();
            var exitMenu = new ButtonTool("Exit");
            var cutMenu = new ButtonTool("Cut");
            var appearance17 = new Infragistics.Win.Appearance();
            var copyMenu = new ButtonTool("Copy");
            var appearance18 = new Infragistics.Win.Appearance();
            var pasteMenu = new ButtonTool("Paste");
            var appearance19 = new Infragistics.Win.Appearance();
            var contentMenu = new ButtonTool("Content");
            var closeMenu = new ButtonTool("Close");
            var btnOpenViewer = new ButtonTool("Cisco Config Viewer");
            var pingMenu = new ButtonTool("Ping");
            var portScannerMenu = new ButtonTool("Port Scanner");
            var telnetMenu = new ButtonTool("Telnet");
            var tracerouteMenu = new ButtonTool("Traceroute");
            var mappingsMenu = new ButtonTool("Application Mappings");
            var appearance20 = new Infragistics.Win.Appearance();
            var btnCredentials = new ButtonTool("SNMP Credentials");
            var appearance26 = new Infragistics.Win.Appearance();
            var mnuAbout = new ButtonTool("About");
            var mnuRecent = new PopupMenuTool("Recent");
            var mnuAddNFDevice = new ButtonTool("Add NetFlow Device");
            var appearance21 = new Infragistics.Win.Appearance();
            var mnuRemoveNFDevice = new ButtonTool("Remove NetFlow Device");
            var appearance22 = new Infragistics.Win.Appearance();
            var popupMenuTool5 = new PopupMenuTool("DeviceGridContextMenu");
            var mnuAddNFDeviceCon = new ButtonTool("Add NetFlow Device");
            var mnuRemoveNFDeviceCon = new ButtonTool("Remove NetFlow Device");
            var mnuNCon = new ButtonTool("NetFlow Configurator");
            var appearance1 = new Infragistics.Win.Appearance();
            var appearance2 = new Infragistics.Win.Appearance();
            var appearance4 = new Infragistics.Win.Appearance();
            var appearance5 = new Infragistics.Win.Appearance();
            var appearance6 = new Infragistics.Win.Appearance();
            var appearance7 = new Infragistics.Win.Appearance();
            var appearance8 = new Infragistics.Win.Appearance();
            var appearance9 = new Infragistics.Win.Appearance();
            var appearance10 = new Infragistics.Win.Appearance();
            var appearance11 = new Infragistics.Win.Appearance();
            var appearance12 = new Infragistics.Win.Appearance();
            UltraToolTipInfo ultraToolTipInfo1 = new UltraToolTipInfo("Add NetFlow Device", ToolTipImage.Default, null, DefaultableBoolean.Default);
            var appearance13 = new Infragistics.Win.Appearance();
            var appearance14 = new Infragistics.Win.Appearance();
            UltraToolTipInfo ultraToolTipInfo2 = new UltraToolTipInfo("Delete selected device", ToolTipImage.Default, null, DefaultableBoolean.Default);
            var appearance23 = new Infragistics.Win.Appearance();
            UltraToolTipInfo ultraToolTipInfo3 = new UltraToolTipInfo("Change credentials of selected device", ToolTipImage.Default, null, DefaultableBoolean.Default);
            UltraStatusPanel statusPanel = new UltraStatusPanel();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ConfigurationForm));
            this.ToolbarsManager = new UltraToolbarsManager(this.components);
            this.MonitorUltraGrid = new UltraGrid();
            this.MainFillPanel = new System.Windows.Forms.Panel();
            this.StartAnalysisButton = new System.Windows.Forms.Button();
            this.MainPanel = new Infragistics.Win.Misc.UltraGroupBox();
            this.PortNumericUpDown = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.fileInput = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.AddButton = new Infragistics.Win.Misc.UltraButton();
            this.OpenButton = new Infragistics.Win.Misc.UltraButton();
            this.RemoveButton = new Infragistics.Win.Misc.UltraButton();
            this.CaptureFileLabel = new System.Windows.Forms.Label();
            this.ApplyButton = new System.Windows.Forms.Button();
            this.ChangeCredentialsButton = new Infragistics.Win.Misc.UltraButton();
            this.DefaultPortLabel = new System.Windows.Forms.Label();
            this.ListenOnPortLabel = new System.Windows.Forms.Label();
            this.ultraGroupBox1 = new Infragistics.Win.Misc.UltraGroupBox();
            this._Configuration_window_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._Configuration_window_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._Configuration_window_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._Configuration_window_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this.MainImageList = new System.Windows.Forms.ImageList(this.components);
            this.MainTimer = new System.Windows.Forms.Timer(this.components);
            this.StatusBar = new Infragistics.Win.UltraWinStatusBar.UltraStatusBar();
            this.ToolTipManager = new Infragistics.Win.UltraWinToolTip.UltraToolTipManager(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.ToolbarsManager)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.MonitorUltraGrid)).BeginInit();
            this.MainFillPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.MainPanel)).BeginInit();
            this.MainPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PortNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).BeginInit();
            this.ultraGroupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // ToolbarsManager
            // 
            this.ToolbarsManager.DesignerFlags = 1;
            this.ToolbarsManager.DockWithinContainer = this;
            this.ToolbarsManager.DockWithinContainerBaseType = typeof(Form);
            this.ToolbarsManager.ShowFullMenusDelay = 500;
            this.ToolbarsManager.Style = ToolbarStyle.Office2003;
            ultraToolbar1.DockedColumn = 0;
            ultraToolbar1.DockedRow = 0;
            ultraToolbar1.FloatingLocation = new System.Drawing.Point(151, 237);
            ultraToolbar1.FloatingSize = new System.Drawing.Size(285, 20);
            ultraToolbar1.IsMainMenuBar = true;
            ultraToolbar1.NonInheritedTools.AddRange(new ToolBase[] {
            file,
            edit,
            tools,
            help});
            ultraToolbar1.Settings.AllowFloating = DefaultableBoolean.False;
            ultraToolbar1.Text = "MainMenu";
            this.ToolbarsManager.Toolbars.AddRange(new UltraToolbar[] {
            ultraToolbar1});
            appearance15.Image = resources.GetObject("appearance15.Image");
            btnHelpButton.SharedProps.AppearancesSmall.Appearance = appearance15;
            btnHelpButton.SharedProps.Caption = "Help button";
            btnHelpButton.SharedProps.DisplayStyle = ToolDisplayStyle.ImageOnlyOnToolbars;
            popupMenuTool1.Settings.IsSideStripVisible = DefaultableBoolean.False;
            popupMenuTool1.SharedProps.Caption = "File";
            recent.InstanceProps.IsFirstInGroup = true;
            exit.InstanceProps.IsFirstInGroup = true;
            popupMenuTool1.Tools.AddRange(new ToolBase[] {
            open,
            close,
            recent,
            exit});
            popupMenuTool2.SharedProps.Caption = "Edit";
            popupMenuTool2.Tools.AddRange(new ToolBase[] {
            copy,
            cut,
            paste});
            popupMenuTool3.DropDownArrowStyle = DropDownArrowStyle.Default;
            popupMenuTool3.SharedProps.Caption = "Tools";
            openNC.InstanceProps.IsFirstInGroup = true;
            mappings.InstanceProps.IsFirstInGroup = true;
            popupMenuTool3.Tools.AddRange(new ToolBase[] {
            addNFDevice,
            removeNFDevice,
            openNC,
            openConfigViewer,
            ping,
            portScanner,
            telnet,
            traceroute,
            mappings,
            snmpCredentials});
            popupMenuTool4.SharedProps.Caption = "Help";
            content.InstanceProps.IsFirstInGroup = true;
            about.InstanceProps.IsFirstInGroup = true;
            popupMenuTool4.Tools.AddRange(new ToolBase[] {
            content,
            about});
            appearance16.Image = resources.GetObject("appearance16.Image");
            openFile.SharedProps.AppearancesSmall.Appearance = appearance16;
            openFile.SharedProps.Caption = "&Open Flow Capture...";
            openFile.SharedProps.DisplayStyle = ToolDisplayStyle.ImageAndText;
            openFile.SharedProps.Shortcut = System.Windows.Forms.Shortcut.CtrlO;
            exitMenu.SharedProps.Caption = "&Exit";
            exitMenu.SharedProps.Shortcut = System.Windows.Forms.Shortcut.AltF4;
            appearance17.Image = resources.GetObject("appearance17.Image");
            cutMenu.SharedProps.AppearancesSmall.Appearance = appearance17;
            cutMenu.SharedProps.Caption = "Cu&t";
            cutMenu.SharedProps.DisplayStyle = ToolDisplayStyle.ImageAndText;
            cutMenu.SharedProps.Shortcut = System.Windows.Forms.Shortcut.CtrlX;
            appearance18.Image = resources.GetObject("appearance18.Image");
            copyMenu.SharedProps.AppearancesSmall.Appearance = appearance18;
            copyMenu.SharedProps.Caption = "&Copy";
            copyMenu.SharedProps.DisplayStyle = ToolDisplayStyle.ImageAndText;
            copyMenu.SharedProps.Shortcut = System.Windows.Forms.Shortcut.CtrlC;
            appearance19.Image = resources.GetObject("appearance19.Image");
            pasteMenu.SharedProps.AppearancesSmall.Appearance = appearance19;
            pasteMenu.SharedProps.Caption = "&Paste";
            pasteMenu.SharedProps.DisplayStyle = ToolDisplayStyle.ImageAndText;
            pasteMenu.SharedProps.Shortcut = System.Windows.Forms.Shortcut.CtrlV;
            contentMenu.SharedProps.Caption = "&Content...";
            closeMenu.SharedProps.Caption = "&Close";
            btnOpenViewer.SharedProps.Caption = "&Cisco Config Viewer";
            pingMenu.SharedProps.Caption = "&Ping";
            portScannerMenu.SharedProps.Caption = "Port Sca&nner";
            telnetMenu.SharedProps.Caption = "&Telnet";
            tracerouteMenu.SharedProps.Caption = "T&raceroute";
            appearance20.Image = resources.GetObject("appearance20.Image");
            mappingsMenu.SharedProps.AppearancesSmall.Appearance = appearance20;
            mappingsMenu.SharedProps.Caption = "Application &Mappings...";
            mappingsMenu.SharedProps.DisplayStyle = ToolDisplayStyle.ImageAndText;
            appearance26.Image = Properties.Resources.Keys;
            btnCredentials.SharedProps.AppearancesSmall.Appearance = appearance26;
            btnCredentials.SharedProps.Caption = "&SNMP Credentials";
            btnCredentials.SharedProps.DisplayStyle = ToolDisplayStyle.ImageAndText;
            mnuAbout.SharedProps.Caption = "&About Netflow Realtime...";
            mnuRecent.SharedProps.Caption = "&Recent";
            appearance21.Image = Properties.Resources.AddNewMappingTr;
            mnuAddNFDevice.SharedProps.AppearancesSmall.Appearance = appearance21;
            mnuAddNFDevice.SharedProps.Caption = "&Add NetFlow Device...";
            appearance22.Image = Properties.Resources.DeleteTr;
            mnuRemoveNFDevice.SharedProps.AppearancesSmall.Appearance = appearance22;
            mnuRemoveNFDevice.SharedProps.Caption = "R&emove NetFlow Device...";
            popupMenuTool5.SharedProps.Caption = "DeviceGridContextMenu";
            popupMenuTool5.SharedProps.ShowInCustomizer = false;
            popupMenuTool5.Tools.AddRange(new ToolBase[] {
            mnuAddNFDeviceCon,
            mnuRemoveNFDeviceCon});
            mnuNCon.SharedProps.Caption = "NetFlow Configurator";
            mnuNCon.SharedProps.DisplayStyle = ToolDisplayStyle.TextOnlyAlways;
            this.ToolbarsManager.Tools.AddRange(new ToolBase[] {
            btnHelpButton,
            popupMenuTool1,
            popupMenuTool2,
            popupMenuTool3,
            popupMenuTool4,
            openFile,
            exitMenu,
            cutMenu,
            copyMenu,
            pasteMenu,
            contentMenu,
            closeMenu,
            btnOpenViewer,
            pingMenu,
            portScannerMenu,
            telnetMenu,
            tracerouteMenu,
            mappingsMenu,
            btnCredentials,
            mnuAbout,
            mnuRecent,
            mnuAddNFDevice,
            mnuRemoveNFDevice,
            popupMenuTool5,
            mnuNCon});
            this.ToolbarsManager.ToolClick += new ToolClickEventHandler(this.ToolbarsManager_ToolClick);
            this.ToolbarsManager.BeforeToolDropdown += ToolbarsManager_BeforeToolDropdown;
            this.MonitorUltraGrid.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.ToolbarsManager.SetContextMenuUltra(this.MonitorUltraGrid, "DeviceGridContextMenu");
            // 
            // MonitorUltraGrid
            // 
            appearance1.BackColor = System.Drawing.SystemColors.Window;
            appearance1.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            this.MonitorUltraGrid.DisplayLayout.Appearance = appearance1;
            this.MonitorUltraGrid.DisplayLayout.AutoFitStyle = AutoFitStyle.ResizeAllColumns;
            this.MonitorUltraGrid.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            this.MonitorUltraGrid.DisplayLayout.CaptionVisible = DefaultableBoolean.False;
            appearance2.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance2.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance2.BackGradientStyle = GradientStyle.Vertical;
            appearance2.BorderColor = System.Drawing.SystemColors.Window;
            this.MonitorUltraGrid.DisplayLayout.GroupByBox.Appearance = appearance2;
            appearance4.ForeColor = System.Drawing.SystemColors.GrayText;
            this.MonitorUltraGrid.DisplayLayout.GroupByBox.BandLabelAppearance = appearance4;
            this.MonitorUltraGrid.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            appearance5.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance5.BackColor2 = System.Drawing.SystemColors.Control;
            appearance5.BackGradientStyle = GradientStyle.Horizontal;
            appearance5.ForeColor = System.Drawing.SystemColors.GrayText;
            this.MonitorUltraGrid.DisplayLayout.GroupByBox.PromptAppearance = appearance5;
            this.MonitorUltraGrid.DisplayLayout.MaxColScrollRegions = 1;
            this.MonitorUltraGrid.DisplayLayout.MaxRowScrollRegions = 1;
            appearance6.BackColor = System.Drawing.SystemColors.Window;
            appearance6.ForeColor = System.Drawing.SystemColors.ControlText;
            this.MonitorUltraGrid.DisplayLayout.Override.ActiveCellAppearance = appearance6;
            appearance7.BackColor = System.Drawing.SystemColors.Highlight;
            appearance7.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.MonitorUltraGrid.DisplayLayout.Override.ActiveRowAppearance = appearance7;
            this.MonitorUltraGrid.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.MonitorUltraGrid.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance8.BackColor = System.Drawing.SystemColors.Window;
            this.MonitorUltraGrid.DisplayLayout.Override.CardAreaAppearance = appearance8;
            appearance9.BorderColor = System.Drawing.Color.Transparent;
            appearance9.TextTrimming = TextTrimming.EllipsisCharacter;
            this.MonitorUltraGrid.DisplayLayout.Override.CellAppearance = appearance9;
            this.MonitorUltraGrid.DisplayLayout.Override.CellClickAction = CellClickAction.RowSelect;
            this.MonitorUltraGrid.DisplayLayout.Override.CellPadding = 0;
            this.MonitorUltraGrid.DisplayLayout.Override.HeaderClickAction = HeaderClickAction.SortMulti;
            this.MonitorUltraGrid.DisplayLayout.Override.HeaderStyle = HeaderStyle.WindowsXPCommand;
            appearance10.BackColor = System.Drawing.SystemColors.Window;
            appearance10.BorderColor = System.Drawing.Color.White;
            this.MonitorUltraGrid.DisplayLayout.Override.RowAppearance = appearance10;
            this.MonitorUltraGrid.DisplayLayout.Override.RowSelectors = DefaultableBoolean.False;
            this.MonitorUltraGrid.DisplayLayout.Override.SelectTypeRow = SelectType.Single;
            appearance11.BackColor = System.Drawing.SystemColors.ControlLight;
            this.MonitorUltraGrid.DisplayLayout.Override.TemplateAddRowAppearance = appearance11;
            this.MonitorUltraGrid.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.MonitorUltraGrid.DisplayLayout.ScrollStyle = ScrollStyle.Immediate;
            this.MonitorUltraGrid.DisplayLayout.ViewStyleBand = ViewStyleBand.OutlookGroupBy;
            this.MonitorUltraGrid.Location = new System.Drawing.Point(5, 5);
            this.MonitorUltraGrid.Name = "MonitorUltraGrid";
            this.MonitorUltraGrid.Size = new System.Drawing.Size(499, 179);
            this.MonitorUltraGrid.TabIndex = 0;
            this.MonitorUltraGrid.UpdateMode = UpdateMode.OnRowChange;
            this.MonitorUltraGrid.InitializeRow += new InitializeRowEventHandler(this.MonitorUltraGrid_InitializeRow);
            this.MonitorUltraGrid.AfterSelectChange += new AfterSelectChangeEventHandler(this.MonitorUltraGrid_AfterSelectChange);
            this.MonitorUltraGrid.InitializeLayout += new InitializeLayoutEventHandler(this.MonitorUltraGrid_InitializeLayout);
            this.MonitorUltraGrid.InitializeGroupByRow += MonitorUltraGrid_InitializeGroupByRow;
            // 
            // MainFillPanel
            // 
            this.MainFillPanel.BackColor = System.Drawing.SystemColors.Window;
            this.MainFillPanel.Controls.Add(this.StartAnalysisButton);
            this.MainFillPanel.Controls.Add(this.MainPanel);
            this.MainFillPanel.Cursor = System.Windows.Forms.Cursors.Default;
            this.MainFillPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.MainFillPanel.Location = new System.Drawing.Point(0, 22);
            this.MainFillPanel.Name = "MainFillPanel";
            this.MainFillPanel.Size = new System.Drawing.Size(542, 378);
            this.MainFillPanel.TabIndex = 0;
            // 
            // StartAnalysisButton
            // 
            this.StartAnalysisButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.StartAnalysisButton.Location = new System.Drawing.Point(415, 344);
            this.StartAnalysisButton.Name = "StartAnalysisButton";
            this.StartAnalysisButton.Size = new System.Drawing.Size(118, 25);
            this.StartAnalysisButton.TabIndex = 1;
            this.StartAnalysisButton.Text = " Start Flow Capture";
            this.StartAnalysisButton.UseVisualStyleBackColor = true;
            this.StartAnalysisButton.Click += new System.EventHandler(this.StartAnalysisButton_Click);
            // 
            // MainPanel
            // 
            this.MainPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right));
            this.MainPanel.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.Rectangular3D;
            this.MainPanel.Controls.Add(this.PortNumericUpDown);
            this.MainPanel.Controls.Add(this.fileInput);
            this.MainPanel.Controls.Add(this.label1);
            this.MainPanel.Controls.Add(this.AddButton);
            this.MainPanel.Controls.Add(this.OpenButton);
            this.MainPanel.Controls.Add(this.RemoveButton);
            this.MainPanel.Controls.Add(this.CaptureFileLabel);
            this.MainPanel.Controls.Add(this.ApplyButton);
            this.MainPanel.Controls.Add(this.ChangeCredentialsButton);
            this.MainPanel.Controls.Add(this.DefaultPortLabel);
            this.MainPanel.Controls.Add(this.ListenOnPortLabel);
            this.MainPanel.Controls.Add(this.ultraGroupBox1);
            this.MainPanel.Location = new System.Drawing.Point(8, 6);
            this.MainPanel.Margin = new System.Windows.Forms.Padding(3, 3, 3, 15);
            this.MainPanel.MinimumSize = new System.Drawing.Size(250, 200);
            this.MainPanel.Name = "MainPanel";
            this.MainPanel.Size = new System.Drawing.Size(525, 330);
            this.MainPanel.TabIndex = 0;
            // 
            // PortNumericUpDown
            // 
            this.PortNumericUpDown.AlwaysInEditMode = true;
            this.PortNumericUpDown.DataBindings.Add(new System.Windows.Forms.Binding("Value", global::ValteMex.NetFlowRealtime.UI.Properties.Settings.Default, "NetFlowPort", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.PortNumericUpDown.Location = new System.Drawing.Point(90, 7);
            this.PortNumericUpDown.MinValue = 0;
            this.PortNumericUpDown.Name = "PortNumericUpDown";
            this.PortNumericUpDown.PromptChar = ' ';
            this.PortNumericUpDown.Size = new System.Drawing.Size(66, 22);
            this.PortNumericUpDown.SpinButtonDisplayStyle = Infragistics.Win.ButtonDisplayStyle.OnMouseEnter;
            this.PortNumericUpDown.TabIndex = 12;
            this.PortNumericUpDown.Value = global::ValteMex.NetFlowRealtime.UI.Properties.Settings.Default.NetFlowPort;
            this.PortNumericUpDown.ValueChanged += new System.EventHandler(this.PortNumericUpDown_ValueChanged);
            // 
            // fileInput
            // 
            this.fileInput.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.fileInput.Location = new System.Drawing.Point(10, 293);
            this.fileInput.MinimumSize = new System.Drawing.Size(120, 20);
            this.fileInput.Name = "fileInput";
            this.fileInput.Size = new System.Drawing.Size(484, 21);
            this.fileInput.TabIndex = 10;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(11, 50);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(167, 22);
            this.label1.TabIndex = 4;
            this.label1.Text = "Select an interface to analyze:";
            this.label1.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // AddButton
            // 
            this.AddButton.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            appearance12.Image = Properties.Resources.AddNewMappingTr;
            appearance12.ImageHAlign = Infragistics.Win.HAlign.Center;
            appearance12.ImageVAlign = Infragistics.Win.VAlign.Middle;
            this.AddButton.Appearance = appearance12;
            this.AddButton.ButtonStyle = Infragistics.Win.UIElementButtonStyle.FlatBorderless;
            this.AddButton.Location = new System.Drawing.Point(434, 50);
            this.AddButton.Name = "AddButton";
            this.AddButton.Size = new System.Drawing.Size(29, 24);
            this.AddButton.TabIndex = 6;
            ultraToolTipInfo1.ToolTipText = "Add NetFlow Device";
            this.ToolTipManager.SetUltraToolTip(this.AddButton, ultraToolTipInfo1);
            this.AddButton.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            this.AddButton.Click += new System.EventHandler(this.AddButton_ClickEvent);
            // 
            // OpenButton
            // 
            this.OpenButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            appearance13.Image = Properties.Resources.Browse;
            appearance13.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Stretched;
            this.OpenButton.Appearance = appearance13;
            this.OpenButton.ButtonStyle = Infragistics.Win.UIElementButtonStyle.FlatBorderless;
            this.OpenButton.Location = new System.Drawing.Point(498, 291);
            this.OpenButton.Name = "OpenButton";
            this.OpenButton.Size = new System.Drawing.Size(24, 24);
            this.OpenButton.TabIndex = 11;
            this.OpenButton.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            this.OpenButton.Click += new System.EventHandler(this.OpenButton_ClickEvent);
            // 
            // RemoveButton
            // 
            this.RemoveButton.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            appearance14.Image = Properties.Resources.DeleteTr;
            appearance14.ImageHAlign = Infragistics.Win.HAlign.Center;
            appearance14.ImageVAlign = Infragistics.Win.VAlign.Middle;
            this.RemoveButton.Appearance = appearance14;
            this.RemoveButton.ButtonStyle = Infragistics.Win.UIElementButtonStyle.FlatBorderless;
            this.RemoveButton.Location = new System.Drawing.Point(463, 50);
            this.RemoveButton.Name = "RemoveButton";
            this.RemoveButton.Size = new System.Drawing.Size(24, 24);
            this.RemoveButton.TabIndex = 7;
            ultraToolTipInfo2.ToolTipText = "Delete selected device";
            this.ToolTipManager.SetUltraToolTip(this.RemoveButton, ultraToolTipInfo2);
            this.RemoveButton.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            this.RemoveButton.Click += new System.EventHandler(this.RemoveButton_ClickEvent);
            // 
            // CaptureFileLabel
            // 
            this.CaptureFileLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.CaptureFileLabel.Location = new System.Drawing.Point(10, 278);
            this.CaptureFileLabel.Size = new System.Drawing.Size(67, 13);
            this.CaptureFileLabel.AutoSize = true;
            this.CaptureFileLabel.Name = "CaptureFileLabel";
            this.CaptureFileLabel.TabIndex = 9;
            this.CaptureFileLabel.Text = "Capture file:";
            // 
            // ApplyButton
            // 
            this.ApplyButton.Enabled = false;
            this.ApplyButton.Location = new System.Drawing.Point(162, 6);
            this.ApplyButton.Name = "ApplyButton";
            this.ApplyButton.Size = new System.Drawing.Size(75, 23);
            this.ApplyButton.TabIndex = 2;
            this.ApplyButton.Text = "Apply";
            this.ApplyButton.UseVisualStyleBackColor = true;
            this.ApplyButton.Click += new System.EventHandler(this.ApplyButton_Click);
            // 
            // ChangeCredentialsButton
            // 
            this.ChangeCredentialsButton.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            appearance23.Image = Properties.Resources.Keys;
            appearance23.ImageHAlign = Infragistics.Win.HAlign.Center;
            appearance23.ImageVAlign = Infragistics.Win.VAlign.Middle;
            this.ChangeCredentialsButton.Appearance = appearance23;
            this.ChangeCredentialsButton.ButtonStyle = Infragistics.Win.UIElementButtonStyle.FlatBorderless;
            this.ChangeCredentialsButton.Location = new System.Drawing.Point(487, 50);
            this.ChangeCredentialsButton.Name = "ChangeCredentialsButton";
            this.ChangeCredentialsButton.Size = new System.Drawing.Size(24, 24);
            this.ChangeCredentialsButton.TabIndex = 8;
            ultraToolTipInfo3.ToolTipText = "Change credentials of selected device";
            this.ToolTipManager.SetUltraToolTip(this.ChangeCredentialsButton, ultraToolTipInfo3);
            this.ChangeCredentialsButton.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            this.ChangeCredentialsButton.Click += new System.EventHandler(this.ChangeCredentialsButton_ClickEvent);
            // 
            // DefaultPortLabel
            // 
            this.DefaultPortLabel.AutoSize = true;
            this.DefaultPortLabel.Location = new System.Drawing.Point(87, 31);
            this.DefaultPortLabel.Name = "DefaultPortLabel";
            this.DefaultPortLabel.Size = new System.Drawing.Size(104, 13);
            this.DefaultPortLabel.TabIndex = 3;
            this.DefaultPortLabel.Text = "(Default port: 2055)";
            // 
            // ListenOnPortLabel
            // 
            this.ListenOnPortLabel.AutoSize = true;
            this.ListenOnPortLabel.Location = new System.Drawing.Point(10, 11);
            this.ListenOnPortLabel.Name = "ListenOnPortLabel";
            this.ListenOnPortLabel.Size = new System.Drawing.Size(77, 13);
            this.ListenOnPortLabel.TabIndex = 0;
            this.ListenOnPortLabel.Text = "Listen on port:";
            // 
            // ultraGroupBox1
            // 
            this.ultraGroupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.ultraGroupBox1.Controls.Add(this.MonitorUltraGrid);
            this.ultraGroupBox1.Location = new System.Drawing.Point(8, 75);
            this.ultraGroupBox1.Name = "ultraGroupBox1";
            this.ultraGroupBox1.Size = new System.Drawing.Size(509, 190);
            this.ultraGroupBox1.TabIndex = 5;
            // 
            // _Configuration_window_Toolbars_Dock_Area_Left
            // 
            this._Configuration_window_Toolbars_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._Configuration_window_Toolbars_Dock_Area_Left.BackColor = System.Drawing.SystemColors.Control;
            this._Configuration_window_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
            this._Configuration_window_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
            this._Configuration_window_Toolbars_Dock_Area_Left.Location = new System.Drawing.Point(0, 22);
            this._Configuration_window_Toolbars_Dock_Area_Left.Name = "_Configuration_window_Toolbars_Dock_Area_Left";
            this._Configuration_window_Toolbars_Dock_Area_Left.Size = new System.Drawing.Size(0, 378);
            this._Configuration_window_Toolbars_Dock_Area_Left.ToolbarsManager = this.ToolbarsManager;
            // 
            // _Configuration_window_Toolbars_Dock_Area_Right
            // 
            this._Configuration_window_Toolbars_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._Configuration_window_Toolbars_Dock_Area_Right.BackColor = System.Drawing.SystemColors.Control;
            this._Configuration_window_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
            this._Configuration_window_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
            this._Configuration_window_Toolbars_Dock_Area_Right.Location = new System.Drawing.Point(542, 22);
            this._Configuration_window_Toolbars_Dock_Area_Right.Name = "_Configuration_window_Toolbars_Dock_Area_Right";
            this._Configuration_window_Toolbars_Dock_Area_Right.Size = new System.Drawing.Size(0, 378);
            this._Configuration_window_Toolbars_Dock_Area_Right.ToolbarsManager = this.ToolbarsManager;
            // 
            // _Configuration_window_Toolbars_Dock_Area_Top
            // 
            this._Configuration_window_Toolbars_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._Configuration_window_Toolbars_Dock_Area_Top.BackColor = System.Drawing.SystemColors.Control;
            this._Configuration_window_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
            this._Configuration_window_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
            this._Configuration_window_Toolbars_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
            this._Configuration_window_Toolbars_Dock_Area_Top.Name = "_Configuration_window_Toolbars_Dock_Area_Top";
            this._Configuration_window_Toolbars_Dock_Area_Top.Size = new System.Drawing.Size(542, 22);
            this._Configuration_window_Toolbars_Dock_Area_Top.ToolbarsManager = this.ToolbarsManager;
            // 
            // _Configuration_window_Toolbars_Dock_Area_Bottom
            // 
            this._Configuration_window_Toolbars_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._Configuration_window_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.SystemColors.Control;
            this._Configuration_window_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
            this._Configuration_window_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
            this._Configuration_window_Toolbars_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 400);
            this._Configuration_window_Toolbars_Dock_Area_Bottom.Name = "_Configuration_window_Toolbars_Dock_Area_Bottom";
            this._Configuration_window_Toolbars_Dock_Area_Bottom.Size = new System.Drawing.Size(542, 0);
            this._Configuration_window_Toolbars_Dock_Area_Bottom.ToolbarsManager = this.ToolbarsManager;
            // 
            // MainImageList
            // 
            this.MainImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("MainImageList.ImageStream")));
            this.MainImageList.TransparentColor = System.Drawing.Color.Transparent;
            this.MainImageList.Images.SetKeyName(0, "dev1.bmp");
            this.MainImageList.Images.SetKeyName(1, "dev2.bmp");
            this.MainImageList.Images.SetKeyName(2, "3d.bmp");
            this.MainImageList.Images.SetKeyName(3, "3dnext.bmp");
            this.MainImageList.Images.SetKeyName(4, "3dprev.bmp");
            this.MainImageList.Images.SetKeyName(5, "add.bmp");
            this.MainImageList.Images.SetKeyName(6, "delete.bmp");
            this.MainImageList.Images.SetKeyName(7, "galochka.bmp");
            this.MainImageList.Images.SetKeyName(8, "lock.bmp");
            this.MainImageList.Images.SetKeyName(9, "galochka_none.bmp");
            // 
            // MainTimer
            // 
            this.MainTimer.Enabled = true;
            this.MainTimer.Interval = 3000;
            this.MainTimer.Tick += new System.EventHandler(this.MainTimer_Tick);
            // 
            // StatusBar
            // 
            this.StatusBar.Location = new System.Drawing.Point(0, 400);
            this.StatusBar.Name = "StatusBar";
            statusPanel.SizingMode = Infragistics.Win.UltraWinStatusBar.PanelSizingMode.Spring;
            this.StatusBar.Panels.AddRange(new Infragistics.Win.UltraWinStatusBar.UltraStatusPanel[] {statusPanel});
            this.StatusBar.Size = new System.Drawing.Size(542, 23);
            this.StatusBar.TabIndex = 1;
            this.ToolTipManager.ContainingControl = this;
            this.ToolTipManager.DisplayStyle = Infragistics.Win.ToolTipDisplayStyle.WindowsXP;
            // 
            // ConfigurationForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(542, 423);
            this.Controls.Add(this.MainFillPanel);
            this.Controls.Add(this._Configuration_window_Toolbars_Dock_Area_Left);
            this.Controls.Add(this._Configuration_window_Toolbars_Dock_Area_Right);
            this.Controls.Add(this._Configuration_window_Toolbars_Dock_Area_Top);
            this.Controls.Add(this._Configuration_window_Toolbars_Dock_Area_Bottom);
            this.Controls.Add(this.StatusBar);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(550, 450);
            this.Name = "ConfigurationForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "NetFlow Realtime";
            ((System.ComponentModel.ISupportInitialize)(this.ToolbarsManager)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.MonitorUltraGrid)).EndInit();
            this.MainFillPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.MainPanel)).EndInit();
            this.MainPanel.ResumeLayout(false);
            this.MainPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PortNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).EndInit();
            this.ultraGroupBox1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        #region Windows Form Designer generated fields

        /// <summary>
        /// Container owning designer components such as the timer and tooltips, disposed in
        /// Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Owns the menus; tool keys set here are the strings matched in ToolbarsManager_ToolClick
        /// and in CredentialsButtonsVisibility.
        /// </summary>
        private UltraToolbarsManager ToolbarsManager;
        private System.Windows.Forms.Panel MainFillPanel;
        private UltraToolbarsDockArea _Configuration_window_Toolbars_Dock_Area_Left;
        private UltraToolbarsDockArea _Configuration_window_Toolbars_Dock_Area_Right;
        private UltraToolbarsDockArea _Configuration_window_Toolbars_Dock_Area_Top;
        private UltraToolbarsDockArea _Configuration_window_Toolbars_Dock_Area_Bottom;
        private System.Windows.Forms.Label ListenOnPortLabel;
        /// <summary>
        /// Starts disabled; PortNumericUpDown_ValueChanged enables it and ApplyButton_Click
        /// disables it again.
        /// </summary>
        private System.Windows.Forms.Button ApplyButton;
        private System.Windows.Forms.Label DefaultPortLabel;
        private System.Windows.Forms.Label label1;
        /// <summary>
        /// Single row selection. Rows are grouped by device in MonitorUltraGrid_InitializeLayout,
        /// and the device group context menu is attached to this grid.
        /// </summary>
        private UltraGrid MonitorUltraGrid;
        private System.Windows.Forms.Label CaptureFileLabel;
        /// <summary>
        /// Capture path, used by StartAnalysis and saved by SaveSettings when valid.
        /// </summary>
        private System.Windows.Forms.TextBox fileInput;
        private System.Windows.Forms.Button StartAnalysisButton;
        private System.Windows.Forms.ImageList MainImageList;
        /// <summary>
        /// Enabled from construction with a 3000 ms interval; drives MainTimer_Tick.
        /// </summary>
        private System.Windows.Forms.Timer MainTimer;
        private Infragistics.Win.UltraWinStatusBar.UltraStatusBar StatusBar;
        private Infragistics.Win.Misc.UltraGroupBox MainPanel;
        private Infragistics.Win.Misc.UltraButton ChangeCredentialsButton;
        private Infragistics.Win.Misc.UltraButton AddButton;
        private Infragistics.Win.Misc.UltraButton RemoveButton;
        private Infragistics.Win.Misc.UltraButton OpenButton;
        private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox1;
        /// <summary>
        /// Data-bound to Settings.Default.NetFlowPort with updates on each property change, so the
        /// setting follows the editor.
        /// </summary>
        private Infragistics.Win.UltraWinEditors.UltraNumericEditor PortNumericUpDown;
        private UltraToolTipManager ToolTipManager;

        #endregion
    }
}
