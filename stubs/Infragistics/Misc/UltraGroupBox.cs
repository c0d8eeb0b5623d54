// Stands in for Infragistics.Win.Misc.UltraGroupBox (Infragistics UI suite): a WinForms GroupBox
// whose header shows the HeaderAppearance image before the title text.
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.Misc
{
    public partial class UltraGroupBox : GroupBox, ISupportInitialize
    {
        public UltraGroupBox()
        {
            ContentPadding = new ContentPadding(this);
            SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
        }

        public Appearance HeaderAppearance { get; set; } = new Appearance();
        public ContentPadding ContentPadding { get; }
        public GroupBoxViewStyle ViewStyle { get; set; }

        void ISupportInitialize.BeginInit()
        {
            SuspendLayout();
        }

        void ISupportInitialize.EndInit()
        {
            ResumeLayout();
        }

        /// <summary>
        /// OnPaint ignores ViewStyle and uses only the image of HeaderAppearance; the header color
        /// is fixed here, while the suite's group box takes it from HeaderAppearance and changes
        /// its look by ViewStyle.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            Image image = HeaderAppearance.Image as Image;
            int header = Font.Height + 4;
            e.Graphics.Clear(BackColor);
            using (var brush = new SolidBrush(SystemColors.ControlLight))
                e.Graphics.FillRectangle(brush, 0, 0, Width, header);
            e.Graphics.DrawRectangle(SystemPens.ControlDark, 0, 0, Width - 1, Height - 1);
            int x = 4;
            if (image != null)
            {
                e.Graphics.DrawImage(image, x, (header - image.Height) / 2, image.Width, image.Height);
                x += image.Width + 3;
            }
            TextRenderer.DrawText(e.Graphics, Text, Font, new Rectangle(x, 0, Width - x, header), ForeColor,
                TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.EndEllipsis);
        }

        protected override void OnTextChanged(System.EventArgs e)
        {
            base.OnTextChanged(e);
            Invalidate();
        }
    }

    /// <summary>The room between the group box's frame and its contents.</summary>
    public partial class ContentPadding
    {
        private readonly Control _owner;

        internal ContentPadding(Control owner)
        {
            _owner = owner;
        }

        public int Bottom { get => _owner.Padding.Bottom; set => _owner.Padding = new Padding(Left, Top, Right, value); }
        public int Left { get => _owner.Padding.Left; set => _owner.Padding = new Padding(value, Top, Right, Bottom); }
        public int Right { get => _owner.Padding.Right; set => _owner.Padding = new Padding(Left, Top, value, Bottom); }
        public int Top { get => _owner.Padding.Top; set => _owner.Padding = new Padding(Left, value, Right, Bottom); }
    }
}
