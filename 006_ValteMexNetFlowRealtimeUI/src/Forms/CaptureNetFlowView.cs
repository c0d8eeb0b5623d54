/*
 * Drives a live capture on one network interface and its view. Setting NetFlowView binds a query
 * service filtered to the interface's SNMP index, starts the shared collector writing into the
 * data store, and starts two WinForms timers. The first is a one-second countdown that updates the
 * status bar and stops capture after one hour or at the size cap. The second refreshes the views
 * at the user's rate. Capture ends through the collector's CaptureStopped event, which switches
 * the view from live display to browsing a stored date range.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinTree;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinStatusBar;
using ValteMex.NetFlow.Core;
using TrafficMonitor;
using ValteMex.NetFlowRealtime.UI.Forms.DisplayFilters;
using ValteMex.Common;
using ValteMex.NetFlowRealtime.UI.Resources;
using ValteMex.Common.Utility;

namespace ValteMex.NetFlowRealtime.UI.Forms
{
    class CaptureNetFlowView : DisposableBase, INetFlowViewStrategy
    {
        /// <summary>
        /// Capture stops once the store's CurrentSize reaches this many bytes, and the status bar's
        /// storage percentage is measured against it.
        /// </summary>
        const long MaxResultFileSize = 2100000000;    //2.1Gig

        private INetFlowDataStore _netflowStore;
        private NetworkInterfaceInfo _interfaceInfo;
        private NetFlowCollector _collector;
        private INetFlowView _netFlowView;
        private Timer _countdownTimer;
        private Timer _trafficTimer;
        private bool _capturing;
        private CategoryViewHelper _viewHelper;

        /// <summary>
        /// Remaining capture time, cut by one second per countdown tick; from one hour it reaches
        /// exactly zero after 3600 ticks.
        /// </summary>
        private TimeSpan mTimerCountDown = TimeSpan.FromHours(1);

        public CaptureNetFlowView(INetFlowDataStore netflowStore, NetworkInterfaceInfo interfaceInfo, NetFlowCollector collector)
        {
            this._netflowStore = netflowStore;
            this._interfaceInfo = interfaceInfo;
            this._collector = collector;
            this._interfaceInfo = interfaceInfo;
        }

        /// <summary>
        /// The view must be stored first because SetupTimers reads its RefreshRate, and the timers
        /// must exist before StartCollecting starts them.
        /// </summary>
        private void Initialize(INetFlowView view)
        {
            this._netFlowView = view;

            INetFlowQueryService service = this._netflowStore.GetQueryService();
            service.TrafficDirection = TrafficDirection.All;
            service.InterfaceIndex = this._interfaceInfo.SnmpIndex;

            this._viewHelper = new CategoryViewHelper(this._netFlowView,service);

            this._collector.GetInterface(this._interfaceInfo.SnmpIndex).Name = this._interfaceInfo.InterfaceName;
            this._netFlowView.SetStatusBarText("InterfaceName", this._interfaceInfo.InterfaceName);
            this._netFlowView.Text = this._interfaceInfo.DeviceName + " - " + this._interfaceInfo.InterfaceName;
            this._netFlowView.ToolClicked += new EventHandler<ToolEventArgs>(ToolClicked);
            this._netFlowView.Closing += new CancelEventHandler(ViewClosing);
            this._netFlowView.DisplayDateControls(false);
            this.SetupTimers();

            this.StartCollecting();
        }

        protected override void Dispose(bool disposing)
        {
            // A view that was never attached (the window never loaded) has no timers to stop.
            if (disposing && this._netFlowView != null)
            {
                // The collector is asked to stop the capture before the timers that feed the
                // status bar are torn down.
                if (this.IsCapturing) this.StopCollecting();
                this._trafficTimer.Stop();
                this._countdownTimer.Stop();
                this._countdownTimer.Dispose();
                this._trafficTimer.Dispose();
                this._netFlowView.ToolClicked -= new EventHandler<ToolEventArgs>(ToolClicked);
            }
            base.Dispose(disposing);
        }

        private void ToolClicked(object sender, ToolEventArgs e)
        {
            if (e.Tool == "Stop Analysis")
            {
                StopCollecting();
            }
        }

        private void ViewClosing(object sender, CancelEventArgs e)
        {
            if (IsCapturing)
            {
                DialogResult res = MessageBox.Show(
                    this._netFlowView as IWin32Window,
                    Resources.Messages.CaptureInProgress,
                    Application.ProductName,
                    MessageBoxButtons.YesNo,
                    MessageBoxIcon.Question,
                    MessageBoxDefaultButton.Button2);
                // No is the default button, so closing is cancelled unless the user explicitly
                // answers Yes.
                e.Cancel = res != DialogResult.Yes;
            }
        }

        private void SetupTimers()
        {
            this._countdownTimer = new Timer();
            this._countdownTimer.Interval = 1000;
            this._countdownTimer.Tick += new EventHandler(CountDownTimer_Tick);

            this._trafficTimer = new Timer();
            // RefreshRate is in seconds and Interval in milliseconds, so a rate of 5 gives 5000.
            this._trafficTimer.Interval = this._netFlowView.RefreshRate * 1000;
            this._trafficTimer.Tick += new EventHandler(TrafficTimer_Tick);
        }

        private bool TimeLimitReached
        {
            // Exact equality holds because the countdown only drops by whole seconds from a
            // whole-hour start.
            get { return mTimerCountDown.TotalSeconds == 0; }
        }

        #region properties

        public DateTime StartTime
        {
            get
            {
                if (this.IsCapturing)
                {
                    // While capturing, the window slides with the clock: a DisplayPeriod of 15
                    // starts 15 minutes before now.
                    TimeSpan span = TimeSpan.FromMinutes(this._netFlowView.DisplayPeriod);
                    return this.EndTime.Subtract(span);
                }
                else
                {
                    return this._netFlowView.MinTime;
                }
            }
        }

        public DateTime EndTime
        {
            get
            {
                if (this.IsCapturing)
                {
                    return DateTime.Now;
                }
                else
                {
                    return this._netFlowView.MaxTime;
                }
            }
        }
        #endregion

        public bool IsCapturing
        {
            get { return this._capturing; }
        }


        private bool StorageLimitReached
        {
            get { return this._netflowStore.CurrentSize >= MaxResultFileSize; }
        }


        public INetFlowView NetFlowView
        {
            get
            {
                return _netFlowView;
            }
            set
            {
                Initialize(value);
            }
        }

        public INetFlowDataStore NetFlowDataStore
        {
            get
            {
                return _netflowStore;
            }
        }

        public int InterfaceIndex
        {
            get { return this._interfaceInfo.SnmpIndex; }
        }

        private void StartCollecting()
        {
            this._netFlowView.DisplayCaptureControls(true);
            this._countdownTimer.Start();
            this._trafficTimer.Start();
            this._netFlowView.ToolValueChanged += new EventHandler<ToolEventArgs>(ToolValueChanged);
            // CaptureStopped is attached here and detached in its own handler, so each capture run
            // holds one subscription.
            this._collector.CaptureStopped += new EventHandler<CollectorCaptureEventArgs>(CaptureStopped);
            this._collector.StartCapture(this._netflowStore, this._interfaceInfo.SnmpIndex);
            this._capturing = true;
        }

        private void CaptureStopped(object sender, CollectorCaptureEventArgs e)
        {
            // The collector is shared and reports stops for other captures too, so only this store
            // and interface index are handled.
            if (e.Store.Equals(this._netflowStore) && e.Nic.SNMPIndex == this._interfaceInfo.SnmpIndex)
            {
                this._capturing = false;
                this._trafficTimer.Stop();
                this._countdownTimer.Stop();
                this._collector.CaptureStopped -= new EventHandler<CollectorCaptureEventArgs>(CaptureStopped);
                this._netFlowView.DisplayCaptureControls(false);
                this._netFlowView.DisplayDateControls(true);

                // A query service filtered like the one in Initialize supplies the earliest and
                // latest stored times that bound the date controls.
                INetFlowQueryService service = this._netflowStore.GetQueryService();
                service.TrafficDirection = TrafficDirection.All;
                service.InterfaceIndex = this._interfaceInfo.SnmpIndex;

                this._netFlowView.MinTime = service.GetMinDate();
                this._netFlowView.MaxTime = service.GetMaxDate();

                if (this._netflowStore.DiscardedRecords > 0)
                {
                    string msg = string.Format(Messages.DiscardedRecords, this._netflowStore.DiscardedRecords);
                    MessageBox.Show(msg, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
        }

        private void StopCollecting()
        {
            // This only requests the stop; the capture flag, timers and controls are reset when
            // the collector raises CaptureStopped.
            this._collector.StopCapture(this._netflowStore);
        }

        private void CountDownTimer_Tick(object sender, EventArgs e)
        {
            mTimerCountDown = mTimerCountDown.Subtract(TimeSpan.FromSeconds(1));

            // Only Minutes and Seconds are shown, so one hour minus one tick reads 59 m 59 sec.
            string time = string.Format("{0} m {1} sec", mTimerCountDown.Minutes, mTimerCountDown.Seconds);
            this._netFlowView.SetStatusBarText("TimeRemaining", time);
            // Either limit stops this timer, so this tick is the last and the limit message below
            // appears once.
            if (this.TimeLimitReached || this.StorageLimitReached)
            {
                this.StopCollecting();
                this._countdownTimer.Stop();
            }

            UpdateSizeStatus();
            UpdateStatusBarTraffics();

            // Storage is checked first, so when both limits hit on the same tick only the storage
            // message is shown.
            if (this.StorageLimitReached)
            {
                string msg = Messages.StorageLimitReached;
                MessageBox.Show(msg, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            else if (this.TimeLimitReached)
            {
                string msg = Messages.TimeLimitReached;
                MessageBox.Show(msg, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        private void TrafficTimer_Tick(object sender, EventArgs e)
        {
            // Pausing during the refresh keeps ticks from piling up behind a slow refresh; the
            // next interval counts from when it ends.
            this._trafficTimer.Stop();
            this._netFlowView.RefreshViews();
            this._viewHelper.RefreshTreeNodes();
            this._trafficTimer.Start();
        }

        private void UpdateSizeStatus()
        {
            long currentSize = this._netflowStore.CurrentSize;
            long totalSize = MaxResultFileSize;
            // The division is done on long values, so the percentage is truncated: 1,050,000,000
            // bytes gives 105,000,000,000 / 2,100,000,000 = 50.
            double usedSpace = (currentSize * 100) / totalSize;
            string value = string.Format("{0}%", usedSpace);
            this._netFlowView.SetStatusBarText("StorageSpace", value);

        }

        private void UpdateStatusBarTraffics()
        {
           this._netFlowView.SetStatusBarText("TrafficIn",GetBandwidthDisplay(this._interfaceInfo.InTraffic));
           this._netFlowView.SetStatusBarText("TrafficOut",GetBandwidthDisplay(this._interfaceInfo.OutTraffic));
        }

        private static string GetBandwidthDisplay(double bytes)
        {
            return ByteFormatter.Format(Convert.ToInt64(bytes), DataType.Data, MeasurementType.Bytes, false);
        }

        private void ToolValueChanged(object sender, ToolEventArgs e)
        {
            switch (e.Tool)
            {
                case "StartTime":
                case "Endtime":
                    this._netFlowView.RefreshViews();
                    break;
                case "Refresh rate":
                    // When not capturing, the new rate is not applied here; when capturing,
                    // toggling Enabled restarts the timer with the new interval.
                    if (this._capturing)
                    {
                        this._trafficTimer.Enabled = false;
                        this._trafficTimer.Interval = this._netFlowView.RefreshRate * 1000;
                        this._trafficTimer.Enabled = true;
                    }
                    break;
            }
        }
    }
}
