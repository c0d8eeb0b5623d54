// Stands in for Infragistics.Win.Misc.UltraButton (Infragistics UI suite): a WinForms Button that
// shows its Appearance, HotTrackAppearance (mouse over) and PressedAppearance (mouse down).
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.Misc
{
    public partial class UltraButton : Button
    {
        private Appearance _appearance = new Appearance();
        private UIElementButtonStyle _buttonStyle;

        public Appearance Appearance
        {
            get => _appearance;
            set { _appearance = value ?? new Appearance(); Show(_appearance); }
        }

        public Appearance HotTrackAppearance { get; set; }
        public Appearance PressedAppearance { get; set; }
        /// <summary>
        /// Show sets the image at its own size, whatever ImageSize holds, unlike the suite's
        /// button, which draws the image at ImageSize.
        /// </summary>
        public Size ImageSize { get; set; }
        public bool ShowFocusRect { get; set; } = true;
        public bool ShowOutline { get; set; } = true;
        public DefaultableBoolean UseOsThemes { get; set; }

        public UIElementButtonStyle ButtonStyle
        {
            get => _buttonStyle;
            set
            {
                _buttonStyle = value;
                bool flat = value == UIElementButtonStyle.FlatBorderless || value == UIElementButtonStyle.PopupBorderless;
                FlatStyle = flat ? FlatStyle.Flat : FlatStyle.Standard;
                FlatAppearance.BorderSize = flat ? 0 : 1;
            }
        }

        protected override bool ShowFocusCues => ShowFocusRect && base.ShowFocusCues;

        protected override void OnMouseEnter(EventArgs e)
        {
            Show(HotTrackAppearance ?? _appearance);
            base.OnMouseEnter(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            Show(_appearance);
            base.OnMouseLeave(e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            Show(PressedAppearance ?? _appearance);
            base.OnMouseDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            Show(ClientRectangle.Contains(e.Location) ? HotTrackAppearance ?? _appearance : _appearance);
            base.OnMouseUp(e);
        }

        /// <summary>
        /// Only the image, its alignment and a set back color are applied here; the suite's button
        /// also draws with the other Appearance settings, such as ForeColor.
        /// </summary>
        private void Show(Appearance appearance)
        {
            Image = appearance.Image as Image;
            ImageAlign = Align(appearance.ImageHAlign, appearance.ImageVAlign);
            if (!appearance.BackColor.IsEmpty)
                BackColor = appearance.BackColor;
        }

        private static ContentAlignment Align(HAlign h, VAlign v)
        {
            int column = h == HAlign.Left ? 0 : h == HAlign.Right ? 2 : 1;
            int row = v == VAlign.Top ? 0 : v == VAlign.Bottom ? 2 : 1;
            return (ContentAlignment)(1 << (row * 4 + column));
        }
    }
}
