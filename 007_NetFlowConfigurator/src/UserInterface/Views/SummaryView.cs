/*
 * Final view that shows the configurator's report. Each activation clears the text box and calls
 * ApplyChanges, and every message the configurator raises is appended as a line, with errors in
 * red. The two buttons navigate to the first view to configure another device or to the last view
 * to exit.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace NetFlowConfigurator.UserInterface.Views
{
    using System.Drawing;

    public class SummaryView : BaseNavigableView
    {
        private IContainer components;
        private Button btnExit;
        private Button btnConfigure;
        private Controls.SplitterControl splitterControl3;
        private RichTextBox richTextBox1;
        private Label label1;

        public SummaryView()
        {
            // Subscribes to the shared configurator for the life of the view, so messages from any
            // ApplyChanges call land in this text box.
            Application.Configurator.HandleMessage += HandleMessage;
            InitializeComponent();
        }

        #region Event Handling

        protected override void OnActivate(EventArgs e)
        {
            base.OnActivate(e);
            // Clearing before ApplyChanges leaves only the messages from this run in the box.
            richTextBox1.Clear();
            Application.Configurator.ApplyChanges();
        }

        private void HandleMessage(object sender, MessageHandlerEventArgs e)
        {
            // Setting SelectionColor at the end of the text colors what AppendText adds next;
            // resetting it after the line keeps later messages in the normal color.
            if (e.Type == MessageType.Error)
                richTextBox1.SelectionColor = Color.Red;

            richTextBox1.AppendText(e.Message);
            richTextBox1.AppendText(Environment.NewLine);

            if (e.Type == MessageType.Error)
                richTextBox1.SelectionColor = SystemColors.WindowText;
        }

        #endregion

        private void btnConfigure_Click(object sender, EventArgs e)
        {
            // Clears the report and sends the user back to the first view.
            richTextBox1.Clear();

            OnNavigate(new NavigationEventArgs(NavigationDirection.First));
        }

        private void btnExit_Click(object sender, EventArgs e)
        {
            OnNavigate(new NavigationEventArgs(NavigationDirection.Last));
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.btnExit = new System.Windows.Forms.Button();
            this.btnConfigure = new System.Windows.Forms.Button();
            this.splitterControl3 = new NetFlowConfigurator.UserInterface.Controls.SplitterControl();
            this.richTextBox1 = new System.Windows.Forms.RichTextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // btnExit
            // 
            this.btnExit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnExit.AutoSize = true;
            this.btnExit.Location = new System.Drawing.Point(362, 381);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new System.Drawing.Size(60, 23);
            this.btnExit.TabIndex = 0;
            this.btnExit.Text = "Exit";
            this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
            // 
            // btnConfigure
            // 
            this.btnConfigure.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnConfigure.AutoSize = true;
            this.btnConfigure.Location = new System.Drawing.Point(220, 381);
            this.btnConfigure.Name = "btnConfigure";
            this.btnConfigure.Size = new System.Drawing.Size(136, 23);
            this.btnConfigure.TabIndex = 1;
            this.btnConfigure.Text = "Configure another device";
            this.btnConfigure.Click += new System.EventHandler(this.btnConfigure_Click);
            // 
            // splitterControl3
            // 
            this.splitterControl3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.splitterControl3.Location = new System.Drawing.Point(0, 362);
            this.splitterControl3.Name = "splitterControl3";
            this.splitterControl3.Size = new System.Drawing.Size(434, 13);
            this.splitterControl3.TabIndex = 11;
            this.splitterControl3.Title = "";
            // 
            // richTextBox1
            // 
            this.richTextBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.richTextBox1.BackColor = System.Drawing.Color.White;
            this.richTextBox1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.richTextBox1.Location = new System.Drawing.Point(12, 27);
            this.richTextBox1.Name = "richTextBox1";
            this.richTextBox1.ReadOnly = true;
            this.richTextBox1.Size = new System.Drawing.Size(410, 329);
            this.richTextBox1.TabIndex = 12;
            this.richTextBox1.Text = "";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.ForeColor = System.Drawing.SystemColors.Highlight;
            this.label1.Location = new System.Drawing.Point(12, 8);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(106, 13);
            this.label1.TabIndex = 13;
            this.label1.Text = "Summary of changes";
            // 
            // SummaryView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.richTextBox1);
            this.Controls.Add(this.btnExit);
            this.Controls.Add(this.btnConfigure);
            this.Controls.Add(this.splitterControl3);
            this.Name = "SummaryView";
            this.Size = new System.Drawing.Size(434, 416);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
