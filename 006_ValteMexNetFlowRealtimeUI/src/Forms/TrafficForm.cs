/*
 * Shows NetFlow traffic for one interface as an inbound and an outbound chart beside a category
 * tree, with data supplied by an INetFlowViewStrategy. The constructor builds two DataControllers,
 * one per direction, each with its own query service on the same interface index. Selecting a node
 * or changing Display or Period pushes the node's category and value, the display limit and the
 * time window into both controllers, then refreshes them. Toolbar clicks and value changes are
 * handled by tool key, then re-raised as events. Settings live in one static object, loaded in
 * OnLoad and saved in OnClosed.
 */
namespace ValteMex.NetFlowRealtime.UI.Forms
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.IO;
    using System.Windows.Forms;
    using ValteMex.CredentialSetManager;
    using Infragistics.Shared;
    using Infragistics.Win.UltraWinToolbars;
    using Infragistics.Win.UltraWinTree;
    using ValteMex.Common.Utility;
    using ValteMex.Logging;
    using ValteMex.NetFlow.Core;
    using ValteMex.NetFlow.Core.NetFlowProcessing;
    using ValteMex.NetFlow.Processing;
    using ValteMex.NetFlowRealtime.UI.Reports;
    using ValteMex.NetFlowRealtime.UI.Properties;
    using ValteMex.NetFlowRealtime.UI.Resources;


    /// <summary>
    /// Implements INetFlowView so the strategy can show capture or date controls, bound the time
    /// pickers, write status text and ask for a refresh; the strategy receives this form in OnLoad.
    /// </summary>
    internal class TrafficForm : Form, INetFlowView
    {
        /// <summary>
        /// performs initialization work before any componenets of the form is loaded on the screen.
        /// </summary>
        /// <seealso cref="InitializeComponent"/>
        public TrafficForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// performs initialization work before any componenets of the form is loaded on the screen.
        /// </summary>
        /// <param name="strategy">One of the strategy classes used to obtain the input source</param>
        /// <seealso cref="InitializeComponent"/>
        public TrafficForm(INetFlowViewStrategy strategy)
            : this()
        {
            // Runs after this() has built the designer controls, so controlTrafficIn,
            // controlTrafficOut and the toolbar tools used below already exist.
            _strategy = strategy;
            // Inbound is added first and outbound second, which is the order callers of
            // TrafficViews see.
            mTrafficViews = new List<ControlTraffic.ITrafficControlView>();
            mTrafficViews.Add(controlTrafficIn);
            mTrafficViews.Add(controlTrafficOut);

            mNetFlowStore = strategy.NetFlowDataStore;
            // This one registry instance is shared by the category tree, the ports display filter,
            // MapPort and the application mappings dialog.
            mServiceRegistry = new ServiceRegistry(mNetFlowStore);
            _categoryViewTree.Initialize(mServiceRegistry);

            // Must follow the store assignment, because the controllers take their query services
            // from mNetFlowStore.
            InitializeDataControllers(strategy.InterfaceIndex);

            // Needs mServiceRegistry, which the ports filter is built on.
            CreateFilters();
            // Added here and removed in OnClosed, so TrafficForms lists a form from construction
            // until it closes.
            _openForms.Add(this);

            _menuHelper = new RecentFilesMenuHelper(ToolbarsManager.Tools["Recent"] as PopupMenuTool);
        }

        #region Properties

        /// <summary>
        /// Gets the NetFlow core store.
        /// </summary>
        /// <value>The net flow data store.</value>
        public INetFlowDataStore NetFlowDataStore
        {
            get { return mNetFlowStore; }
        }

        /// <summary>
        /// AsReadOnly wraps the static list: callers can enumerate it but not change it, and it
        /// tracks forms as they open and close.
        /// </summary>
        public static IList<TrafficForm> TrafficForms
        {
            get { return _openForms.AsReadOnly(); }
        }

        /// <summary>
        /// Gets the minimum date of the capture period.
        /// </summary>
        /// <value>The query start time.</value>
        public DateTime StartTime
        {
            // Read from the strategy on every access and not cached; SetDataControllerInfo takes
            // one snapshot per query.
            get { return _strategy.StartTime; }
        }

        /// <summary>
        /// Gets the maximum date of the capture period.
        /// </summary>
        /// <value>The query end time.</value>
        public DateTime EndTime
        {
            get { return _strategy.EndTime; }
        }

        /// <summary>
        /// Gets or sets the refresh rate.
        /// </summary>
        /// <value>The refresh rate.</value>
        public int RefreshRate
        {
            // The editor holds a decimal with a minimum of 1; it is converted to int for settings
            // and clipboard use.
            get { return Convert.ToInt32(RefreshRateEditor.Value); }
            set { RefreshRateEditor.Value = value; }
        }

        /// <summary>
        /// Gets or sets the display period.
        /// </summary>
        /// <value>The display period.</value>
        public int DisplayPeriod
        {
            get
            {
                ComboBoxTool tool = GetTool<ComboBoxTool>("Period");
                // The unboxing cast relies on the combo holding a boxed int, such as the Period
                // list's data values 5, 10, 15, 30, 45 or 60.
                return (int)tool.Value;
            }
            set
            {
                ComboBoxTool tool = GetTool<ComboBoxTool>("Period");
                tool.Value = value;
            }
        }

        /// <summary>
        /// Gets or sets the display limit.
        /// </summary>
        /// <value>The display limit.</value>
        public int DisplayLimit
        {
            get
            {
                ComboBoxTool tool = GetTool<ComboBoxTool>("Display");
                // The Display list's values are 2, 5, 10, 20 or 50, the top-N count passed to the
                // controllers as the display limit.
                return (int)tool.Value;
            }
            set
            {
                ComboBoxTool tool = GetTool<ComboBoxTool>("Display");
                tool.Value = value;
            }
        }

        /// <summary>
        /// Gets or sets the display units.
        /// </summary>
        /// <value>The display units.</value>
        public UnitType DisplayUnits
        {
            get
            {
                ComboBoxTool tool = GetTool<ComboBoxTool>("Units");
                // Unlike Period and Display, this goes through Convert.ToInt32, so any numeric
                // type stored in the combo converts; an item with DataValue 3 becomes (UnitType)3.
                int i = Convert.ToInt32(tool.Value);
                return (UnitType)i;
            }
            set
            {
                ComboBoxTool tool = GetTool<ComboBoxTool>("Units");
                tool.Value = (int)value;
            }
        }

        /// <summary>
        /// The getter reads the splitter's actual state, but the setter changes only the Inbound
        /// Traffic check state and does not touch the splitter.
        /// </summary>
        private bool InboundTrafficPaneCollapsed
        {
            get { return trafficControlsSplitter.Panel1Collapsed; }
            set
            {
                StateButtonTool tool = GetTool<StateButtonTool>("Inbound Traffic");
                tool.Checked = !value;
            }
        }

        /// <summary>
        /// Same split as the inbound pane: the getter reads Panel2Collapsed, and the setter writes
        /// only the Outbound Traffic check state.
        /// </summary>
        private bool OutboundTrafficPaneCollapsed
        {
            get { return trafficControlsSplitter.Panel2Collapsed; }
            set
            {
                StateButtonTool tool = GetTool<StateButtonTool>("Outbound Traffic");
                tool.Checked = !value;
            }
        }

        /// <summary>
        /// Unlike the two traffic panes, both accessors go through the Views check state instead of
        /// the splitter.
        /// </summary>
        private bool ViewsPaneCollapsed
        {
            get
            {
                StateButtonTool tool = GetTool<StateButtonTool>("Views");
                return !tool.Checked;
            }
            set
            {
                StateButtonTool tool = GetTool<StateButtonTool>("Views");
                tool.Checked = !value;
            }
        }

        #endregion

        /// <summary>
        /// The null guard makes this run once, so a second call is a no-op. Each direction gets its
        /// own query service from the store on the same SNMP interface index and is paired with its
        /// chart: list index 0 is inbound, index 1 outbound.
        /// </summary>
        private void InitializeDataControllers(int snmpIndex)
        {
            if (mControllers == null)
            {
                mControllers = new List<DataController>();
                INetFlowQueryService inboundQueryService = mNetFlowStore.GetQueryService();
                inboundQueryService.InterfaceIndex = snmpIndex;
                inboundQueryService.TrafficDirection = TrafficDirection.In;
                DataController theViewController = new DataController(inboundQueryService, controlTrafficIn);
                mControllers.Add(theViewController);

                INetFlowQueryService outboundQueryService = mNetFlowStore.GetQueryService();
                outboundQueryService.InterfaceIndex = snmpIndex;
                outboundQueryService.TrafficDirection = TrafficDirection.Out;
                DataController theViewControllerOut = new DataController(outboundQueryService, controlTrafficOut);
                mControllers.Add(theViewControllerOut);
            }
        }

        /// <summary>
        /// Both charts always carry the same title.
        /// </summary>
        private void SetChartTitles(string p)
        {
            controlTrafficOut.ChartTitle = p;
            controlTrafficIn.ChartTitle = p;
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            // mIsLoading stays true from construction until the form is first shown, so
            // RefreshViews ignores any call made while OnLoad applies the saved tool values.
            mIsLoading = false;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Settings are applied before the strategy gets the view, so its first callbacks see
            // the saved limit, period and units.
            LoadSettings();
            // From here the strategy may call the INetFlowView members, which marshal onto the UI
            // thread when called from another thread.
            _strategy.NetFlowView = this;

            // Both charts start empty until a node is selected.
            CleanDataDisplay();
        }

        #region Dispose, Form Settings

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The strategy goes first: stopping a capture reports back to the controls and
                // the store.
                if (_strategy != null)
                {
                    _strategy.Dispose();
                    _strategy = null;
                }

                // Disposes the designer container, which owns the toolbar manager created with it
                // in InitializeComponent.
                if (components != null)
                {
                    components.Dispose();
                }

                // The store came from the strategy disposed above and is released through an
                // IDisposable cast.
                if (mNetFlowStore != null)
                {
                    ((IDisposable)mNetFlowStore).Dispose();
                    mNetFlowStore = null;
                }
                // The controllers are disposed after the store their query services were taken
                // from, and the list is emptied.
                foreach (var controller in mControllers)
                {
                    controller.Dispose();
                }
                mControllers.Clear();
            }

            base.Dispose(disposing);
        }

        protected override void OnClosed(EventArgs e)
        {
            // Unregistered before settings are saved, so TrafficForms no longer lists this form
            // while they are written.
            _openForms.Remove(this);
            // Runs after close but before disposal, while the splitters and tools still hold the
            // user's values.
            SaveSettings();
            base.OnClosed(e);
        }

        private void LoadSettings()
        {
            // Form-level values are restored by the settings object before the pane and tool
            // values below.
            _settings.LoadFormSettings(this);
            ViewsPaneCollapsed = _settings.ViewsPaneCollapsed;
            InboundTrafficPaneCollapsed = _settings.InboundTrafficCollapsed;
            OutboundTrafficPaneCollapsed = _settings.OutboundTrafficCollapsed;
            // SplitterDistance throws InvalidOperationException when a stored value conflicts with
            // the current panel sizes or minimum sizes. The catch then drops the rest: if the
            // chart splitter fails, the view splitter and both chart-internal splitters keep their
            // designer defaults too.
            try
            {
                trafficControlsSplitter.SplitterDistance = _settings.ChartSplitterPosition;
                viewsTrafficSplitter.SplitterDistance = _settings.ViewSplitterPosition;
                controlTrafficOut.SplitterDistance = _settings.OutboundTrafficSplitterPosition;
                controlTrafficIn.SplitterDistance = _settings.InboundTrafficSplitterPosition;
            }
            catch (InvalidOperationException)
            {
            }
            // Tool values are outside the try, so a rejected splitter value never stops them being
            // restored.
            DisplayLimit = _settings.DisplayLimit;
            RefreshRate = _settings.RefreshRate;
            DisplayPeriod = _settings.DisplayPeriod;
            DisplayUnits = _settings.UnitDisplay;
        }

        private void SaveSettings()
        {
            _settings.FormLocation = Location;
            _settings.FormSize = ClientSize;
            _settings.ViewsPaneCollapsed = ViewsPaneCollapsed;
            _settings.InboundTrafficCollapsed = InboundTrafficPaneCollapsed;
            _settings.OutboundTrafficCollapsed = OutboundTrafficPaneCollapsed;
            _settings.InboundTrafficSplitterPosition = controlTrafficIn.SplitterDistance;
            _settings.OutboundTrafficSplitterPosition = controlTrafficOut.SplitterDistance;
            _settings.ViewSplitterPosition = viewsTrafficSplitter.SplitterDistance;
            _settings.ChartSplitterPosition = trafficControlsSplitter.SplitterDistance;
            _settings.DisplayLimit = DisplayLimit;
            _settings.RefreshRate = RefreshRate;
            _settings.DisplayPeriod = DisplayPeriod;
            _settings.UnitDisplay = DisplayUnits;

            // Every field is assigned before the settings object reads from the form and persists.
            _settings.SaveSettings(this);

            _settings.Save();
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Each chart raises its own close event; the sender decides which pane's menu check state
        /// is cleared.
        /// </summary>
        private void ControlTraffic_CloseClicked(object sender, EventArgs e)
        {
            if (sender.Equals(controlTrafficOut))
            {
                OutboundTrafficPaneCollapsed = true;
            }
            else if (sender.Equals(controlTrafficIn))
            {
                InboundTrafficPaneCollapsed = true;
            }
        }

        #endregion

        #region Tool Event Handing and logic

        /// <summary>
        /// Maps the port of the selected application node to a service name.
        /// </summary>
        private void MapPort()
        {
            ICategoryNode selectedCategoryNode = _categoryViewTree.SelectedNode;

            // Only nodes at level 2 or deeper under Applications map to a single service, so roots
            // and first-level nodes are ignored; UpdateContextMenu shows Map port under the same
            // condition.
            if (selectedCategoryNode == null ||
                selectedCategoryNode.Category != NetFlowDataCategory.Applications ||
                ((UltraTreeNode)selectedCategoryNode).Level < 2)
            {
                return;
            }
            var info = selectedCategoryNode.Value as ServiceInfo;
            if (info == null)
            {
                return;
            }
            using (ApplicationMappingShortForm frmAdd = new ApplicationMappingShortForm(info, false))
            {
                if (frmAdd.ShowDialog(this) != DialogResult.OK)
                {
                    return;
                }
                ServiceInfo portInfo = frmAdd.PortData;
                // The new row is built from the dialog's answer, with port and protocol stored as
                // int.
                NetFlowDS.ServicePortsInfo newItem = mServiceRegistry.Data.NewServicePortsInfo();
                newItem.Port = (int)portInfo.Port;
                newItem.Protocol = (int)portInfo.Protocol;
                newItem.ServiceName = portInfo.ServiceName;
                // AddServicePortsInfo runs first. If it throws ConstraintException, as a repeated
                // mapping would, the service-exists alert is shown, and nothing is saved and the
                // node is not changed, because those steps come after the add.
                try
                {
                    mServiceRegistry.Data.AddServicePortsInfo(newItem);
                    mServiceRegistry.Save();
                    // The node's ServiceInfo and label are changed only after the save succeeds,
                    // so the tree shows the new name without being rebuilt.
                    info.ServiceName = portInfo.ServiceName;
                    selectedCategoryNode.Text = ApplicationsCategoryNode.GetTextForNode(mServiceRegistry, portInfo.Port,
                                                                                  portInfo.Protocol);
                }
                catch (ConstraintException)
                {
                    ApplicationMappingForm.DisplaySerivceExistsAlert(this, portInfo);
                }
            }
        }

        private void BrowseForFile()
        {
            string captureFile;
            FileHelper.BrowseForCaptureFile(this, out captureFile);
        }

        private void SaveChart()
        {
            // Two dialogs run in turn: first which chart (index 0 is inbound, any other index
            // outbound), then the file. Cancelling either one writes nothing.
            int checkedIndex = 0;
            using (ChartSelectionForm chartSelectionForm = new ChartSelectionForm())
            {
                chartSelectionForm.Caption = Strings.ChartToSave;
                if (chartSelectionForm.ShowDialog(this) == DialogResult.Cancel)
                {
                    return;
                }
                checkedIndex = chartSelectionForm.CheckedIndex;
            }

            int i;
            string name;
            using (SaveFileDialog theDialog = new SaveFileDialog())
            {
                theDialog.InitialDirectory = DirectoryHelper.MyDocumentsLocation;
                theDialog.Filter = Strings.ImageSaveFileFilter;
                theDialog.FilterIndex = 1;

                if (theDialog.ShowDialog() == DialogResult.Cancel)
                {
                    return;
                }
                name = theDialog.FileName;
                i = theDialog.FilterIndex;
            }
            var control = checkedIndex == 0 ? controlTrafficIn : controlTrafficOut;
            // FilterIndex is 1-based: 1 to 4 select BMP, JPEG, PNG and GIF in that order, and any
            // other index keeps BMP. Choosing the third filter entry saves a PNG, so the order
            // must match Strings.ImageSaveFileFilter.
            ImageFormat imgFormat = ImageFormat.Bmp;
            switch (i)
            {
                case 1:
                    imgFormat = ImageFormat.Bmp;
                    break;
                case 2:
                    imgFormat = ImageFormat.Jpeg;
                    break;
                case 3:
                    imgFormat = ImageFormat.Png;
                    break;
                case 4:
                    imgFormat = ImageFormat.Gif;
                    break;
            }
            control.SaveChartImage(name, imgFormat);
        }

        private ControlTraffic.ControlTraffic GetFocusedTrafficControl()
        {
            // Null when neither chart has focus; CopyEnabled uses this to decide whether Copy is
            // enabled.
            ControlTraffic.ControlTraffic control = null;

            if (controlTrafficIn.Focused)
            {
                control = controlTrafficIn;
            }
            else if (controlTrafficOut.Focused)
            {
                control = controlTrafficOut;
            }
            return control;
        }

        private void Print()
        {
            using (PrintDialog dlg = new PrintDialog())
            {
                DialogResult dlgResult = dlg.ShowDialog();

                if (dlgResult != DialogResult.OK)
                {
                    return;
                }

                // A printer that is gone or none at all (the dialog may still answer OK) is told,
                // not fatal.
                try
                {
                    // Both charts print with the same printer settings, inbound first; if the
                    // inbound chart throws, the outbound one is not printed.
                    controlTrafficIn.PrintGraph(dlg.PrinterSettings);
                    controlTrafficOut.PrintGraph(dlg.PrinterSettings);
                }
                catch (System.Drawing.Printing.InvalidPrinterException ex)
                {
                    DisplayError(ex.Message);
                }
            }
        }

        private void ToggleViewsPane()
        {
            // visible ends up holding the new collapsed state. If the pane is showing
            // (Panel1Collapsed false), visible becomes true, the pane collapses and the caption
            // switches to the show text.
            bool visible = !viewsTrafficSplitter.Panel1Collapsed;
            viewsTrafficSplitter.Panel1Collapsed = visible;

            // GetTool returns null for a missing key, so the caption is set only when the tool
            // exists.
            ToolBase tool = GetTool<ToolBase>("Views");
            if (tool != null)
            {
                tool.SharedProps.Caption = visible ? Strings.ShowViewsPane : Strings.HideViewsPane;
            }
        }

        private void ToggleTrafficOut()
        {
            // visible is true when the outbound pane is collapsed and about to be shown. While
            // outbound is hidden, the inbound chart loses its close button and the Inbound Traffic
            // tool is disabled, so both panes cannot be collapsed at once.
            bool visible = trafficControlsSplitter.Panel2Collapsed;
            trafficControlsSplitter.Panel2Collapsed = !visible;
            controlTrafficIn.CloseButtonVisible = visible;
            ButtonTool tool = GetTool<ButtonTool>("Inbound Traffic");
            tool.SharedProps.Enabled = visible;

            tool = GetTool<ButtonTool>("Outbound Traffic");
            tool.SharedProps.Caption = !visible ? Strings.ShowOutboundTraffic : Strings.HideOutboundTraffic;
        }

        private void ToggleTrafficIn()
        {
            // Mirror of ToggleTrafficOut: hiding inbound hides the outbound close button and
            // disables Outbound Traffic, so the last visible chart cannot be closed.
            bool visible = trafficControlsSplitter.Panel1Collapsed;
            trafficControlsSplitter.Panel1Collapsed = !visible;
            controlTrafficOut.CloseButtonVisible = visible;
            ButtonTool tool = GetTool<ButtonTool>("Outbound Traffic");
            tool.SharedProps.Enabled = visible;

            tool = GetTool<ButtonTool>("Inbound Traffic");
            tool.SharedProps.Caption = !visible ? Strings.ShowInboundTraffic : Strings.HideInboundTraffic;
        }

        /// <summary>
        /// Displays the application mappings and saves any changes.
        /// </summary>
        private void DisplayApplicationMappings()
        {
            using (ApplicationMappingForm frmAdd = new ApplicationMappingForm(mServiceRegistry))
            {
                if (frmAdd.ShowDialog(this) == DialogResult.OK)
                {
                    // GetChanges returns null when the registry's table was not modified, so an OK
                    // with no edits saves and resyncs nothing.
                    DataTable dtMapChanges = mServiceRegistry.Data.GetChanges();
                    if (dtMapChanges == null)
                    {
                        return;
                    }
                    mServiceRegistry.Save();
                    // Only the Applications root node is resynced with the saved mappings.
                    ApplicationsCategoryNode node =
                        _categoryViewTree.GetTopLevelNode(NetFlowDataCategory.Applications) as
                        ApplicationsCategoryNode;
                    if (node != null)
                    {
                        node.SyncWith(mServiceRegistry);
                    }
                }
            }
        }

        #endregion

        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);

            // Unless a Closing handler cancelled the close, the configuration form is shown again
            // as this window closes.
            if (!e.Cancel)
            {
                ConfigurationForm.Instance.Show();
            }
        }

        #region Handle INetFlow Interface to NetFlowToas

        /// <summary>
        /// Passes the query data to the data controllers.
        /// </summary>
        private void SetDataControllerInfo<T>(NetFlowDataCategory category, T data)
        {
            // EndTime and StartTime are read once, so both controllers query the same window. Any
            // exception is logged and swallowed; if the second controller fails, the first already
            // holds the new query data.
            using (_log.Block())
                try
                {
                    DateTime endtime = EndTime;
                    DateTime startTime = StartTime;
                    mControllers.ForEach(
                        controller => controller.SetQueryData(category, data, DisplayLimit, startTime, endtime));
                }
                catch (Exception ex)
                {
                    _log.Error("Error retreiving data", ex);
                }
        }

        private void UpdateViews()
        {
            using (_log.Block())
                try
                {
                    // Same log-and-swallow pattern; RefreshViews calls this right after
                    // SetControllerInfo, so the new query data is in place before the views
                    // redraw.
                    mControllers.ForEach(controller => controller.RefreshView());
                }
                catch (Exception ex)
                {
                    _log.Error("Error retreiving data", ex);
                }
        }

        #endregion

        #region NetFlowToas Calls to INetFlow

        /// <summary>
        /// Triggers a view update.
        /// </summary>
        /// <see cref="INetFlowView.RefreshViews"/>
        public void RefreshViews()
        {
            // Ignored until OnShown clears mIsLoading.
            if (mIsLoading)
            {
                return;
            }

            SetControllerInfo();
            UpdateViews();
        }

        private void SetControllerInfo()
        {
            // With no selection, the controllers keep their previous query data, though
            // RefreshViews still refreshes them.
            ICategoryNode node = _categoryViewTree.SelectedNode;
            if (node == null)
            {
                return;
            }
            // Only these five categories send query data; any other, such as None, sends nothing.
            switch (node.Category)
            {
                case NetFlowDataCategory.Applications:

                    // A ServiceInfo value is reduced to its Port before it reaches the
                    // controllers; any other value is passed unchanged.
                    object obj = node.Value;
                    if (obj is ServiceInfo)
                    {
                        //Handle the different service structures.
                        obj = (obj as ServiceInfo).Port;
                    }
                    SetDataControllerInfo(NetFlowDataCategory.Applications, obj);
                    break;

                case NetFlowDataCategory.Conversations:
                    SetDataControllerInfo(NetFlowDataCategory.Conversations, node.Value);
                    break;

                case NetFlowDataCategory.Domains:
                    SetDataControllerInfo(NetFlowDataCategory.Domains, node.Value);
                    break;

                case NetFlowDataCategory.Endpoints:
                    SetDataControllerInfo(NetFlowDataCategory.Endpoints, node.Value);

                    break;

                case NetFlowDataCategory.Protocols:
                    SetDataControllerInfo(NetFlowDataCategory.Protocols, node.Value);

                    break;
            }
        }

        #endregion

        #region Form auxilary methods

        private void CleanDataDisplay()
        {
            // Clears both controllers' views through the static helper below.
            mControllers.ForEach(ClearTrafficView);
        }

        private static void ClearTrafficView(DataController controller)
        {
            controller.ClearView();
        }

        /// <summary>
        /// Gets the protocol name, which is always TCP.
        /// </summary>
        public string GetProtocol()
        {
            return "TCP";
        }

        #endregion

        private void Toolbar_ToolClicked(object sender, ToolClickEventArgs e)
        {
            // Keys must match the tool keys given in InitializeComponent. Help and Content share
            // one handler, as do the six external-tool keys, which go to the launcher unchanged.
            // Every click, handled here or not, is then re-raised through ToolClicked.
            switch (e.Tool.Key)
            {
                case "Content":
                case "Help":
                    DisplayHelp();
                    break;
                case "New Analysis...":
                    var theForm = ConfigurationForm.Instance;
                    theForm.Show();
                    break;
                case "Open Analysis File":
                    BrowseForFile();
                    break;
                case "Save Chart":
                    SaveChart();
                    break;
                case "Print":
                    Print();
                    break;
                case "Exit":
                    DoExit();
                    break;
                case "Cut":
                    DoCut();
                    break;
                case "Copy":
                    DoCopy();
                    break;
                case "Close":
                    Close();
                    break;
                case "Generate report...":
                    GenerateReport();
                    break;
                case "Cisco Config Viewer":
                case "Ping":
                case "Port Scanner":
                case "Telnet":
                case "Traceroute":
                case "NetFlow Configurator":
                    LaunchTool(e.Tool.Key);
                    break;
                case "Application Mappings":
                    DisplayApplicationMappings();
                    break;
                case "SNMP Credentials":
                    CredentialManager credManager = new CredentialManager();
                    credManager.ShowCredentialsManager();
                    break;
                case "Inbound Traffic":
                    ToggleTrafficIn();
                    break;
                case "Outbound Traffic":
                    ToggleTrafficOut();
                    break;
                case "About":
                    var aboutForm = new AboutSWLauncher();
                    aboutForm.ShowDialog();
                    break;
                case "Map port...":
                    MapPort();
                    break;
                case "Open View":
                    // Sends the tree its Enter action for the active node, the same action the key
                    // would trigger.
                    _categoryViewTree.PerformAction(UltraTreeAction.Enter, false, false);
                    break;
                case "Views":
                    ToggleViewsPane();
                    break;
            }
            RaiseToolClicked(e.Tool.Key);
        }

        private void RaiseToolClicked(string tool)
        {
            // Skipped when there are no subscribers.
            if (ToolClicked != null)
            {
                ToolClicked(this, new ToolEventArgs(tool));
            }
        }

        /// <summary>
        /// Raised after the form's own handling with the clicked tool key, so subscribers also see
        /// keys the switch leaves alone, such as Stop Analysis.
        /// </summary>
        public event EventHandler<ToolEventArgs> ToolClicked;

        private void RaiseToolValueChanged(string tool)
        {
            if (ToolValueChanged != null)
            {
                ToolValueChanged(this, new ToolEventArgs(tool));
            }
        }

        /// <summary>
        /// Raised with the tool key for toolbar value changes, and with Refresh rate, StartTime or
        /// Endtime for the editors, passed exactly as spelled.
        /// </summary>
        public event EventHandler<ToolEventArgs> ToolValueChanged;

        #region Button Actions

        private void GenerateReport()
        {
            // With no category selected, the user is told and no file dialog appears.
            if (_categoryViewTree.SelectedCategory == NetFlowDataCategory.None)
            {
                MessageBox.Show(
                    this, Messages.ReportNoCategorySelected, Application.ProductName, MessageBoxButtons.OK,
                    MessageBoxIcon.Information);
                return;
            }
            string selectedFile;
            using (SaveFileDialog dialog = new SaveFileDialog()
            {
                DefaultExt = "htm",
                CheckPathExists = true,
                OverwritePrompt = true,
                AddExtension = true,
                Filter = Strings.ReportsFilter,
            })
            {
                if (dialog.ShowDialog(this) != DialogResult.OK)
                {
                    return;
                }
                selectedFile = dialog.FileName;
            }

            ReportGenerator generator = new ReportGenerator(this);
            generator.Title = Text;
            // The target folder is created if needed before the generator writes the report.
            DirectoryHelper.EnsureDirectoryExists(Path.GetDirectoryName(selectedFile));
            try
            {
                // Access and I/O failures are shown with the exception text wrapped in
                // ErrorGeneratingReport; any other exception propagates.
                generator.ExportTo(selectedFile);
            }
            catch (UnauthorizedAccessException ex)
            {
                string msg = string.Format(Messages.ErrorGeneratingReport, ex.Message);
                DisplayError(msg);
            }
            catch (IOException ex)
            {
                string msg = string.Format(Messages.ErrorGeneratingReport, ex.Message);
                DisplayError(msg);
            }
        }

        private void DisplayError(string msg)
        {
            MessageBox.Show(this, msg, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Stop);
        }

        private static void LaunchTool(string tool)
        {
            // The tool key is passed as the tool name, with an empty argument string.
            ToolLauncher.Execute(tool, string.Empty);
        }

        private void DisplayHelp()
        {
            ValteMex.Help.DisplayTopic("ToolsetPHCiscoSpecificToolsNetFlowRealtime");
        }

        private void DoCut()
        {
            // Copies the active node's text and removes nothing. The tree disallows cut, and the
            // Cut item is disabled each time the Edit menu opens.
            if (_categoryViewTree.ActiveNode != null)
            {
                Clipboard.SetText(_categoryViewTree.ActiveNode.Text);
            }
        }
        private static void DoExit()
        {
            // Closes the configuration form instance, not this form.
            ConfigurationForm.Instance.Close();
        }

        private void DoCopy()
        {
            // Focus decides what is copied: the refresh-rate number first, then the active tree
            // node's text. Otherwise the user picks a chart, index 0 for inbound and any other
            // index for outbound, and that chart's DoCopy runs.
            if (RefreshRateEditor.Focused)
            {
                Clipboard.SetText(RefreshRate.ToString());
                return;
            }

            if (_categoryViewTree.Focused && _categoryViewTree.ActiveNode != null)
            {
                Clipboard.SetText(_categoryViewTree.ActiveNode.Text);
                return;
            }

            int checkedIndex;
            using (ChartSelectionForm chartSelectionForm = new ChartSelectionForm())
            {
                chartSelectionForm.Caption = Strings.ChartToClipboard;
                if (chartSelectionForm.ShowDialog(this) == DialogResult.Cancel)
                {
                    return;
                }
                checkedIndex = chartSelectionForm.CheckedIndex;
            }

            if (checkedIndex == 0)
            {
                controlTrafficIn.DoCopy();
                return;
            }
            controlTrafficOut.DoCopy();
        }

        #endregion

        #region Monitoring Control Events

        private void Tool_ValueChanged(object sender, Infragistics.Win.UltraWinToolbars.ToolEventArgs e)
        {
            // Display and Period change the query, so they go through RefreshViews (ignored while
            // loading). Units is pushed straight to both charts without a new query. Every key is
            // re-raised afterwards.
            switch (e.Tool.Key)
            {
                case "Display":
                    RefreshViews();
                    break;
                case "Period":
                    RefreshViews();
                    break;
                case "Units":
                    UpdateUnits();
                    break;
            }
            RaiseToolValueChanged(e.Tool.Key);
        }

        private void UpdateUnits()
        {
            UnitType units = DisplayUnits;
            controlTrafficIn.UnitDisplay = units;
            controlTrafficOut.UnitDisplay = units;
        }

        /// <summary>
        /// IndexOf lets a missing key return null instead of throwing, and the as cast returns null
        /// for a tool of another type. Most callers use the result directly, so they depend on the
        /// key being registered in InitializeComponent with a matching type.
        /// </summary>
        private T GetTool<T>(string name) where T : class
        {
            T returnValue;
            returnValue = null;
            int toolIndex = ToolbarsManager.Tools.IndexOf(name);
            if (toolIndex >= 0)
            {
                returnValue = ToolbarsManager.Tools[toolIndex] as T;
            }
            return returnValue;
        }

        private void RefreshRateEditor_ValueChanged(object sender, EventArgs e)
        {
            // No refresh happens here; the change is only reported under the key Refresh rate.
            RaiseToolValueChanged("Refresh rate");
        }

        /// <summary>
        /// Menu item states are set just before the Edit or File menu drops down, so they match
        /// focus and selection at that moment.
        /// </summary>
        private void ToolbarsManager_BeforeToolDropdown(object sender, BeforeToolDropdownEventArgs e)
        {
            if (e.Tool.Key == "Edit")
            {
                ToolbarsManager.Tools["Copy"].SharedProps.Enabled = CopyEnabled();
                // Paste and Cut are always disabled in the menu.
                ToolbarsManager.Tools["Paste"].SharedProps.Enabled = false;
                ToolbarsManager.Tools["Cut"].SharedProps.Enabled = false;
            }
            else if (e.Tool.Key == "File")
            {
                // Save Chart is enabled only while a tree node is selected.
                ToolbarsManager.Tools["Save Chart"].SharedProps.Enabled = _categoryViewTree.SelectedNode != null;
            }
        }

        private bool CopyEnabled()
        {
            var control = GetFocusedTrafficControl();
            // && binds tighter than ||: Copy is enabled when a chart has focus, or when the tree
            // is enabled and has an active node.
            return control != null ||
                   _categoryViewTree.Enabled && _categoryViewTree.ActiveNode != null;
        }

        #endregion

        #region Filter Support

        private void CreateFilters()
        {
            // One ServiceDisplayFilter instance serves three columns and is also the legend filter
            // chosen in ApplyLegendFilters, which sets its Protocol on this same object.
            _portsFilter = new DisplayFilters.ServiceDisplayFilter(mServiceRegistry);
            AddGridFilter("Application", _portsFilter);
            AddGridFilter("SourcePort", _portsFilter);
            AddGridFilter("DestPort", _portsFilter);
            AddGridFilter("Protocol", _protocolFilter);
            AddGridFilter("Traffic", new DisplayFilters.TrafficDisplayFilter());
        }

        private void AddGridFilter(string columnName, ControlTraffic.IDisplayDataFilter filter)
        {
            // Both charts receive the same filter object for the column.
            controlTrafficIn.SetDisplayFilter(columnName, filter);
            controlTrafficOut.SetDisplayFilter(columnName, filter);
        }

        private void SetLegendFilter(ControlTraffic.ILabelFilter<string> filter)
        {
            controlTrafficIn.SetLegendFilter(filter);
            controlTrafficOut.SetLegendFilter(filter);
        }

        private void ClearLegendFilter()
        {
            controlTrafficIn.ClearLegendFilter();
            controlTrafficOut.ClearLegendFilter();
        }


        #endregion

        #region INetFlowView implementation
        public IList<ControlTraffic.ITrafficControlView> TrafficViews
        {
            get { return mTrafficViews; }
        }

        public ICategoryPaneView CategoryView
        {
            get { return _categoryViewTree; }
        }

        public void DisplayCaptureControls(bool visible)
        {
            // Invoke re-enters this method on the UI thread with the same argument and waits for
            // it to finish.
            if (InvokeRequired)
            {
                MethodInvoker m = () => DisplayCaptureControls( visible );
                Invoke(m);
                return;
            }

            // Cannot include the Current Time in the query if data
            // is being read for a CaptureInfo instance.
            mControllers.ForEach(controller => controller.AppendCurrentTime = true);

            // The capture-time tools and status panels are shown or hidden together by the one
            // flag.
            GetTool<ToolBase>("Stop Analysis").SharedProps.Visible = visible;
            GetTool<ToolBase>("Period").SharedProps.Visible = visible;
            GetTool<ToolBase>("Refresh rate").SharedProps.Visible = visible;

            StatusBar.Panels["StorageSpace"].Visible = visible;
            StatusBar.Panels["TimeRemaining"].Visible = visible;

            StatusBar.Panels["TrafficIn"].Visible = visible;
            StatusBar.Panels["TrafficOut"].Visible = visible;

            // Looked up by index, so a missing Capture toolbar is skipped.
            int index = ToolbarsManager.Toolbars.IndexOf("Capture");
            if (index >= 0)
            {
                ToolbarsManager.Toolbars[index].Visible = true;
            }
        }

        public void DisplayDateControls(bool visible)
        {
            if (InvokeRequired)
            {
                MethodInvoker m = () => DisplayDateControls( visible );
                Invoke(m);
                return;
            }
            ToolbarsManager.Toolbars["Browse"].Visible = visible;

            // Sets AppendCurrentTime to false on both controllers, where DisplayCaptureControls
            // sets it to true.
            mControllers.ForEach(controller => controller.AppendCurrentTime = false);
        }

        public DateTime MaxTime
        {
            get { return _endTimeEditor.Value; }
            set
            {
                // Called from another thread, the setter re-invokes itself on the UI thread.
                if (InvokeRequired)
                {
                    MethodInvoker del = () => MaxTime = value;
                    Invoke(del);
                    return;
                }

                // Clamps to DateTimePicker.MaxDateTime, the latest date the picker accepts. Both
                // pickers get the bound before Value is set, so the new value is within range;
                // DateTime.MaxValue, for example, becomes DateTimePicker.MaxDateTime.
                var endDate = GetMinDate(DateTimePicker.MaxDateTime, value);
                _endTimeEditor.MaxDate = endDate;
                _startTimeEditor.MaxDate = endDate;

                _endTimeEditor.Value = endDate;
            }
        }

        public DateTime MinTime
        {
            get { return _startTimeEditor.Value; }
            set
            {
                if (InvokeRequired)
                {
                    MethodInvoker del = () => MinTime = value;
                    Invoke(del);
                    return;
                }
                // Mirror of MaxTime: raised to DateTimePicker.MinDateTime, applied as the minimum
                // of both pickers, then set on the start picker.
                var startDate = GetMaxDate(DateTimePicker.MinDateTime, value);
                _endTimeEditor.MinDate = startDate;
                _startTimeEditor.MinDate = startDate;

                _startTimeEditor.Value = startDate;
            }
        }

        public void SetStatusBarText(string panelName, string text)
        {
            if (InvokeRequired)
            {
                MethodInvoker del = () => SetStatusBarText(panelName, text);
                Invoke(del);
                return;
            }

            // Unknown panel names are ignored.
            int index = StatusBar.Panels.IndexOf(panelName);
            if (index >= 0)
            {
                StatusBar.Panels[index].Text = text;
            }
        }

        #endregion

        private void ViewTree_SelectedCategoryNodeChanged(object sender, SelectedCategoryNodeChanged e)
        {
            // Query data first, then title, legend filters and context menu, all read from the
            // same SelectedNode.
            RefreshViews();
            string chartTitle = GetChartTitle();
            SetChartTitles(chartTitle);
            ApplyLegendFilters();
            UpdateContextMenu();
        }

        private void UpdateContextMenu()
        {
            // With nothing selected, the tree gets no context menu.
            if (_categoryViewTree.SelectedNodes.Count == 0)
            {
                ToolbarsManager.SetContextMenuUltra(_categoryViewTree, null);
                return;
            }
            ToolbarsManager.SetContextMenuUltra(_categoryViewTree, "ViewsContextMenu");
            UltraTreeNode node = _categoryViewTree.SelectedNodes[0];
            var category = node as ICategoryNode;
            ButtonTool openViewTool = GetTool<ButtonTool>("Open View");
            // Open View is enabled only for root category nodes.
            openViewTool.SharedProps.Enabled = category != null && category.IsRootNode;
            var mapPortTool = GetTool<ButtonTool>("Map port...");
            // Map port shows only for Applications nodes at level 2 or deeper, the same condition
            // MapPort checks.
            if (category != null && category.Category == NetFlowDataCategory.Applications && node.Level > 1)
            {
                mapPortTool.SharedProps.Enabled = true;
                mapPortTool.SharedProps.Visible = true;
            }
            else
            {
                mapPortTool.SharedProps.Visible = false;
                mapPortTool.SharedProps.Enabled = true;
            }
        }

        private void ApplyLegendFilters()
        {
            ICategoryNode node = _categoryViewTree.SelectedNode;
            // Protocol is reset on every selection change, so a protocol picked earlier does not
            // linger on the shared ports filter.
            _portsFilter.Protocol = Protocol.Empty;
            if (node == null)
            {
                return;
            }
            // Applications root uses the ports filter as legend; an Applications child leaves the
            // legend untouched. A Protocols child sets its protocol on the ports filter and uses
            // that; the Protocols root uses the protocol filter. Any other category clears the
            // legend filter.
            switch (node.Category)
            {
                case NetFlowDataCategory.Applications:
                    if (node.IsRootNode)
                    {
                        SetLegendFilter(_portsFilter);
                    }
                    break;
                case NetFlowDataCategory.Protocols:
                    if (!node.IsRootNode)
                    {
                        // The double cast needs the node value to be a boxed byte; it is unboxed
                        // and then converted to Protocol.
                        _portsFilter.Protocol = (Protocol)(byte)node.Value;
                    }
                    if (node.IsRootNode)
                    {
                        SetLegendFilter(_protocolFilter);
                    }
                    else
                    {
                        SetLegendFilter(_portsFilter);
                    }
                    break;
                default:
                    ClearLegendFilter();
                    break;
            }
        }

        private string GetChartTitle()
        {
            // With no selection, an empty string is returned without formatting. A root of an
            // unlisted category still goes through the format, with an empty name.
            ICategoryNode node = _categoryViewTree.SelectedNode;
            if (node == null)
            {
                return string.Empty;
            }
            string name = string.Empty;
            // A child node's own text names the chart; roots use the category's display string.
            if (!node.IsRootNode)
            {
                name = node.Text;
            }
            else
            {
                switch (node.Category)
                {
                    case NetFlowDataCategory.Applications:
                        name = Strings.Applications;
                        break;
                    case NetFlowDataCategory.Endpoints:
                        name = Strings.Endpoints;
                        break;
                    case NetFlowDataCategory.Domains:
                        name = Strings.Domains;
                        break;
                    case NetFlowDataCategory.Protocols:
                        name = Strings.Protocols;
                        break;
                    case NetFlowDataCategory.Conversations:
                        name = Strings.Conversations;
                        break;
                }
            }
            return String.Format(Strings.TrafficAnalysisFor, name);
        }

        private void DateTime_ValueChanged(object sender, EventArgs e)
        {
            // The sender is mapped to a key; the end key is Endtime and the start key StartTime,
            // passed as written.
            string key = null;
            if (sender.Equals(_endTimeEditor))
            {
                key = "Endtime";
            }
            else if (sender.Equals(_startTimeEditor))
            {
                key = "StartTime";
            }
            if (!string.IsNullOrEmpty(key))
            {
                RaiseToolValueChanged(key);
            }
        }

        private static DateTime GetMinDate(DateTime dateTime, DateTime dateTime2)
        {
            // Returns the earlier date, or the first argument on a tie.
            return dateTime.CompareTo(dateTime2) <= 0 ? dateTime : dateTime2;
        }

        private static DateTime GetMaxDate(DateTime dateTime, DateTime dateTime2)
        {
            // Returns the later date, or the first argument on a tie.
            return dateTime.CompareTo(dateTime2) >= 0 ? dateTime : dateTime2;
        }

        /// <summary>
        /// Performs actual handling of closing of the form
        /// </summary>
        event CancelEventHandler INetFlowView.Closing
        {
            // Forwards to Form.Closing, so INetFlowView subscribers can cancel the close;
            // OnClosing then does not show the configuration form.
            add { Closing += value; }
            remove { Closing -= value; }
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Builds the layout and toolbar. Each tool key is defined once in Tools and placed again
        /// as instances on the toolbars and menus, and these keys are the strings the handlers
        /// switch on. RefreshRateEditor and _endTimeEditor sit off-screen at -10000 until their
        /// container tools host them. The Period, Display and Units combos carry integer data
        /// values that the properties above cast.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.UltraWinToolbars.UltraToolbar ultraToolbar1 = new Infragistics.Win.UltraWinToolbars.UltraToolbar("Capture");
            Infragistics.Win.UltraWinToolbars.ComboBoxTool comboBoxTool1 = new Infragistics.Win.UltraWinToolbars.ComboBoxTool("Period");
            Infragistics.Win.UltraWinToolbars.ComboBoxTool comboBoxTool2 = new Infragistics.Win.UltraWinToolbars.ComboBoxTool("Display");
            Infragistics.Win.UltraWinToolbars.ControlContainerTool controlContainerTool1 = new Infragistics.Win.UltraWinToolbars.ControlContainerTool("Refresh rate");
            Infragistics.Win.UltraWinToolbars.ComboBoxTool comboBoxTool3 = new Infragistics.Win.UltraWinToolbars.ComboBoxTool("Units");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Stop Analysis");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Help");
            Infragistics.Win.UltraWinToolbars.UltraToolbar ultraToolbar2 = new Infragistics.Win.UltraWinToolbars.UltraToolbar("MainMenu");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool1 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("File");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool2 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Edit");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool3 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Tools");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool4 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("View");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool5 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("HelpMenu");
            Infragistics.Win.UltraWinToolbars.UltraToolbar ultraToolbar3 = new Infragistics.Win.UltraWinToolbars.UltraToolbar("Browse");
            Infragistics.Win.UltraWinToolbars.ControlContainerTool controlContainerTool2 = new Infragistics.Win.UltraWinToolbars.ControlContainerTool("StartTime");
            Infragistics.Win.UltraWinToolbars.ControlContainerTool controlContainerTool3 = new Infragistics.Win.UltraWinToolbars.ControlContainerTool("EndTime");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool3 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Help");
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool6 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("File");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool4 = new Infragistics.Win.UltraWinToolbars.ButtonTool("New Analysis...");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool5 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Open Analysis File");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool6 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Close");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool7 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Generate report...");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool8 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Print");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool9 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Save Chart");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool7 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Recent");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool10 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Exit");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool8 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Edit");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool11 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Copy");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool12 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Cut");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool13 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Paste");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool14 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Stop Analysis");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool9 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Tools");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool15 = new Infragistics.Win.UltraWinToolbars.ButtonTool("NetFlow Configurator");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool16 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Cisco Config Viewer");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool17 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Ping");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool18 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Port Scanner");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool19 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Telnet");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool20 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Traceroute");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool21 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Application Mappings");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool22 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SNMP Credentials");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool10 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("View");
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool1 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Inbound Traffic", "");
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool2 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Outbound Traffic", "");
            Infragistics.Win.UltraWinToolbars.ComboBoxTool comboBoxTool4 = new Infragistics.Win.UltraWinToolbars.ComboBoxTool("Display");
            Infragistics.Win.UltraWinToolbars.ComboBoxTool comboBoxTool5 = new Infragistics.Win.UltraWinToolbars.ComboBoxTool("Units");
            Infragistics.Win.UltraWinToolbars.ComboBoxTool comboBoxTool6 = new Infragistics.Win.UltraWinToolbars.ComboBoxTool("Period");
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool3 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Views", "");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool11 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("HelpMenu");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool23 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Content");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool24 = new Infragistics.Win.UltraWinToolbars.ButtonTool("About");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool25 = new Infragistics.Win.UltraWinToolbars.ButtonTool("New Analysis...");
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool26 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Open Analysis File");
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool27 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Save Chart");
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool28 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Print");
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool29 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Exit");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool30 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Cut");
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool31 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Copy");
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool32 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Paste");
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool33 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Content");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool34 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Close");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool35 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Generate report...");
            Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool36 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Stop Analysis");
            Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool37 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Cisco Config Viewer");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool38 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Ping");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool39 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Port Scanner");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool40 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Telnet");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool41 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Traceroute");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool42 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Application Mappings");
            Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool43 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SNMP Credentials");
            Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool4 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Inbound Traffic", "");
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool5 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Outbound Traffic", "");
            Infragistics.Win.UltraWinToolbars.ComboBoxTool comboBoxTool7 = new Infragistics.Win.UltraWinToolbars.ComboBoxTool("Period");
            Infragistics.Win.ValueList valueList1 = new Infragistics.Win.ValueList(0);
            Infragistics.Win.ValueListItem valueListItem1 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem2 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem3 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem4 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem5 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem6 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.UltraWinToolbars.ComboBoxTool comboBoxTool8 = new Infragistics.Win.UltraWinToolbars.ComboBoxTool("Display");
            Infragistics.Win.ValueList valueList2 = new Infragistics.Win.ValueList(0);
            Infragistics.Win.ValueListItem valueListItem7 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem8 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem9 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem10 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem11 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.UltraWinToolbars.ComboBoxTool comboBoxTool9 = new Infragistics.Win.UltraWinToolbars.ComboBoxTool("Units");
            Infragistics.Win.ValueList valueList3 = new Infragistics.Win.ValueList(0);
            Infragistics.Win.ValueListItem valueListItem12 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem13 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem14 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem15 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem16 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem17 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem18 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool44 = new Infragistics.Win.UltraWinToolbars.ButtonTool("About");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool12 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("ViewsContextMenu");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool45 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Map port...");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool46 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Open View");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool47 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Map port...");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool48 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Open View");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool13 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Recent");
            Infragistics.Win.UltraWinToolbars.ControlContainerTool controlContainerTool4 = new Infragistics.Win.UltraWinToolbars.ControlContainerTool("Refresh rate");
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool6 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Views", "");
            Infragistics.Win.UltraWinToolbars.ControlContainerTool controlContainerTool5 = new Infragistics.Win.UltraWinToolbars.ControlContainerTool("StartTime");
            Infragistics.Win.UltraWinToolbars.ControlContainerTool controlContainerTool6 = new Infragistics.Win.UltraWinToolbars.ControlContainerTool("EndTime");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool49 = new Infragistics.Win.UltraWinToolbars.ButtonTool("NetFlow Configurator");
            Infragistics.Win.UltraWinTree.Override _override1 = new Infragistics.Win.UltraWinTree.Override();
            Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinStatusBar.UltraStatusPanel ultraStatusPanel1 = new Infragistics.Win.UltraWinStatusBar.UltraStatusPanel();
            Infragistics.Win.UltraWinStatusBar.UltraStatusPanel ultraStatusPanel2 = new Infragistics.Win.UltraWinStatusBar.UltraStatusPanel();
            Infragistics.Win.Appearance appearance14 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinStatusBar.UltraStatusPanel ultraStatusPanel3 = new Infragistics.Win.UltraWinStatusBar.UltraStatusPanel();
            Infragistics.Win.Appearance appearance15 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinStatusBar.UltraStatusPanel ultraStatusPanel4 = new Infragistics.Win.UltraWinStatusBar.UltraStatusPanel();
            Infragistics.Win.Appearance appearance16 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinStatusBar.UltraStatusPanel ultraStatusPanel5 = new Infragistics.Win.UltraWinStatusBar.UltraStatusPanel();
            Infragistics.Win.Appearance appearance17 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinStatusBar.UltraStatusPanel ultraStatusPanel6 = new Infragistics.Win.UltraWinStatusBar.UltraStatusPanel();
            Infragistics.Win.Appearance appearance18 = new Infragistics.Win.Appearance();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TrafficForm));
            this.RefreshRateEditor = new System.Windows.Forms.NumericUpDown();
            this._startTimeEditor = new System.Windows.Forms.DateTimePicker();
            this._endTimeEditor = new System.Windows.Forms.DateTimePicker();
            this.ToolbarsManager = new Infragistics.Win.UltraWinToolbars.UltraToolbarsManager(this.components);
            this._categoryViewTree = new CategoryPaneView();
            this.Form_Fill_Panel = new System.Windows.Forms.Panel();
            this.viewsTrafficSplitter = new System.Windows.Forms.SplitContainer();
            this.ultraGroupBox1 = new Infragistics.Win.Misc.UltraGroupBox();
            this.pnlSplitControls = new System.Windows.Forms.Panel();
            this.trafficControlsSplitter = new System.Windows.Forms.SplitContainer();
            this.controlTrafficIn = new ControlTraffic.ControlTraffic();
            this.controlTrafficOut = new ControlTraffic.ControlTraffic();
            this._TrafficForm_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._TrafficForm_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._TrafficForm_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._TrafficForm_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this.StatusBar = new Infragistics.Win.UltraWinStatusBar.UltraStatusBar();
            ((System.ComponentModel.ISupportInitialize)(this.RefreshRateEditor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ToolbarsManager)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._categoryViewTree)).BeginInit();
            this.Form_Fill_Panel.SuspendLayout();
            this.viewsTrafficSplitter.Panel1.SuspendLayout();
            this.viewsTrafficSplitter.Panel2.SuspendLayout();
            this.viewsTrafficSplitter.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).BeginInit();
            this.ultraGroupBox1.SuspendLayout();
            this.pnlSplitControls.SuspendLayout();
            this.trafficControlsSplitter.Panel1.SuspendLayout();
            this.trafficControlsSplitter.Panel2.SuspendLayout();
            this.trafficControlsSplitter.SuspendLayout();
            this.SuspendLayout();
            // 
            // RefreshRateEditor
            // 
            this.RefreshRateEditor.Location = new System.Drawing.Point(-10000, -10000);
            this.RefreshRateEditor.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.RefreshRateEditor.Name = "RefreshRateEditor";
            this.RefreshRateEditor.Size = new System.Drawing.Size(80, 21);
            this.RefreshRateEditor.TabIndex = 4;
            this.RefreshRateEditor.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.RefreshRateEditor.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.RefreshRateEditor.ValueChanged += new System.EventHandler(this.RefreshRateEditor_ValueChanged);
            // 
            // _startTimeEditor
            // 
            this._startTimeEditor.Format = System.Windows.Forms.DateTimePickerFormat.Time;
            this._startTimeEditor.Location = new System.Drawing.Point(560, 0);
            this._startTimeEditor.Name = "_startTimeEditor";
            this._startTimeEditor.ShowUpDown = true;
            this._startTimeEditor.Size = new System.Drawing.Size(113, 21);
            this._startTimeEditor.TabIndex = 14;
            this._startTimeEditor.ValueChanged += new System.EventHandler(this.DateTime_ValueChanged);
            // 
            // _endTimeEditor
            // 
            this._endTimeEditor.Format = System.Windows.Forms.DateTimePickerFormat.Time;
            this._endTimeEditor.Location = new System.Drawing.Point(-10000, -10000);
            this._endTimeEditor.Name = "_endTimeEditor";
            this._endTimeEditor.ShowUpDown = true;
            this._endTimeEditor.Size = new System.Drawing.Size(113, 21);
            this._endTimeEditor.TabIndex = 14;
            this._endTimeEditor.ValueChanged += new System.EventHandler(this.DateTime_ValueChanged);
            // 
            // ToolbarsManager
            // 
            this.ToolbarsManager.DesignerFlags = 1;
            this.ToolbarsManager.DockWithinContainer = this;
            this.ToolbarsManager.DockWithinContainerBaseType = typeof(System.Windows.Forms.Form);
            this.ToolbarsManager.ShowFullMenusDelay = 500;
            this.ToolbarsManager.Style = Infragistics.Win.UltraWinToolbars.ToolbarStyle.Office2003;
            ultraToolbar1.DockedColumn = 0;
            ultraToolbar1.DockedRow = 1;
            ultraToolbar1.FloatingSize = new System.Drawing.Size(732, 42);
            controlContainerTool1.Control = this.RefreshRateEditor;
            controlContainerTool1.InstanceProps.Width = 157;
            buttonTool1.InstanceProps.IsFirstInGroup = true;
            buttonTool2.InstanceProps.IsFirstInGroup = true;
            ultraToolbar1.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            comboBoxTool1,
            comboBoxTool2,
            controlContainerTool1,
            comboBoxTool3,
            buttonTool1,
            buttonTool2});
            ultraToolbar1.Settings.AllowFloating = Infragistics.Win.DefaultableBoolean.False;
            ultraToolbar1.Text = "Capture";
            ultraToolbar2.DockedColumn = 0;
            ultraToolbar2.DockedRow = 0;
            ultraToolbar2.FloatingLocation = new System.Drawing.Point(151, 237);
            ultraToolbar2.FloatingSize = new System.Drawing.Size(165, 40);
            ultraToolbar2.IsMainMenuBar = true;
            ultraToolbar2.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            popupMenuTool1,
            popupMenuTool2,
            popupMenuTool3,
            popupMenuTool4,
            popupMenuTool5});
            ultraToolbar2.Settings.AllowFloating = Infragistics.Win.DefaultableBoolean.False;
            ultraToolbar2.Text = "MainMenu";
            ultraToolbar3.DockedColumn = 0;
            ultraToolbar3.DockedRow = 2;
            controlContainerTool2.Control = this._startTimeEditor;
            controlContainerTool2.InstanceProps.Width = 180;
            controlContainerTool3.Control = this._endTimeEditor;
            controlContainerTool3.InstanceProps.Width = 175;
            ultraToolbar3.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            controlContainerTool2,
            controlContainerTool3});
            ultraToolbar3.Settings.AllowFloating = Infragistics.Win.DefaultableBoolean.False;
            ultraToolbar3.Text = "Browse";
            this.ToolbarsManager.Toolbars.AddRange(new Infragistics.Win.UltraWinToolbars.UltraToolbar[] {
            ultraToolbar1,
            ultraToolbar2,
            ultraToolbar3});
            appearance1.Image = Properties.Resources.Help;
            buttonTool3.SharedProps.AppearancesSmall.Appearance = appearance1;
            buttonTool3.SharedProps.Caption = "Help button";
            buttonTool3.SharedProps.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageOnlyOnToolbars;
            popupMenuTool6.Settings.IsSideStripVisible = Infragistics.Win.DefaultableBoolean.False;
            popupMenuTool6.SharedProps.Caption = "File";
            buttonTool6.InstanceProps.IsFirstInGroup = true;
            buttonTool7.InstanceProps.IsFirstInGroup = true;
            popupMenuTool7.InstanceProps.IsFirstInGroup = true;
            buttonTool10.InstanceProps.IsFirstInGroup = true;
            popupMenuTool6.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool4,
            buttonTool5,
            buttonTool6,
            buttonTool7,
            buttonTool8,
            buttonTool9,
            popupMenuTool7,
            buttonTool10});
            popupMenuTool8.SharedProps.Caption = "Edit";
            buttonTool14.InstanceProps.IsFirstInGroup = true;
            popupMenuTool8.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool11,
            buttonTool12,
            buttonTool13,
            buttonTool14});
            popupMenuTool9.DropDownArrowStyle = default(Infragistics.Win.UltraWinToolbars.DropDownArrowStyle);
            popupMenuTool9.SharedProps.Caption = "Tools";
            buttonTool21.InstanceProps.IsFirstInGroup = true;
            popupMenuTool9.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool15,
            buttonTool16,
            buttonTool17,
            buttonTool18,
            buttonTool19,
            buttonTool20,
            buttonTool21,
            buttonTool22});
            popupMenuTool10.SharedProps.Caption = "View";
            stateButtonTool1.Checked = true;
            stateButtonTool1.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayCheckmark;
            stateButtonTool2.Checked = true;
            stateButtonTool2.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayCheckmark;
            comboBoxTool4.InstanceProps.IsFirstInGroup = true;
            stateButtonTool3.Checked = true;
            stateButtonTool3.InstanceProps.IsFirstInGroup = true;
            stateButtonTool3.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayCheckmark;
            popupMenuTool10.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            stateButtonTool1,
            stateButtonTool2,
            comboBoxTool4,
            comboBoxTool5,
            comboBoxTool6,
            stateButtonTool3});
            popupMenuTool11.SharedProps.Caption = "Help";
            buttonTool24.InstanceProps.IsFirstInGroup = true;
            popupMenuTool11.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool23,
            buttonTool24});
            appearance2.Image = Properties.Resources.NewAnalysis;
            buttonTool25.SharedProps.AppearancesSmall.Appearance = appearance2;
            buttonTool25.SharedProps.Caption = "&New Flow Capture...";
            buttonTool25.SharedProps.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
            buttonTool25.SharedProps.Shortcut = System.Windows.Forms.Shortcut.CtrlN;
            appearance3.Image = Properties.Resources.Browse;
            buttonTool26.SharedProps.AppearancesSmall.Appearance = appearance3;
            buttonTool26.SharedProps.Caption = "&Open Flow Capture...";
            buttonTool26.SharedProps.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
            buttonTool26.SharedProps.Shortcut = System.Windows.Forms.Shortcut.CtrlO;
            appearance4.Image = Properties.Resources.DisketTr;
            buttonTool27.SharedProps.AppearancesSmall.Appearance = appearance4;
            buttonTool27.SharedProps.Caption = "&Save Chart...";
            buttonTool27.SharedProps.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
            appearance5.Image = Properties.Resources.Print;
            buttonTool28.SharedProps.AppearancesSmall.Appearance = appearance5;
            buttonTool28.SharedProps.Caption = "&Print";
            buttonTool28.SharedProps.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
            buttonTool28.SharedProps.Shortcut = System.Windows.Forms.Shortcut.CtrlP;
            buttonTool29.SharedProps.Caption = "&Exit";
            buttonTool29.SharedProps.Shortcut = System.Windows.Forms.Shortcut.AltF4;
            appearance6.Image = Properties.Resources.Cut;
            buttonTool30.SharedProps.AppearancesSmall.Appearance = appearance6;
            buttonTool30.SharedProps.Caption = "Cu&t";
            buttonTool30.SharedProps.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
            buttonTool30.SharedProps.Shortcut = System.Windows.Forms.Shortcut.CtrlX;
            appearance7.Image = Properties.Resources.Copy;
            buttonTool31.SharedProps.AppearancesSmall.Appearance = appearance7;
            buttonTool31.SharedProps.Caption = "&Copy";
            buttonTool31.SharedProps.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
            buttonTool31.SharedProps.Shortcut = System.Windows.Forms.Shortcut.CtrlC;
            appearance8.Image = Properties.Resources.Paste;
            buttonTool32.SharedProps.AppearancesSmall.Appearance = appearance8;
            buttonTool32.SharedProps.Caption = "&Paste";
            buttonTool32.SharedProps.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
            buttonTool32.SharedProps.Shortcut = System.Windows.Forms.Shortcut.CtrlV;
            buttonTool33.SharedProps.Caption = "&Content...";
            buttonTool34.SharedProps.Caption = "&Close";
            appearance9.Image = Properties.Resources.Report;
            buttonTool35.SharedProps.AppearancesSmall.Appearance = appearance9;
            buttonTool35.SharedProps.Caption = "&Generate report...";
            appearance10.Image = Properties.Resources.Stop;
            buttonTool36.SharedProps.AppearancesSmall.Appearance = appearance10;
            buttonTool36.SharedProps.Caption = "&Stop Flow Capture";
            buttonTool36.SharedProps.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
            buttonTool36.SharedProps.Shortcut = System.Windows.Forms.Shortcut.CtrlT;
            buttonTool37.SharedProps.Caption = "&Cisco Config Viewer";
            buttonTool38.SharedProps.Caption = "&Ping";
            buttonTool39.SharedProps.Caption = "Port Sca&nner";
            buttonTool40.SharedProps.Caption = "&Telnet";
            buttonTool41.SharedProps.Caption = "T&raceroute";
            appearance11.Image = Properties.Resources.AppMap_Icon;
            buttonTool42.SharedProps.AppearancesSmall.Appearance = appearance11;
            buttonTool42.SharedProps.Caption = "Application &Mappings...";
            buttonTool42.SharedProps.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
            appearance12.Image = Properties.Resources.Keys;
            buttonTool43.SharedProps.AppearancesSmall.Appearance = appearance12;
            buttonTool43.SharedProps.Caption = "&SNMP Credentials";
            buttonTool43.SharedProps.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
            stateButtonTool4.Checked = true;
            stateButtonTool4.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayCheckmark;
            stateButtonTool4.SharedProps.Caption = "Hide &Inbound Traffic";
            stateButtonTool4.SharedProps.Shortcut = System.Windows.Forms.Shortcut.F9;
            stateButtonTool5.Checked = true;
            stateButtonTool5.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayCheckmark;
            stateButtonTool5.SharedProps.Caption = "Hide &Outbound Traffic";
            stateButtonTool5.SharedProps.Shortcut = System.Windows.Forms.Shortcut.F10;
            comboBoxTool7.SharedProps.Caption = "Period:";
            comboBoxTool7.SharedProps.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
            valueListItem1.DataValue = 5;
            valueListItem1.DisplayText = "5 min";
            valueListItem2.DataValue = 10;
            valueListItem2.DisplayText = "10 min";
            valueListItem3.DataValue = 15;
            valueListItem3.DisplayText = "15 min";
            valueListItem4.DataValue = 30;
            valueListItem4.DisplayText = "30 min";
            valueListItem5.DataValue = 45;
            valueListItem5.DisplayText = "45 min";
            valueListItem6.DataValue = 60;
            valueListItem6.DisplayText = "60 min";
            valueList1.ValueListItems.AddRange(new Infragistics.Win.ValueListItem[] {
            valueListItem1,
            valueListItem2,
            valueListItem3,
            valueListItem4,
            valueListItem5,
            valueListItem6});
            comboBoxTool7.ValueList = valueList1;
            comboBoxTool8.SharedProps.Caption = "Display:";
            comboBoxTool8.SharedProps.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
            valueListItem7.DataValue = 2;
            valueListItem7.DisplayText = "Top 2";
            valueListItem8.DataValue = 5;
            valueListItem8.DisplayText = "Top 5";
            valueListItem9.DataValue = 10;
            valueListItem9.DisplayText = "Top 10";
            valueListItem10.DataValue = 20;
            valueListItem10.DisplayText = "Top 20";
            valueListItem11.DataValue = 50;
            valueListItem11.DisplayText = "Top 50";
            valueList2.ValueListItems.AddRange(new Infragistics.Win.ValueListItem[] {
            valueListItem7,
            valueListItem8,
            valueListItem9,
            valueListItem10,
            valueListItem11});
            comboBoxTool8.ValueList = valueList2;
            comboBoxTool9.SharedProps.Caption = "Units:";
            comboBoxTool9.SharedProps.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
            valueListItem12.DataValue = 0;
            valueListItem12.DisplayText = "Bytes";
            valueListItem13.DataValue = 1;
            valueListItem13.DisplayText = "Kilobits";
            valueListItem14.DataValue = 2;
            valueListItem14.DisplayText = "Kilobytes";
            valueListItem15.DataValue = 3;
            valueListItem15.DisplayText = "Megabits";
            valueListItem16.DataValue = 4;
            valueListItem16.DisplayText = "Megabytes";
            valueListItem17.DataValue = 5;
            valueListItem17.DisplayText = "Gigabits";
            valueListItem18.DataValue = 6;
            valueListItem18.DisplayText = "Gigabytes";
            valueList3.ValueListItems.AddRange(new Infragistics.Win.ValueListItem[] {
            valueListItem12,
            valueListItem13,
            valueListItem14,
            valueListItem15,
            valueListItem16,
            valueListItem17,
            valueListItem18});
            comboBoxTool9.ValueList = valueList3;
            buttonTool44.SharedProps.Caption = "&About Netflow Realtime...";
            buttonTool46.InstanceProps.IsFirstInGroup = true;
            popupMenuTool12.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool45,
            buttonTool46});
            buttonTool47.SharedProps.Caption = "Map port...";
            buttonTool48.SharedProps.Caption = "Open View";
            popupMenuTool13.SharedProps.Caption = "&Recent";
            controlContainerTool4.Control = this.RefreshRateEditor;
            controlContainerTool4.SharedProps.Caption = "Refresh rate:";
            controlContainerTool4.SharedProps.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.TextOnlyInMenus;
            controlContainerTool4.SharedProps.Width = 157;
            stateButtonTool6.Checked = true;
            stateButtonTool6.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayCheckmark;
            stateButtonTool6.SharedProps.Caption = "Hide &Views Pane";
            stateButtonTool6.SharedProps.Shortcut = System.Windows.Forms.Shortcut.F11;
            controlContainerTool5.Control = this._startTimeEditor;
            controlContainerTool5.SharedProps.Caption = "Start Time:";
            controlContainerTool5.SharedProps.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
            controlContainerTool5.SharedProps.Width = 180;
            controlContainerTool6.Control = this._endTimeEditor;
            controlContainerTool6.SharedProps.Caption = "End Time:";
            controlContainerTool6.SharedProps.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
            controlContainerTool6.SharedProps.Width = 175;
            buttonTool49.SharedProps.Caption = "NetFlow Configurator";
            this.ToolbarsManager.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool3,
            popupMenuTool6,
            popupMenuTool8,
            popupMenuTool9,
            popupMenuTool10,
            popupMenuTool11,
            buttonTool25,
            buttonTool26,
            buttonTool27,
            buttonTool28,
            buttonTool29,
            buttonTool30,
            buttonTool31,
            buttonTool32,
            buttonTool33,
            buttonTool34,
            buttonTool35,
            buttonTool36,
            buttonTool37,
            buttonTool38,
            buttonTool39,
            buttonTool40,
            buttonTool41,
            buttonTool42,
            buttonTool43,
            stateButtonTool4,
            stateButtonTool5,
            comboBoxTool7,
            comboBoxTool8,
            comboBoxTool9,
            buttonTool44,
            popupMenuTool12,
            buttonTool47,
            buttonTool48,
            popupMenuTool13,
            controlContainerTool4,
            stateButtonTool6,
            controlContainerTool5,
            controlContainerTool6,
            buttonTool49});
            this.ToolbarsManager.ToolValueChanged += new Infragistics.Win.UltraWinToolbars.ToolEventHandler(this.Tool_ValueChanged);
            this.ToolbarsManager.BeforeToolDropdown += new Infragistics.Win.UltraWinToolbars.BeforeToolDropdownEventHandler(this.ToolbarsManager_BeforeToolDropdown);
            this.ToolbarsManager.ToolClick += new Infragistics.Win.UltraWinToolbars.ToolClickEventHandler(this.Toolbar_ToolClicked);
            // 
            // _categoryViewTree
            // 
            this._categoryViewTree.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            this._categoryViewTree.Dock = System.Windows.Forms.DockStyle.Fill;
            this._categoryViewTree.FullRowSelect = true;
            this._categoryViewTree.HideSelection = false;
            this._categoryViewTree.Location = new System.Drawing.Point(2, 20);
            this._categoryViewTree.Name = "_categoryViewTree";
            this._categoryViewTree.NodeConnectorColor = System.Drawing.SystemColors.ControlDark;
            _override1.AllowCopy = Infragistics.Win.DefaultableBoolean.True;
            _override1.AllowCut = Infragistics.Win.DefaultableBoolean.False;
            _override1.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
            _override1.AllowPaste = Infragistics.Win.DefaultableBoolean.False;
            _override1.NodeDoubleClickAction = (Infragistics.Win.UltraWinTree.NodeDoubleClickAction)1;
            _override1.SelectionType = (Infragistics.Win.UltraWinTree.SelectType)1;
            _override1.Sort = (Infragistics.Win.UltraWinTree.SortType)1;
            this._categoryViewTree.Override = _override1;
            this._categoryViewTree.ScrollBounds = default(Infragistics.Win.UltraWinTree.ScrollBounds);
            this._categoryViewTree.Size = new System.Drawing.Size(245, 453);
            this._categoryViewTree.TabIndex = 0;
            this._categoryViewTree.SelectedCategoryNodeChanged += new System.EventHandler<SelectedCategoryNodeChanged>(this.ViewTree_SelectedCategoryNodeChanged);
            // 
            // Form_Fill_Panel
            // 
            this.Form_Fill_Panel.Controls.Add(this.viewsTrafficSplitter);
            this.Form_Fill_Panel.Cursor = System.Windows.Forms.Cursors.Default;
            this.Form_Fill_Panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Form_Fill_Panel.Location = new System.Drawing.Point(0, 74);
            this.Form_Fill_Panel.Name = "Form_Fill_Panel";
            this.Form_Fill_Panel.Size = new System.Drawing.Size(952, 475);
            this.Form_Fill_Panel.TabIndex = 0;
            // 
            // viewsTrafficSplitter
            // 
            this.viewsTrafficSplitter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.viewsTrafficSplitter.Location = new System.Drawing.Point(0, 0);
            this.viewsTrafficSplitter.Name = "viewsTrafficSplitter";
            this.viewsTrafficSplitter.Panel1.Controls.Add(this.ultraGroupBox1);
            this.viewsTrafficSplitter.Panel1MinSize = 40;
            this.viewsTrafficSplitter.Panel2.Controls.Add(this.pnlSplitControls);
            this.viewsTrafficSplitter.Size = new System.Drawing.Size(952, 475);
            this.viewsTrafficSplitter.SplitterDistance = 249;
            this.viewsTrafficSplitter.TabIndex = 6;
            // 
            // ultraGroupBox1
            // 
            this.ultraGroupBox1.Controls.Add(this._categoryViewTree);
            this.ultraGroupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            appearance13.Image = Properties.Resources.Views;
            this.ultraGroupBox1.HeaderAppearance = appearance13;
            this.ultraGroupBox1.Location = new System.Drawing.Point(0, 0);
            this.ultraGroupBox1.Name = "ultraGroupBox1";
            this.ultraGroupBox1.Size = new System.Drawing.Size(249, 475);
            this.ultraGroupBox1.TabIndex = 0;
            this.ultraGroupBox1.Text = "Views";
            this.ultraGroupBox1.ViewStyle = (Infragistics.Win.Misc.GroupBoxViewStyle)2;
            // 
            // pnlSplitControls
            // 
            this.pnlSplitControls.Controls.Add(this.trafficControlsSplitter);
            this.pnlSplitControls.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlSplitControls.Location = new System.Drawing.Point(0, 0);
            this.pnlSplitControls.Name = "pnlSplitControls";
            this.pnlSplitControls.Size = new System.Drawing.Size(699, 475);
            this.pnlSplitControls.TabIndex = 0;
            // 
            // trafficControlsSplitter
            // 
            this.trafficControlsSplitter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.trafficControlsSplitter.Location = new System.Drawing.Point(0, 0);
            this.trafficControlsSplitter.Name = "trafficControlsSplitter";
            this.trafficControlsSplitter.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.trafficControlsSplitter.Panel1.Controls.Add(this.controlTrafficIn);
            this.trafficControlsSplitter.Panel1MinSize = 30;
            this.trafficControlsSplitter.Panel2.Controls.Add(this.controlTrafficOut);
            this.trafficControlsSplitter.Panel2MinSize = 30;
            this.trafficControlsSplitter.Size = new System.Drawing.Size(699, 475);
            this.trafficControlsSplitter.SplitterDistance = 235;
            this.trafficControlsSplitter.TabIndex = 0;
            // 
            // controlTrafficIn
            // 
            this.controlTrafficIn.AllowDrop = true;
            this.controlTrafficIn.ChartTitle = "Traffic Alalysis by Application";
            this.controlTrafficIn.CloseButtonVisible = true;
            this.controlTrafficIn.Dock = System.Windows.Forms.DockStyle.Fill;
            this.controlTrafficIn.IconImage = Properties.Resources.TrafficIn;
            this.controlTrafficIn.Location = new System.Drawing.Point(0, 0);
            this.controlTrafficIn.Name = "controlTrafficIn";
            this.controlTrafficIn.Size = new System.Drawing.Size(699, 235);
            this.controlTrafficIn.SplitterDistance = 145;
            this.controlTrafficIn.TabIndex = 0;
            this.controlTrafficIn.Title = "Inbound Traffic";
            this.controlTrafficIn.UnitColumn = null;
            this.controlTrafficIn.UnitDisplay = UnitType.Kilobits;
            this.controlTrafficIn.CloseButtonClicked += new System.EventHandler(this.ControlTraffic_CloseClicked);
            // 
            // controlTrafficOut
            // 
            this.controlTrafficOut.AllowDrop = true;
            this.controlTrafficOut.ChartTitle = "Traffic Alalysis by Application";
            this.controlTrafficOut.CloseButtonVisible = true;
            this.controlTrafficOut.Dock = System.Windows.Forms.DockStyle.Fill;
            this.controlTrafficOut.IconImage = Properties.Resources.TrafficOut;
            this.controlTrafficOut.Location = new System.Drawing.Point(0, 0);
            this.controlTrafficOut.Name = "controlTrafficOut";
            this.controlTrafficOut.Size = new System.Drawing.Size(699, 236);
            this.controlTrafficOut.SplitterDistance = 145;
            this.controlTrafficOut.TabIndex = 0;
            this.controlTrafficOut.Title = "Outbound Traffic";
            this.controlTrafficOut.UnitColumn = null;
            this.controlTrafficOut.UnitDisplay = UnitType.Kilobits;
            this.controlTrafficOut.CloseButtonClicked += new System.EventHandler(this.ControlTraffic_CloseClicked);
            // 
            // _TrafficForm_Toolbars_Dock_Area_Left
            // 
            this._TrafficForm_Toolbars_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._TrafficForm_Toolbars_Dock_Area_Left.BackColor = System.Drawing.SystemColors.Control;
            this._TrafficForm_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
            this._TrafficForm_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
            this._TrafficForm_Toolbars_Dock_Area_Left.Location = new System.Drawing.Point(0, 74);
            this._TrafficForm_Toolbars_Dock_Area_Left.Name = "_TrafficForm_Toolbars_Dock_Area_Left";
            this._TrafficForm_Toolbars_Dock_Area_Left.Size = new System.Drawing.Size(0, 475);
            this._TrafficForm_Toolbars_Dock_Area_Left.ToolbarsManager = this.ToolbarsManager;
            // 
            // _TrafficForm_Toolbars_Dock_Area_Right
            // 
            this._TrafficForm_Toolbars_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._TrafficForm_Toolbars_Dock_Area_Right.BackColor = System.Drawing.SystemColors.Control;
            this._TrafficForm_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
            this._TrafficForm_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
            this._TrafficForm_Toolbars_Dock_Area_Right.Location = new System.Drawing.Point(952, 74);
            this._TrafficForm_Toolbars_Dock_Area_Right.Name = "_TrafficForm_Toolbars_Dock_Area_Right";
            this._TrafficForm_Toolbars_Dock_Area_Right.Size = new System.Drawing.Size(0, 475);
            this._TrafficForm_Toolbars_Dock_Area_Right.ToolbarsManager = this.ToolbarsManager;
            // 
            // _TrafficForm_Toolbars_Dock_Area_Top
            // 
            this._TrafficForm_Toolbars_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._TrafficForm_Toolbars_Dock_Area_Top.BackColor = System.Drawing.SystemColors.Control;
            this._TrafficForm_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
            this._TrafficForm_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
            this._TrafficForm_Toolbars_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
            this._TrafficForm_Toolbars_Dock_Area_Top.Name = "_TrafficForm_Toolbars_Dock_Area_Top";
            this._TrafficForm_Toolbars_Dock_Area_Top.Size = new System.Drawing.Size(952, 74);
            this._TrafficForm_Toolbars_Dock_Area_Top.ToolbarsManager = this.ToolbarsManager;
            // 
            // _TrafficForm_Toolbars_Dock_Area_Bottom
            // 
            this._TrafficForm_Toolbars_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._TrafficForm_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.SystemColors.Control;
            this._TrafficForm_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
            this._TrafficForm_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
            this._TrafficForm_Toolbars_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 549);
            this._TrafficForm_Toolbars_Dock_Area_Bottom.Name = "_TrafficForm_Toolbars_Dock_Area_Bottom";
            this._TrafficForm_Toolbars_Dock_Area_Bottom.Size = new System.Drawing.Size(952, 0);
            this._TrafficForm_Toolbars_Dock_Area_Bottom.ToolbarsManager = this.ToolbarsManager;
            // 
            // StatusBar
            // 
            this.StatusBar.Location = new System.Drawing.Point(0, 549);
            this.StatusBar.Name = "StatusBar";
            ultraStatusPanel1.Key = "StatusText";
            ultraStatusPanel1.SizingMode = (Infragistics.Win.UltraWinStatusBar.PanelSizingMode)3;
            ultraStatusPanel1.WrapText = Infragistics.Win.DefaultableBoolean.False;
            appearance14.TextHAlignAsString = "Center";
            ultraStatusPanel2.Appearance = appearance14;
            ultraStatusPanel2.Key = "InterfaceName";
            ultraStatusPanel2.Padding = new System.Drawing.Size(5, 0);
            ultraStatusPanel2.SizingMode = (Infragistics.Win.UltraWinStatusBar.PanelSizingMode)1;
            ultraStatusPanel2.Text = "Ethernet0";
            ultraStatusPanel2.ToolTipText = "Name of interface";
            ultraStatusPanel2.WrapText = Infragistics.Win.DefaultableBoolean.False;
            appearance15.Image = Properties.Resources.TrafficIn;
            appearance15.ImageHAlign = Infragistics.Win.HAlign.Left;
            appearance15.TextHAlignAsString = "Left";
            ultraStatusPanel3.Appearance = appearance15;
            ultraStatusPanel3.Key = "TrafficIn";
            ultraStatusPanel3.Padding = new System.Drawing.Size(4, 0);
            ultraStatusPanel3.SizingMode = (Infragistics.Win.UltraWinStatusBar.PanelSizingMode)1;
            ultraStatusPanel3.Text = "493 Kbps";
            ultraStatusPanel3.ToolTipText = "Inbound traffic utilization";
            ultraStatusPanel3.Width = 75;
            ultraStatusPanel3.WrapText = Infragistics.Win.DefaultableBoolean.False;
            appearance16.Image = Properties.Resources.TrafficOut;
            appearance16.ImageHAlign = Infragistics.Win.HAlign.Left;
            appearance16.TextHAlignAsString = "Left";
            ultraStatusPanel4.Appearance = appearance16;
            ultraStatusPanel4.Key = "TrafficOut";
            ultraStatusPanel4.Padding = new System.Drawing.Size(4, 0);
            ultraStatusPanel4.SizingMode = (Infragistics.Win.UltraWinStatusBar.PanelSizingMode)1;
            ultraStatusPanel4.Text = "224 Kbps";
            ultraStatusPanel4.ToolTipText = "Outbound traffic utilization";
            ultraStatusPanel4.Width = 75;
            ultraStatusPanel4.WrapText = Infragistics.Win.DefaultableBoolean.False;
            appearance17.Image = Properties.Resources.CalendarTr;
            appearance17.ImageHAlign = Infragistics.Win.HAlign.Left;
            appearance17.TextHAlignAsString = "Left";
            ultraStatusPanel5.Appearance = appearance17;
            ultraStatusPanel5.Key = "TimeRemaining";
            ultraStatusPanel5.Padding = new System.Drawing.Size(4, 0);
            ultraStatusPanel5.SizingMode = (Infragistics.Win.UltraWinStatusBar.PanelSizingMode)1;
            ultraStatusPanel5.Text = "45 m 22 sec";
            ultraStatusPanel5.ToolTipText = "Time remaining";
            ultraStatusPanel5.Width = 85;
            ultraStatusPanel5.WrapText = Infragistics.Win.DefaultableBoolean.False;
            appearance18.Image = Properties.Resources.DisketTr;
            appearance18.ImageHAlign = Infragistics.Win.HAlign.Left;
            appearance18.TextHAlignAsString = "Left";
            ultraStatusPanel6.Appearance = appearance18;
            ultraStatusPanel6.Key = "StorageSpace";
            ultraStatusPanel6.Padding = new System.Drawing.Size(4, 0);
            ultraStatusPanel6.SizingMode = (Infragistics.Win.UltraWinStatusBar.PanelSizingMode)1;
            ultraStatusPanel6.Text = "75 %";
            ultraStatusPanel6.ToolTipText = "Storage space";
            ultraStatusPanel6.Width = 55;
            ultraStatusPanel6.WrapText = Infragistics.Win.DefaultableBoolean.False;
            this.StatusBar.Panels.AddRange(new Infragistics.Win.UltraWinStatusBar.UltraStatusPanel[] {
            ultraStatusPanel1,
            ultraStatusPanel2,
            ultraStatusPanel3,
            ultraStatusPanel4,
            ultraStatusPanel5,
            ultraStatusPanel6});
            this.StatusBar.Size = new System.Drawing.Size(952, 23);
            this.StatusBar.TabIndex = 5;
            // 
            // TrafficForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(952, 572);
            this.Controls.Add(this._startTimeEditor);
            this.Controls.Add(this._endTimeEditor);
            this.Controls.Add(this.RefreshRateEditor);
            this.Controls.Add(this.Form_Fill_Panel);
            this.Controls.Add(this._TrafficForm_Toolbars_Dock_Area_Left);
            this.Controls.Add(this._TrafficForm_Toolbars_Dock_Area_Right);
            this.Controls.Add(this._TrafficForm_Toolbars_Dock_Area_Top);
            this.Controls.Add(this._TrafficForm_Toolbars_Dock_Area_Bottom);
            this.Controls.Add(this.StatusBar);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Location = new System.Drawing.Point(120, 120);
            this.Name = "TrafficForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Traffic";
            ((System.ComponentModel.ISupportInitialize)(this.RefreshRateEditor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ToolbarsManager)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._categoryViewTree)).EndInit();
            this.Form_Fill_Panel.ResumeLayout(false);
            this.viewsTrafficSplitter.Panel1.ResumeLayout(false);
            this.viewsTrafficSplitter.Panel2.ResumeLayout(false);
            this.viewsTrafficSplitter.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).EndInit();
            this.ultraGroupBox1.ResumeLayout(false);
            this.pnlSplitControls.ResumeLayout(false);
            this.trafficControlsSplitter.Panel1.ResumeLayout(false);
            this.trafficControlsSplitter.Panel2.ResumeLayout(false);
            this.trafficControlsSplitter.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.ComponentModel.IContainer components;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsManager ToolbarsManager;
        private System.Windows.Forms.Panel Form_Fill_Panel;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _TrafficForm_Toolbars_Dock_Area_Left;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _TrafficForm_Toolbars_Dock_Area_Right;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _TrafficForm_Toolbars_Dock_Area_Top;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _TrafficForm_Toolbars_Dock_Area_Bottom;
        private CategoryPaneView _categoryViewTree;
        private Infragistics.Win.UltraWinStatusBar.UltraStatusBar StatusBar;
        private System.Windows.Forms.NumericUpDown RefreshRateEditor;
        private ControlTraffic.ControlTraffic controlTrafficOut;
        private ControlTraffic.ControlTraffic controlTrafficIn;
        private System.Windows.Forms.SplitContainer viewsTrafficSplitter;
        private System.Windows.Forms.Panel pnlSplitControls;
        private System.Windows.Forms.SplitContainer trafficControlsSplitter;
        private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox1;
        private System.Windows.Forms.DateTimePicker _endTimeEditor;
        private System.Windows.Forms.DateTimePicker _startTimeEditor;

        #endregion

        /// <summary>
        /// Store from the strategy, released in Dispose.
        /// </summary>
        private INetFlowDataStore mNetFlowStore;
        private IServiceRegistry mServiceRegistry;
        /// <summary>
        /// Index 0 is the inbound controller and index 1 the outbound one.
        /// </summary>
        private List<DataController> mControllers;
        private List<ControlTraffic.ITrafficControlView> mTrafficViews;
        private INetFlowViewStrategy _strategy;
        private RecentFilesMenuHelper _menuHelper;
        /// <summary>
        /// Built in CreateFilters; ApplyLegendFilters resets and sets its Protocol on every
        /// selection change.
        /// </summary>
        private DisplayFilters.ServiceDisplayFilter _portsFilter;

        /// <summary>
        /// True until OnShown; RefreshViews returns early while it is set.
        /// </summary>
        private bool mIsLoading = true;
        /// <summary>
        /// Legend filter for the Protocols root node and the display filter for the Protocol
        /// column.
        /// </summary>
        private DisplayFilters.ProtocolDisplayFilter _protocolFilter = new DisplayFilters.ProtocolDisplayFilter();
        private static readonly Log _log = new Log();
        /// <summary>
        /// Static, so every TrafficForm instance shares one list.
        /// </summary>
        private static List<TrafficForm> _openForms = new List<TrafficForm>();
        /// <summary>
        /// One static settings object for all forms: each close writes its values, and the next
        /// form to load reads what the last close saved.
        /// </summary>
        private static TrafficFormSettings _settings = new TrafficFormSettings();
    }
}
