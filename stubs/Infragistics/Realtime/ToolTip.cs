// Stands in for Infragistics.Win.UltraWinToolTip (Infragistics UI suite): the tooltip manager, a
// WinForms ToolTip showing each control's UltraToolTipInfo.
using System.ComponentModel;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinToolTip
{
    public class UltraToolTipInfo
    {
        public UltraToolTipInfo(string toolTipText, ToolTipImage toolTipImage, string toolTipTitle, DefaultableBoolean enabled)
        {
            ToolTipText = toolTipText;
            ToolTipImage = toolTipImage;
            ToolTipTitle = toolTipTitle;
            Enabled = enabled;
        }

        public string ToolTipText { get; set; }
        public string ToolTipTitle { get; set; }
        public ToolTipImage ToolTipImage { get; set; }
        public DefaultableBoolean Enabled { get; set; }
    }

    public class UltraToolTipManager : Component
    {
        private readonly ToolTip _toolTip = new ToolTip();

        public UltraToolTipManager()
        {
        }

        public UltraToolTipManager(IContainer container) : this()
        {
            container?.Add(this);
        }

        public Control ContainingControl { get; set; }

        public ToolTipDisplayStyle DisplayStyle
        {
            get => _toolTip.IsBalloon ? ToolTipDisplayStyle.BalloonTip : ToolTipDisplayStyle.Standard;
            set => _toolTip.IsBalloon = value == ToolTipDisplayStyle.BalloonTip;
        }

        /// <summary>Shows the info's text when the pointer rests on the control; a disabled info shows nothing.</summary>
        public void SetUltraToolTip(Control control, UltraToolTipInfo info)
        {
            bool shown = info != null && info.Enabled != DefaultableBoolean.False;
            // Only the text reaches the Windows Forms tooltip; the info's title and image are not
            // shown in this stub, unlike the suite, which displays both.
            _toolTip.SetToolTip(control, shown ? info.ToolTipText : null);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _toolTip.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
