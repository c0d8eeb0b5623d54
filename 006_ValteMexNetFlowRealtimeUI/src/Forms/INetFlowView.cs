/*
 * Defines the main view that a controller drives. It raises events for tool clicks, tool value
 * changes and a cancellable close. It exposes display settings (limit, period, refresh rate,
 * units) and a start and end time bounded by MinTime and MaxTime. It also gives access to the
 * traffic views, the data store and the category pane, and lets callers set status bar text and
 * refresh all views.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ValteMex.Common.Utility;
using ValteMex.NetFlow.Core;

namespace ValteMex.NetFlowRealtime.UI.Forms
{
    internal interface INetFlowView
    {
        event EventHandler<ToolEventArgs> ToolClicked;
        event EventHandler<ToolEventArgs> ToolValueChanged;
        event CancelEventHandler Closing;

        string Text { get; set; }
        int DisplayLimit { get; set; }
        int DisplayPeriod { get; set; }
        DateTime StartTime { get; }
        DateTime EndTime { get; }
        int RefreshRate { get; set; }
        UnitType DisplayUnits { get; set; }
        IList<ControlTraffic.ITrafficControlView> TrafficViews { get; }
        INetFlowDataStore NetFlowDataStore { get; }
        ICategoryPaneView CategoryView { get; }

        void DisplayCaptureControls(bool visible);
        void DisplayDateControls(bool visible);

        DateTime MaxTime { get; set; }
        DateTime MinTime { get; set; }

        void SetStatusBarText(string statusName, string text);
        void RefreshViews();
    }
}
