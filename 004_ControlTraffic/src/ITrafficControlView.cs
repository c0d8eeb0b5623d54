/*
 * Describes a traffic view built from a chart and a grid. It covers the title and unit display,
 * per-column display filters, suspending data binding, and loading two DataTables. It also covers
 * copying, chart image export, and enumerating the grid's rows as RowItem objects.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Data;
using Infragistics.UltraChart.Shared.Styles;
using ValteMex.Common.Utility;
using System.Collections.Generic;

namespace ControlTraffic
{
    public interface ITrafficControlView
    {
        string Title { get; set; }
        bool Focused { get; }

        string UnitColumn { get; set; }
        UnitType UnitDisplay { get; set; }

        void ClearDisplayFilters();
        void RemoveDisplayFilter(string columName);
        void SetDisplayFilter(string columnName, IDisplayDataFilter filter);
        
        void SuspendDataBinding();
        void ResumeDataBinding();
        void Clear();
        void SetData(DataTable chartData, DataTable gridData);
        void DoCopy();
        Image GetChartImage(Size size);
        void SaveChartImage(string path, ImageFormat format);
        void SaveChartImage(String filePath, RenderingType renderingType);

        IEnumerable<RowItem> GetGridEnumerator();
    }
}
