/*
 * Borderless, semi-transparent splash dialog that shows a status message and a looping progress
 * bar while waiting, with buttons to cancel or to launch the NetFlow configurator. The ShowDialog
 * overloads start the progress timer before showing the form modally, and closing the form stops
 * the timer. Complete closes the dialog with OK and the Cancel button closes it with Cancel.
 * Because there is no title bar, dragging on the layout panel moves the window.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ValteMex.NetFlowRealtime.UI.TrafficMonitorCore;

namespace ValteMex.NetFlowRealtime.UI.Forms
{
    public class ConfigurationEvalDialog : Form
    {
        private System.ComponentModel.IContainer components;
        private TableLayoutPanel tableLayoutPanel;
        private Label statusLabel;
        private Button cancelButton;
        private ProgressBar progressBar;
        private Timer progressTimer;
        private Button launchConfiguratorButton;
        /// <summary>
        /// Drag state: _dragWindow is true between mouse down and up on the panel, and _mousePos
        /// holds the grab point relative to the panel.
        /// </summary>
        private bool _dragWindow = false;
        private Point _mousePos;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// BackColor and TransparencyKey are both Magenta, so uncovered form areas become
        /// see-through around the splash image.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.tableLayoutPanel = new TableLayoutPanel();
            this.statusLabel = new Label();
            this.cancelButton = new Button();
            this.progressBar = new ProgressBar();
            this.progressTimer = new Timer( this.components );
            this.launchConfiguratorButton = new Button();
            this.tableLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel
            // 
            this.tableLayoutPanel.BackColor = Color.Transparent;
            this.tableLayoutPanel.BackgroundImage = ValteMex.NetFlowRealtime.UI.Properties.Resources.NetFlowRealtimeSplash;
            this.tableLayoutPanel.ColumnCount = 3;
            this.tableLayoutPanel.ColumnStyles.Add( new ColumnStyle( SizeType.Percent, 15F ) );
            this.tableLayoutPanel.ColumnStyles.Add( new ColumnStyle( SizeType.Percent, 70F ) );
            this.tableLayoutPanel.ColumnStyles.Add( new ColumnStyle( SizeType.Percent, 15F ) );
            this.tableLayoutPanel.Controls.Add( this.statusLabel, 1, 1 );
            this.tableLayoutPanel.Dock = DockStyle.Fill;
            this.tableLayoutPanel.Location = new Point( 0, 0 );
            this.tableLayoutPanel.Name = "tableLayoutPanel";
            this.tableLayoutPanel.RowCount = 3;
            this.tableLayoutPanel.RowStyles.Add( new RowStyle( SizeType.Absolute, 35F ) );
            this.tableLayoutPanel.RowStyles.Add( new RowStyle( SizeType.Percent, 100F ) );
            this.tableLayoutPanel.RowStyles.Add( new RowStyle( SizeType.Absolute, 70F ) );
            this.tableLayoutPanel.Size = new Size( 407, 205 );
            this.tableLayoutPanel.TabIndex = 26;
            this.tableLayoutPanel.MouseDown += new MouseEventHandler( this.tableLayoutPanel_MouseDown );
            this.tableLayoutPanel.MouseMove += new MouseEventHandler( this.tableLayoutPanel_MouseMove );
            this.tableLayoutPanel.MouseUp += new MouseEventHandler( this.tableLayoutPanel_MouseUp );
            // 
            // statusLabel
            // 
            this.statusLabel.AllowDrop = true;
            this.statusLabel.Dock = DockStyle.Fill;
            this.statusLabel.Font = new Font( "Franklin Gothic Medium", 14.25F, FontStyle.Regular, GraphicsUnit.Point, ( ( byte ) ( 0 ) ) );
            this.statusLabel.ForeColor = Color.White;
            this.statusLabel.Location = new Point( 64, 35 );
            this.statusLabel.Name = "statusLabel";
            this.statusLabel.Size = new Size( 278, 100 );
            this.statusLabel.TabIndex = 0;
            this.statusLabel.Text = "Waiting for NetFlow data \r\non {0}\r\n";
            this.statusLabel.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // cancelButton
            // 
            this.cancelButton.Anchor = ( ( AnchorStyles ) ( AnchorStyles.Bottom | AnchorStyles.Right ) );
            this.cancelButton.BackColor = Color.Transparent;
            this.cancelButton.DialogResult = DialogResult.Cancel;
            this.cancelButton.FlatStyle = FlatStyle.Popup;
            this.cancelButton.ForeColor = Color.White;
            this.cancelButton.Location = new Point( 311, 161 );
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new Size( 84, 23 );
            this.cancelButton.TabIndex = 28;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = false;
            this.cancelButton.Click += new EventHandler( this.cancelButton_Click );
            // 
            // progressBar
            // 
            this.progressBar.BackColor = SystemColors.Window;
            this.progressBar.Location = new Point( 12, 139 );
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new Size( 383, 19 );
            this.progressBar.TabIndex = 29;
            // 
            // progressTimer
            // 
            this.progressTimer.Interval = 300;
            this.progressTimer.Tick += new EventHandler( this.progressTimer_Tick );
            // 
            // launchConfiguratorButton
            // 
            this.launchConfiguratorButton.BackColor = Color.Transparent;
            this.launchConfiguratorButton.FlatStyle = FlatStyle.Popup;
            this.launchConfiguratorButton.ForeColor = Color.White;
            this.launchConfiguratorButton.Location = new Point( 116, 161 );
            this.launchConfiguratorButton.Name = "launchConfiguratorButton";
            this.launchConfiguratorButton.Size = new Size( 193, 23 );
            this.launchConfiguratorButton.TabIndex = 31;
            this.launchConfiguratorButton.Text = "Launch NetFlow Configurator ...";
            this.launchConfiguratorButton.UseVisualStyleBackColor = false;
            this.launchConfiguratorButton.Click += new EventHandler( this.launchConfiguratorButton_Click );
            // 
            // ConfigurationEvalDialog
            // 
            this.AutoScaleDimensions = new SizeF( 6F, 13F );
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.Magenta;
            this.BackgroundImage = ValteMex.NetFlowRealtime.UI.Properties.Resources.NetFlowRealtimeSplash;
            this.BackgroundImageLayout = ImageLayout.Center;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new Size( 407, 205 );
            this.ControlBox = false;
            this.Controls.Add( this.launchConfiguratorButton );
            this.Controls.Add( this.progressBar );
            this.Controls.Add( this.cancelButton );
            this.Controls.Add( this.tableLayoutPanel);
            this.DoubleBuffered = true;
            this.FormBorderStyle = FormBorderStyle.None;
            this.Name = "ConfigurationEvalDialog";
            this.Opacity = 0.8D;
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "ConfigurationEvalDialog";
            this.TransparencyKey = Color.Magenta;
            this.FormClosed += new FormClosedEventHandler( this.ConfigurationEvalDialog_FormClosed );
            this.tableLayoutPanel.ResumeLayout( false );
            this.ResumeLayout( false );
        }

        /// <summary>
        /// The label starts with text holding a "{0}" placeholder; setting Status replaces the
        /// whole text, so callers format it themselves.
        /// </summary>
        public string Status
        {
            get { return this.statusLabel.Text; }
            set { this.statusLabel.Text = value; }
        }

        #region public void Show()

        public ConfigurationEvalDialog()
        {
            InitializeComponent();

            // With visual styles on, both buttons switch to the system look and text colour
            // instead of white popup style.
            if (NetFlowApplication.Instance.VisualStylesEnabled)
            {
                this.launchConfiguratorButton.ForeColor = SystemColors.ControlText;
                this.launchConfiguratorButton.FlatStyle = FlatStyle.System;
                this.cancelButton.ForeColor = SystemColors.ControlText;
                this.cancelButton.FlatStyle = FlatStyle.System;
            }
        }

        #region UI Event Handlers

        protected void OnShowDialog()
        {
            progressTimer.Start();    
        }

        #region ShowDialog()

        /// <summary>
        /// Hides rather than overrides Form.ShowDialog, so a call through a Form-typed reference
        /// skips OnShowDialog and the timer does not start.
        /// </summary>
        public new DialogResult ShowDialog()
        {
            OnShowDialog();
            return base.ShowDialog();
        }

        #endregion

        #region ShowDialog(IWin32Window owner)

        public new DialogResult ShowDialog(IWin32Window owner)
        {
            OnShowDialog();
            return base.ShowDialog(owner);
        }

        #endregion

        #endregion

        #region Dialog window operations

        public void Complete()
        {
            this.DialogResult = DialogResult.OK;
            this.Close();
        }
        #endregion
        #endregion

        #region private void launchConfiguratorButton_Click(object sender, EventArgs e)

        private void launchConfiguratorButton_Click(object sender, EventArgs e)
        {
            // Passes the current device when runtime data exists, otherwise a null device.
            if( NetFlowApplication.RuntimeData != null )
            {
                ToolLauncher.Execute( typeof( ToolLauncher.NetflowConfigurator ), "", NetFlowApplication.RuntimeData.Device );
            }
            else
            {
                ToolLauncher.Execute( typeof( ToolLauncher.NetflowConfigurator ), "", ( TrafficMonitorCore.TrafficMonitor.NetworkDevice ) null );
            }
        }
        #endregion
        #region private void cancelButton_Click(object sender, EventArgs e)

        private void cancelButton_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }
        #endregion
        #region private void ConfigurationEvalDialog_FormClosed(object sender, FormClosedEventArgs e)

        private void ConfigurationEvalDialog_FormClosed(object sender, FormClosedEventArgs e)
        {
            progressTimer.Stop();
        }
        #endregion
        #region private void progressTimer_Tick(object sender, EventArgs e)

        /// <summary>
        /// Steps the bar every 300 ms and wraps it to zero at the maximum. With the ProgressBar
        /// defaults (Maximum 100, Step 10), a full cycle takes ten ticks, about three seconds.
        /// </summary>
        private void progressTimer_Tick(object sender, EventArgs e)
        {
            if (this.progressBar.Value == this.progressBar.Maximum)
            {
                this.progressBar.Value = 0;
            }
            else
            {
                this.progressBar.Value += this.progressBar.Step;
            }
        }
        #endregion
        #region private void tableLayoutPanel_MouseDown(object sender, MouseEventArgs e)

        private void tableLayoutPanel_MouseDown( object sender, MouseEventArgs e )
        {
            this._dragWindow = true;
            this._mousePos = e.Location;
        }
        #endregion
        #region private void tableLayoutPanel_MouseMove(object sender, MouseEventArgs e)

        private void tableLayoutPanel_MouseMove( object sender, MouseEventArgs e )
        {
            if ( this._dragWindow )
            {
                // The panel fills the borderless form from (0,0), so subtracting the grab point
                // from the screen cursor gives the form's new origin. For example, grabbing at
                // (50,20) with the cursor at (300,200) places the form at (250,180).
                Point p = Control.MousePosition;
                p.X -= this._mousePos.X;
                p.Y -= this._mousePos.Y;
                this.Location = p;
            }
        }
        #endregion
        #region private void tableLayoutPanel_MouseUp(object sender, MouseEventArgs e)

        private void tableLayoutPanel_MouseUp( object sender, MouseEventArgs e )
        {
            this._dragWindow = false;
        }
        #endregion
    }
}
