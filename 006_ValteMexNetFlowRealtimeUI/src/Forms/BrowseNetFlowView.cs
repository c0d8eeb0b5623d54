using System;
using System.Collections.Generic;
using System.Linq;
using ValteMex.Common;
using ValteMex.NetFlow.Core;
using ValteMex.NetFlow.Processing;

namespace ValteMex.NetFlowRealtime.UI.Forms
{
    /// <summary>
    /// Strategy for a capture file opened from disk: nothing is collected, the view shows the
    /// stored records between the dates the user picks, bounded by the earliest and latest
    /// records of the file.
    /// </summary>
    class BrowseNetFlowView : DisposableBase, INetFlowViewStrategy
    {
        private INetFlowDataStore _netflowStore;
        private INetFlowView _netFlowView;
        private CategoryViewHelper _viewHelper;
        private readonly NodeInterfaceID _interface;

        /// <summary>
        /// The interface is the one the capture recorded; a file without one shows the traffic of
        /// every interface.
        /// </summary>
        public BrowseNetFlowView(INetFlowDataStore netflowStore)
        {
            _netflowStore = netflowStore;
            IList<NodeInterfaceID> interfaces = netflowStore.InterfacesDAL.GetInterfaces();
            _interface = interfaces.Count > 0 ? interfaces[0] : null;
        }

        /// <summary>
        /// Runs when NetFlowView is assigned. The date range is set before ToolValueChanged is
        /// hooked, so the range setup does not query; the tree is then filled once.
        /// </summary>
        private void Initialize(INetFlowView view)
        {
            _netFlowView = view;

            INetFlowQueryService service = _netflowStore.GetQueryService();
            service.TrafficDirection = TrafficDirection.All;
            service.InterfaceIndex = InterfaceIndex;

            _viewHelper = new CategoryViewHelper(_netFlowView, service);

            if (_interface != null)
            {
                _netFlowView.SetStatusBarText("InterfaceName", _interface.InterfaceName);
                string deviceName = _netflowStore.NodesDAL.GetNodes().First(n => n.Id == _interface.NodeId).Caption;
                _netFlowView.Text = deviceName + " - " + _interface.InterfaceName;
            }
            _netFlowView.DisplayCaptureControls(false);
            _netFlowView.DisplayDateControls(true);

            _netFlowView.MinTime = service.GetMinDate();
            _netFlowView.MaxTime = service.GetMaxDate();

            _netFlowView.ToolValueChanged += ToolValueChanged;
            _viewHelper.RefreshTreeNodes();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && _netFlowView != null)
            {
                _netFlowView.ToolValueChanged -= ToolValueChanged;
            }
            base.Dispose(disposing);
        }

        private void ToolValueChanged(object sender, ToolEventArgs e)
        {
            switch (e.Tool)
            {
                case "StartTime":
                case "Endtime":
                    _netFlowView.RefreshViews();
                    break;
            }
        }

        public INetFlowDataStore NetFlowDataStore
        {
            get { return _netflowStore; }
        }

        public int InterfaceIndex
        {
            get { return _interface != null ? _interface.InterfaceIndex : 0; }
        }

        public DateTime StartTime
        {
            get { return _netFlowView.MinTime; }
        }

        public DateTime EndTime
        {
            get { return _netFlowView.MaxTime; }
        }

        public bool IsCapturing
        {
            get { return false; }
        }

        public INetFlowView NetFlowView
        {
            get { return _netFlowView; }
            set { Initialize(value); }
        }
    }
}
