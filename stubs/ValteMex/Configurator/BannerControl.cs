// Stand-in for ToolSet.Banner.BannerControl, the toolset's advertising banner: a plain bordered
// UserControl with the members the NetFlow Configurator's main form sets (BorderStyle,
// ISupportInitialize). It shows nothing.
using System.ComponentModel;
using System.Windows.Forms;

namespace ToolSet.Banner
{
    public class BannerControl : UserControl, ISupportInitialize
    {
        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }
}
