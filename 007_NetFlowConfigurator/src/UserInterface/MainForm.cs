/*
 * Main window of the configurator; on load it hides the bottom banner panel, leaving the header
 * and view area.
 */
using System;
using System.Windows.Forms;

namespace NetFlowConfigurator.UserInterface
{
    public partial class MainForm : Form
    {
        public MainForm()
        {
            InitializeComponent();
        }

        private void MainForm_Load(object sender, EventArgs e)
        {
            bannerPlaceHolder.Visible = false;
        }
    }
}
