/*
 * SplitterControl paints itself: the constructor turns on user painting, double buffering and
 * repaint on resize, sets a transparent background and keeps the control from taking focus.
 * Setting Title invalidates the control, so OnPaint redraws the caption centred vertically, then
 * the line from just right of the caption to the right edge.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace NetFlowConfigurator.UserInterface.Controls
{
    /// <summary>
    /// A separator line across the control, with an optional caption at its left end.
    /// </summary>
    public class SplitterControl : Control
    {
        public SplitterControl()
        {
            // SupportsTransparentBackColor has to be on before the transparent BackColor below is
            // set, and ResizeRedraw repaints the whole line when the width changes.
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer |
                     ControlStyles.ResizeRedraw | ControlStyles.UserPaint | ControlStyles.SupportsTransparentBackColor, true);
            SetStyle(ControlStyles.Selectable, false);
            BackColor = Color.Transparent;
        }

        [DefaultValue("")]
        public string Title
        {
            get { return _title; }
            set
            {
                _title = value ?? String.Empty;
                Invalidate();
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            int left = 0;
            int middle = Height / 2;
            if (_title.Length > 0)
            {
                Size size = TextRenderer.MeasureText(e.Graphics, _title, Font);
                TextRenderer.DrawText(e.Graphics, _title, Font, new Point(0, middle - size.Height / 2), SystemColors.Highlight);
                // The line starts 2 px after the caption: a caption 100 px wide gives left = 102.
                left = size.Width + 2;
            }

            // A caption as wide as the control or wider leaves no room, and no line is drawn.
            if (left < Width)
            {
                // A dark line with a light line one pixel below it gives an etched groove.
                e.Graphics.DrawLine(SystemPens.ControlDark, left, middle, Width, middle);
                e.Graphics.DrawLine(SystemPens.ControlLightLight, left, middle + 1, Width, middle + 1);
            }
        }

        private string _title = String.Empty;
    }
}
