/*
 * A control that cannot take focus and paints only its text, in ForeColor at the top-left corner.
 * It skips background painting and asks for a transparent window, so whatever lies beneath shows
 * through.
 */
using System.Windows.Forms;

namespace ValteMex.NetFlowRealtime.UI
{
	public class TransparentTextBox : Control
	{
		public TransparentTextBox()
		{
			TabStop = false;
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			using (var brush = new System.Drawing.SolidBrush(ForeColor))
			{
				e.Graphics.DrawString(Text, Font, brush, 0, 0);
			}
		}

		protected override void OnPaintBackground(PaintEventArgs e)
		{

		}

		protected override CreateParams CreateParams
		{
			get
			{
				CreateParams cp = base.CreateParams;
				cp.ExStyle |= (int)WS_STYLES.WS_EX_TRANSPARENT;
				return cp;
			}
		}


	}
}
