// Part of the stand-in for Infragistics.Win.UltraWinChart.UltraChart (Infragistics chart): draws
// one picture of a chart (title, legend, axes with labels, lines, scroll scales) with GDI+.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Infragistics.UltraChart.Resources;
using Infragistics.UltraChart.Resources.Appearance;
using Infragistics.UltraChart.Shared.Styles;

namespace Infragistics.Win.UltraWinChart
{
    internal partial class ChartRenderer
    {
        /// <summary>
        /// Series take these ten colours in turn, so series 10 reuses the first.
        /// ColorModel.ModelStyle is never read, whereas UltraChart picks series colours from its
        /// ColorModel settings.
        /// </summary>
        private static readonly Color[] Palette =
        {
            Color.SteelBlue, Color.OrangeRed, Color.ForestGreen, Color.DarkViolet, Color.Goldenrod,
            Color.Teal, Color.Crimson, Color.SaddleBrown, Color.DeepPink, Color.Olive
        };

        private static readonly Regex Token = new Regex("<([A-Za-z0-9_]+)(?::([^>]*))?>");

        private readonly UltraChart _chart;

        public ChartRenderer(UltraChart chart)
        {
            _chart = chart;
        }

        // The series: names, the X item labels, and values[series][point].
        private string[] _names;
        private object[] _items;
        private double[][] _values;

        /// <summary>
        /// Only a line chart is drawn here, whatever ChartType says, with the top title and only
        /// the X and Y axes. UltraChart draws the chosen chart type, plus its other titles and its
        /// secondary axes when they are shown.
        /// </summary>
        public void Draw(Graphics g, Rectangle bounds)
        {
            g.SmoothingMode = SmoothingMode.AntiAlias;
            Color back = _chart.Axis.BackColor.IsEmpty ? Color.White : _chart.Axis.BackColor;
            using (var brush = new SolidBrush(back))
                g.FillRectangle(brush, bounds);
            Rectangle area = bounds;
            area.Inflate(-4, -4);

            string title = _chart.TitleTop.Text;
            if (title.Length > 0)
            {
                Font font = _chart.TitleTop.Font ?? _chart.Font;
                int height = (int)Math.Ceiling(g.MeasureString(title, font).Height);
                using (var format = new StringFormat { Alignment = _chart.TitleTop.HorizontalAlign })
                    g.DrawString(title, font, Brushes.Black, new RectangleF(area.X, area.Y, area.Width, height), format);
                area.Y += height + 4;
                area.Height -= height + 4;
            }

            if (!ReadData())
            {
                using (var format = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center })
                    g.DrawString(_chart.EmptyChartText, _chart.Font, Brushes.DimGray, area, format);
                return;
            }

            // The legend always sits at the left here and its BorderColor is not drawn. UltraChart
            // places the legend by Legend.Location and outlines it.
            if (_chart.Legend.Visible)
            {
                int width = area.Width * _chart.Legend.SpanPercentage / 100;
                DrawLegend(g, new Rectangle(area.X, area.Y, width, area.Height));
                area.X += width;
                area.Width -= width;
            }

            AxisItem xAxis = _chart.Axis.X, yAxis = _chart.Axis.Y;
            var plot = new Rectangle(area.X + (yAxis.Visible ? yAxis.Extent : 0), area.Y + 4,
                area.Width - (yAxis.Visible ? yAxis.Extent : 0) - 8, area.Height - (xAxis.Visible ? xAxis.Extent : 0) - 4);
            if (plot.Width < 2 || plot.Height < 2)
                return;

            var x = new XScale(xAxis, _items.Length, plot);
            var y = new YScale(yAxis, _values, plot);

            DrawYAxis(g, yAxis, y, plot, area);
            DrawXAxis(g, xAxis, x, plot);
            DrawLines(g, x, y, plot);
            DrawScrollScales(g, xAxis, yAxis, plot);
        }

        private bool ReadData()
        {
            object source = _chart.Data.DataSource;
            if (!(ListBindingHelper.GetList(source) is IList list) || list.Count == 0)
                return false;
            PropertyDescriptorCollection properties = ListBindingHelper.GetListItemProperties(source);
            var numeric = properties.Cast<PropertyDescriptor>().Where(p => IsNumeric(p.PropertyType)).ToArray();
            PropertyDescriptor label = properties.Cast<PropertyDescriptor>().FirstOrDefault(p => !IsNumeric(p.PropertyType));
            if (numeric.Length == 0)
                return false;
            object[] rows = list.Cast<object>().ToArray();
            if (_chart.Data.SwapRowsAndColumns)
            {
                _names = numeric.Select(p => p.Name).ToArray();
                _items = rows.Select((r, i) => label != null ? label.GetValue(r) : i).ToArray();
                _values = numeric.Select(p => rows.Select(r => ToDouble(p.GetValue(r))).ToArray()).ToArray();
            }
            else
            {
                _names = rows.Select((r, i) => Convert.ToString(label != null ? label.GetValue(r) : i, CultureInfo.CurrentCulture)).ToArray();
                _items = numeric.Select(p => (object)p.Name).ToArray();
                _values = rows.Select(r => numeric.Select(p => ToDouble(p.GetValue(r))).ToArray()).ToArray();
            }
            return true;
        }

        private static bool IsNumeric(Type type)
        {
            type = Nullable.GetUnderlyingType(type) ?? type;
            switch (Type.GetTypeCode(type))
            {
                case TypeCode.Byte: case TypeCode.SByte: case TypeCode.Int16: case TypeCode.UInt16:
                case TypeCode.Int32: case TypeCode.UInt32: case TypeCode.Int64: case TypeCode.UInt64:
                case TypeCode.Single: case TypeCode.Double: case TypeCode.Decimal:
                    return true;
                default:
                    return false;
            }
        }

        // NullHandling.Zero: empty values count as 0.
        private static double ToDouble(object value)
        {
            return value == null || value == DBNull.Value ? 0 : Convert.ToDouble(value, CultureInfo.InvariantCulture);
        }

        /// <summary>Fills the tokens of a format string from the context or the LabelHash renderer.</summary>
        internal static string FormatLabel(UltraChart chart, string format, Hashtable context)
        {
            return Token.Replace(format ?? string.Empty, m =>
            {
                string key = m.Groups[1].Value;
                if (chart.LabelHash != null && chart.LabelHash[key] is IRenderLabel renderer)
                    return renderer.ToString(context);
                if (!context.ContainsKey(key))
                    return m.Value;
                object value = context[key];
                if (m.Groups[2].Success && value is IFormattable formattable)
                    return formattable.ToString(m.Groups[2].Value, CultureInfo.CurrentCulture);
                return Convert.ToString(value, CultureInfo.CurrentCulture);
            });
        }

        private Color SeriesColor(int series)
        {
            byte alpha = _chart.ColorModel.AlphaLevel == 0 ? (byte)255 : _chart.ColorModel.AlphaLevel;
            return Color.FromArgb(alpha, Palette[series % Palette.Length]);
        }

        private void DrawLegend(Graphics g, Rectangle box)
        {
            LegendAppearance legend = _chart.Legend;
            if (!legend.BackgroundColor.IsEmpty)
                using (var brush = new SolidBrush(legend.BackgroundColor))
                    g.FillRectangle(brush, box);
            Font font = _chart.Font;
            int line = font.Height + 4;
            int top = box.Y + 4;
            for (int s = 0; s < _names.Length; s++)
            {
                if (top + 2 * line > box.Bottom && s < _names.Length - 1)
                {
                    g.DrawString(legend.MoreIndicatorText, font, Brushes.DimGray, box.X + 4, top);
                    break;
                }
                var context = new Hashtable { { "ITEM_LABEL", _names[s] }, { "DATA_ROW", s } };
                string text = FormatLabel(_chart, legend.FormatString, context);
                using (var brush = new SolidBrush(SeriesColor(s)))
                    g.FillRectangle(brush, box.X + 4, top + 2, 10, line - 6);
                g.DrawString(text, font, Brushes.Black, new RectangleF(box.X + 18, top, box.Width - 20, line));
                top += line;
            }
        }

        private void DrawYAxis(Graphics g, AxisItem axis, YScale y, Rectangle plot, Rectangle area)
        {
            if (!axis.Visible)
                return;
            AxisLabelAppearance labels = axis.Labels;
            Font font = labels.Font ?? _chart.Font;
            using (var pen = new Pen(Color.Black, axis.LineThickness))
                g.DrawLine(pen, plot.Left, plot.Top, plot.Left, plot.Bottom);
            using (var brush = new SolidBrush(labels.FontColor))
            using (var grid = new Pen(axis.MajorGridLines.Color, axis.MajorGridLines.Thickness))
            using (var format = new StringFormat { Alignment = StringAlignment.Far, LineAlignment = StringAlignment.Center })
            {
                foreach (double tick in y.Ticks())
                {
                    float py = y.Pixel(tick);
                    if (py < plot.Top - 1 || py > plot.Bottom + 1)
                        continue;
                    // Only major grid lines are drawn here, always solid, from Color and Thickness
                    // alone. DrawStyle, AlphaLevel and MinorGridLines are not read, unlike
                    // UltraChart, which draws dotted or translucent major and minor grid lines as
                    // set.
                    if (axis.MajorGridLines.Visible)
                        g.DrawLine(grid, plot.Left, py, plot.Right, py);
                    g.DrawLine(Pens.Black, plot.Left - 4, py, plot.Left, py);
                    if (!labels.Visible)
                        continue;
                    string text = FormatLabel(_chart, labels.ItemFormatString, new Hashtable { { "DATA_VALUE", tick } });
                    var rect = new RectangleF(area.X, py - font.Height, plot.Left - area.X - 6 - labels.Layout.Padding, 2 * font.Height);
                    g.DrawString(text, font, brush, rect, format);
                }
            }
        }

        /// <summary>
        /// No grid lines are drawn for the X axis here. UltraChart draws vertical grid lines for it
        /// when they are visible.
        /// </summary>
        private void DrawXAxis(Graphics g, AxisItem axis, XScale x, Rectangle plot)
        {
            if (!axis.Visible)
                return;
            AxisLabelAppearance labels = axis.Labels;
            Font font = labels.Font ?? _chart.Font;
            using (var pen = new Pen(Color.Black, axis.LineThickness))
                g.DrawLine(pen, plot.Left, plot.Bottom, plot.Right, plot.Bottom);
            if (!labels.Visible)
                return;
            bool vertical = labels.Orientation == TextOrientation.VerticalLeftFacing;
            int room = vertical ? font.Height + 2 : 80;
            int first = Math.Max(0, (int)Math.Floor(x.First)), last = Math.Min(_items.Length - 1, (int)Math.Ceiling(x.Last));
            int step = Math.Max(1, (int)Math.Ceiling((last - first + 1) * room / (double)plot.Width));
            using (var brush = new SolidBrush(labels.FontColor))
            {
                for (int i = first; i <= last; i += step)
                {
                    float px = x.Pixel(i);
                    g.DrawLine(Pens.Black, px, plot.Bottom, px, plot.Bottom + 4);
                    string text = FormatLabel(_chart, labels.ItemFormatString, new Hashtable { { "ITEM_LABEL", _items[i] }, { "DATA_ROW", i } });
                    GraphicsState state = g.Save();
                    g.TranslateTransform(px, plot.Bottom + 6);
                    if (vertical)
                    {
                        g.RotateTransform(-90);
                        using (var format = new StringFormat { Alignment = StringAlignment.Far, LineAlignment = StringAlignment.Center })
                            g.DrawString(text, font, brush, new RectangleF(-axis.Extent, -font.Height, axis.Extent, 2 * font.Height), format);
                    }
                    else
                    {
                        using (var format = new StringFormat { Alignment = StringAlignment.Center })
                            g.DrawString(text, font, brush, new RectangleF(-room / 2f, 0, room, font.Height * 2), format);
                    }
                    g.Restore(state);
                }
            }
        }

        private void DrawLines(Graphics g, XScale x, YScale y, Rectangle plot)
        {
            GraphicsState state = g.Save();
            g.SetClip(plot);
            for (int s = 0; s < _values.Length; s++)
            {
                PointF[] points = _values[s].Select((v, i) => new PointF(x.Pixel(i), y.Pixel(v))).ToArray();
                using (var pen = new Pen(SeriesColor(s), 2))
                {
                    if (points.Length > 1)
                        g.DrawLines(pen, points);
                    else
                        g.DrawEllipse(pen, points[0].X - 2, points[0].Y - 2, 4, 4);
                }
            }
            g.Restore(state);
        }

        /// <summary>
        /// These scroll scales are only painted bars and take no mouse input. UltraChart's scroll
        /// scales can be dragged by the user to scroll and zoom the axis.
        /// </summary>
        private static void DrawScrollScales(Graphics g, AxisItem xAxis, AxisItem yAxis, Rectangle plot)
        {
            ScrollScaleAppearance xs = xAxis.ScrollScale, ys = yAxis.ScrollScale;
            if (xs.Visible && xs.Scale < 1)
            {
                var track = new RectangleF(plot.Left, plot.Bottom - 6, plot.Width, 6);
                g.FillRectangle(Brushes.Gainsboro, track);
                g.FillRectangle(Brushes.DarkGray, track.X + (float)(xs.Scroll * (1 - xs.Scale) * track.Width), track.Y, (float)(xs.Scale * track.Width), track.Height);
            }
            if (ys.Visible && ys.Scale < 1)
            {
                var track = new RectangleF(plot.Right - 6, plot.Top, 6, plot.Height);
                g.FillRectangle(Brushes.Gainsboro, track);
                g.FillRectangle(Brushes.DarkGray, track.X, track.Bottom - (float)((ys.Scroll * (1 - ys.Scale) + ys.Scale) * track.Height), track.Width, (float)(ys.Scale * track.Height));
            }
        }

        /// <summary>X: point i at i; a Custom range ends at RangeMax; the scroll scale shows a part.</summary>
        private sealed class XScale
        {
            private readonly Rectangle _plot;

            public XScale(AxisItem axis, int count, Rectangle plot)
            {
                _plot = plot;
                double range = axis.RangeType == AxisRangeType.Custom ? axis.RangeMax : count - 1;
                if (range <= 0)
                    range = 1;
                double scale = Math.Max(0.0001, Math.Min(1, axis.ScrollScale.Scale));
                double scroll = Math.Max(0, Math.Min(1, axis.ScrollScale.Scroll));
                First = scroll * (1 - scale) * range;
                Last = First + scale * range;
            }

            public double First { get; }
            public double Last { get; }

            public float Pixel(double index)
            {
                return (float)(_plot.Left + (index - First) / (Last - First) * _plot.Width);
            }
        }

        /// <summary>Y: from 0 (or the lowest power of ten, logarithmic) to the top value.</summary>
        private sealed class YScale
        {
            private readonly Rectangle _plot;
            private readonly bool _log;
            private readonly double _min, _max, _first, _scale;

            /// <summary>
            /// The Y axis range comes from the data alone: RangeType and RangeMax are not read
            /// here, whereas UltraChart keeps a Custom range between RangeMin and RangeMax.
            /// </summary>
            public YScale(AxisItem axis, double[][] values, Rectangle plot)
            {
                _plot = plot;
                _log = axis.NumericAxisType == NumericAxisType.Logarithmic;
                double top = values.SelectMany(v => v).DefaultIfEmpty(0).Max();
                if (_log)
                {
                    double low = values.SelectMany(v => v).Where(v => v > 0).DefaultIfEmpty(1).Min();
                    _min = Math.Floor(Math.Log10(low));
                    _max = Math.Max(_min + 1, Math.Ceiling(Math.Log10(Math.Max(top, 1))));
                }
                else
                {
                    _min = 0;
                    _max = top > 0 ? NiceTop(top) : 1;
                }
                _scale = Math.Max(0.0001, Math.Min(1, axis.ScrollScale.Scale));
                _first = Math.Max(0, Math.Min(1, axis.ScrollScale.Scroll)) * (1 - _scale);
            }

            private static double NiceTop(double top)
            {
                double power = Math.Pow(10, Math.Floor(Math.Log10(top)));
                foreach (double m in new[] { 1, 2, 2.5, 5, 10 })
                    if (m * power >= top)
                        return m * power;
                return 10 * power;
            }

            public IEnumerable<double> Ticks()
            {
                if (_log)
                {
                    for (double p = _min; p <= _max; p++)
                        yield return Math.Pow(10, p);
                }
                else
                {
                    // The linear axis always gets six evenly spaced ticks. TickmarkStyle and
                    // TickmarkInterval are ignored here, though UltraChart spaces its ticks by
                    // them.
                    for (int i = 0; i <= 5; i++)
                        yield return _max * i / 5;
                }
            }

            public float Pixel(double value)
            {
                double t = _log ? (Math.Log10(Math.Max(value, Math.Pow(10, _min))) - _min) / (_max - _min) : value / _max;
                return (float)(_plot.Bottom - (t - _first) / _scale * _plot.Height);
            }
        }
    }
}
