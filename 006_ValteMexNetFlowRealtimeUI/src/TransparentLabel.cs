using System.Windows.Forms;
using System.Drawing;

namespace ValteMex.NetFlowRealtime.UI
{
    /// <summary>
    /// Draws only its text at the top-left corner, without background, alignment or wrapping.
    /// </summary>
    public class TransparentLabel : Control
    {
        public TransparentLabel()
        {
            this.TabStop = false;
		}

        protected override void OnPaint(PaintEventArgs e)
        {
            // Write the text as usual, but ignore the backcolor
            using (SolidBrush brush = new SolidBrush(this.ForeColor))
            {
                e.Graphics.DrawString(this.Text, this.Font, brush, 0, 0);
            }
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            // Don't paint anything on BackColor, but keep existing picture in background
        }

        protected override CreateParams CreateParams
        {
            get
            {
                // To ensure the background gets repainted
                CreateParams p = base.CreateParams;
                // WS_EX_TRANSPARENT, so whatever lies underneath paints first and shows through.
                p.ExStyle |= (int)WS_STYLES.WS_EX_TRANSPARENT;
                return p;
            }
        }
    }
}
