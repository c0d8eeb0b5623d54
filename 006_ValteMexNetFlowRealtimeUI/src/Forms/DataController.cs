using System;
using System.Data;
using ValteMex.NetFlow.Core;

namespace ValteMex.NetFlowRealtime.UI.Forms
{
    /// <summary>
    /// Feeds one traffic control from one query service: the selected category node decides which
    /// statistics query runs (the whole category for a top node, one item for a child node), and
    /// its Stats and Summary tables become the control's chart and grid.
    /// </summary>
    class DataController : IDisposable
    {
        private const string ChartTableName = "Stats";
        private const string GridTableName = "Summary";

        private INetFlowQueryService _queryService;
        private ControlTraffic.ControlTraffic _view;

        private NetFlowDataCategory _category = NetFlowDataCategory.None;
        private object _data;
        private int _limit;
        private DateTime _startTime;
        private DateTime _endTime;

        public DataController(INetFlowQueryService queryService, ControlTraffic.ControlTraffic view)
        {
            _queryService = queryService;
            _view = view;
        }

        /// <summary>
        /// While true (a running capture), each refresh moves the query window to end now, keeping
        /// its length, so new records show without a new selection.
        /// </summary>
        public bool AppendCurrentTime { get; set; }

        /// <summary>
        /// Stores the query for the next RefreshView. data is the node's value: null for a
        /// category's top node, a port for applications, an address or domain for the others and
        /// a protocol number for protocols.
        /// </summary>
        public void SetQueryData<T>(NetFlowDataCategory category, T data, int limit, DateTime startTime, DateTime endTime)
        {
            _category = category;
            _data = data;
            _limit = limit;
            _startTime = startTime;
            _endTime = endTime;
        }

        /// <summary>
        /// Runs the stored query and shows its result. Nothing happens before a query is set.
        /// </summary>
        public void RefreshView()
        {
            if (_category == NetFlowDataCategory.None)
            {
                return;
            }

            if (AppendCurrentTime)
            {
                DateTime now = DateTime.Now;
                _startTime = now - (_endTime - _startTime);
                _endTime = now;
            }

            // The tables stay bound to the control, so the set is not disposed here.
            DataSet result = Query();
            if (result != null)
            {
                _view.SetData(result.Tables[ChartTableName], result.Tables[GridTableName]);
            }
        }

        public void ClearView()
        {
            _view.Clear();
        }

        private DataSet Query()
        {
            switch (_category)
            {
                case NetFlowDataCategory.Applications:
                    return _data == null
                        ? _queryService.GetApplicationStats(_limit, _startTime, _endTime)
                        : _queryService.GetApplicationStats(Convert.ToUInt16(_data), _limit, _startTime, _endTime);
                case NetFlowDataCategory.Conversations:
                    return _data == null
                        ? _queryService.GetConversationStats(_limit, _startTime, _endTime)
                        : _queryService.GetConversationStats(_data.ToString(), _limit, _startTime, _endTime);
                case NetFlowDataCategory.Domains:
                    return _data == null
                        ? _queryService.GetDomainStats(_limit, _startTime, _endTime)
                        : _queryService.GetDomainStats(_data.ToString(), _limit, _startTime, _endTime);
                case NetFlowDataCategory.Endpoints:
                    return _data == null
                        ? _queryService.GetEndpointStats(_limit, _startTime, _endTime)
                        : _queryService.GetEndpointStats(_data.ToString(), _limit, _startTime, _endTime);
                case NetFlowDataCategory.Protocols:
                    return _data == null
                        ? _queryService.GetProtocolStats(_limit, _startTime, _endTime)
                        : _queryService.GetProtocolStats(Convert.ToByte(_data), _limit, _startTime, _endTime);
                default:
                    return null;
            }
        }

        public void Dispose()
        {
            _queryService = null;
            _view = null;
        }
    }
}
