/*
 * Describes a disposable source of NetFlow data for a view: its data store, interface index, time
 * range and capture state, plus the view it is attached to.
 */
using System;
using ValteMex.NetFlow.Core;

namespace ValteMex.NetFlowRealtime.UI.Forms
{
    internal interface INetFlowViewStrategy : IDisposable
    {
        INetFlowDataStore NetFlowDataStore { get; }
        int InterfaceIndex { get; }
        DateTime StartTime { get; }
        DateTime EndTime { get; }
        bool IsCapturing { get; }
        INetFlowView NetFlowView { get; set; }
    }
}
