/*
 * Each activation fills the page from the device: the two collectors into the address and port
 * boxes, with recent addresses from the settings as drop-down items, and one grid row per
 * interface with the interface in the row's Tag. Check box edits are written to those interfaces
 * as they happen. Collector edits reach the device objects only when Next validates them, after
 * which the non-empty addresses are added to the recent lists. Back and Cancel navigate without
 * validating and without committing the collector boxes.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using NetFlowConfigurator.Data;
using NetFlowConfigurator.Properties;
using NetFlowConfigurator.Utility;

namespace NetFlowConfigurator.UserInterface.Views
{
    /// <summary>
    /// Third wizard page: edits the device's two collectors (address and port) and the direction
    /// each interface exports. The changes reach the device on the summary page.
    /// </summary>
    public class GeneralView : BaseNavigableView
    {
        private IContainer components;
        private Controls.SplitterControl splitterControl1;
        private Controls.SplitterControl splitterControl2;
        private Controls.SplitterControl splitterControl3;
        private Label lblCollector1;
        private Label lblCollector2;
        private Label lblPort1;
        private Label lblPort2;
        private ComboBox ddlCollector1;
        private ComboBox ddlCollector2;
        private TextBox txtPort1;
        private TextBox txtPort2;
        private DataGridView gridInterfaces;
        private DataGridViewTextBoxColumn colInterface;
        private DataGridViewCheckBoxColumn colIngress;
        private DataGridViewCheckBoxColumn colEgress;
        private Button btnBack;
        private Button btnNext;
        private Button btnCancel;

        public GeneralView()
        {
            InitializeComponent();
        }

        protected override void OnActivate(EventArgs e)
        {
            base.OnActivate(e);

            NetworkDevice device = Application.Configurator.Device;
            ShowCollector(device.Collector1, ddlCollector1, txtPort1, Application.Settings.Collectors1);
            ShowCollector(device.Collector2, ddlCollector2, txtPort2, Application.Settings.Collectors2);

            // The page can be activated again, for example after Back, and without the clear its
            // rows would be added a second time.
            gridInterfaces.Rows.Clear();
            if (device.Interfaces != null)
            {
                foreach (NetworkInterface intf in device.Interfaces)
                {
                    // Values go in column order: name, ingress, egress. Tag is set only after Add,
                    // so a CellValueChanged raised while the row is added finds no interface and
                    // is ignored.
                    int row = gridInterfaces.Rows.Add(intf.Name, intf.Ingress, intf.Egress);
                    gridInterfaces.Rows[row].Tag = intf;
                }
            }

            btnNext.Select();
        }

        private static void ShowCollector(NetworkCollector collector, ComboBox address, TextBox port, System.Collections.Specialized.StringCollection recent)
        {
            // The items are rebuilt from the settings each time, so addresses added by an earlier
            // Next show up.
            address.Items.Clear();
            if (recent != null)
            {
                foreach (string item in recent)
                    address.Items.Add(item);
            }

            // Text is set after the items, so the device's address shows even when it is not in
            // the recent list.
            address.Text = collector.IPAddress;
            // Port 0, as on a collector with no entry on the device, shows as an empty box rather
            // than "0".
            port.Text = collector.Port > 0 ? collector.Port.ToString() : String.Empty;
        }

        /// <summary>
        /// An empty address means no collector, and its port is not looked at.
        /// </summary>
        private bool CommitCollector(NetworkCollector collector, ComboBox address, TextBox port)
        {
            // An address of " host " commits as "host". An empty address commits address "" and
            // port 0, whatever the port box holds.
            string host = address.Text.Trim();
            int portNumber = 0;

            if (host.Length > 0)
            {
                if (!Validation.ValidIP(host))
                {
                    SetError(address, Resources.ERR_APP_INVALID_HOST_IP_ENTRY);
                    return false;
                }
                if (!Validation.ValidPort(port.Text.Trim()))
                {
                    SetError(port, Resources.InvalidInput + port.Text);
                    return false;
                }
                portNumber = int.Parse(port.Text.Trim());
            }
            // Both errors are cleared only after the checks pass, which removes those left by an
            // earlier attempt.
            SetError(address, String.Empty);
            SetError(port, String.Empty);

            // The setters raise Changed even for an equal value, so each field is compared first.
            if (collector.IPAddress != host)
                collector.IPAddress = host;
            if (collector.Port != portNumber)
                collector.Port = portNumber;

            return true;
        }

        private void btnNext_Click(object sender, EventArgs e)
        {
            NetworkDevice device = Application.Configurator.Device;

            // A cell still being edited is pushed through CellValueChanged before the page moves
            // on.
            gridInterfaces.EndEdit();
            // Collector 2 is checked only after collector 1 has been written, so if collector 2
            // fails, collector 1 keeps its new values.
            if (!CommitCollector(device.Collector1, ddlCollector1, txtPort1) ||
                !CommitCollector(device.Collector2, ddlCollector2, txtPort2))
                return;

            // Only addresses that passed validation and are not empty join the recent lists.
            if (!NetworkCollector.IsNullOrEmpty(device.Collector1))
                Application.Settings.AddCollector1(device.Collector1.IPAddress);
            if (!NetworkCollector.IsNullOrEmpty(device.Collector2))
                Application.Settings.AddCollector2(device.Collector2.IPAddress);

            OnNavigate(new NavigationEventArgs(NavigationDirection.Next));
        }

        private void btnBack_Click(object sender, EventArgs e)
        {
            // The page before this one reads the device and moves on by itself, so Back returns to
            // the credentials.
            OnNavigate(new NavigationEventArgs(NavigationDirection.First));
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            OnNavigate(new NavigationEventArgs(NavigationDirection.Last));
        }

        private void gridInterfaces_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            // A check box change is committed at once, so CellValueChanged follows the click.
            if (gridInterfaces.IsCurrentCellDirty)
                gridInterfaces.CommitEdit(DataGridViewDataErrorContexts.Commit);
        }

        private void gridInterfaces_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // A click on the column header gives row index -1.
            if (e.RowIndex < 0)
                return;

            NetworkInterface intf = gridInterfaces.Rows[e.RowIndex].Tag as NetworkInterface;
            if (intf == null)
                return;

            // Convert.ToBoolean turns a null cell value into false. The interface column is
            // read-only and matches neither branch.
            bool value = Convert.ToBoolean(gridInterfaces.Rows[e.RowIndex].Cells[e.ColumnIndex].Value);
            // The Ingress and Egress setters raise Changed, which marks the device modified.
            if (e.ColumnIndex == colIngress.Index && intf.Ingress != value)
                intf.Ingress = value;
            else if (e.ColumnIndex == colEgress.Index && intf.Egress != value)
                intf.Egress = value;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.splitterControl1 = new NetFlowConfigurator.UserInterface.Controls.SplitterControl();
            this.splitterControl2 = new NetFlowConfigurator.UserInterface.Controls.SplitterControl();
            this.splitterControl3 = new NetFlowConfigurator.UserInterface.Controls.SplitterControl();
            this.lblCollector1 = new System.Windows.Forms.Label();
            this.lblCollector2 = new System.Windows.Forms.Label();
            this.lblPort1 = new System.Windows.Forms.Label();
            this.lblPort2 = new System.Windows.Forms.Label();
            this.ddlCollector1 = new System.Windows.Forms.ComboBox();
            this.ddlCollector2 = new System.Windows.Forms.ComboBox();
            this.txtPort1 = new System.Windows.Forms.TextBox();
            this.txtPort2 = new System.Windows.Forms.TextBox();
            this.gridInterfaces = new System.Windows.Forms.DataGridView();
            this.colInterface = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colIngress = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.colEgress = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.btnBack = new System.Windows.Forms.Button();
            this.btnNext = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.gridInterfaces)).BeginInit();
            this.SuspendLayout();
            // 
            // splitterControl1
            // 
            this.splitterControl1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.splitterControl1.Location = new System.Drawing.Point(0, 8);
            this.splitterControl1.Name = "splitterControl1";
            this.splitterControl1.Size = new System.Drawing.Size(427, 13);
            this.splitterControl1.TabIndex = 0;
            this.splitterControl1.TabStop = false;
            this.splitterControl1.Title = "NetFlow Collectors";
            // 
            // lblCollector1
            // 
            this.lblCollector1.AutoSize = true;
            this.lblCollector1.Location = new System.Drawing.Point(12, 33);
            this.lblCollector1.Name = "lblCollector1";
            this.lblCollector1.Size = new System.Drawing.Size(66, 13);
            this.lblCollector1.TabIndex = 1;
            this.lblCollector1.Text = "Collector 1:";
            // 
            // ddlCollector1
            // 
            this.ddlCollector1.Location = new System.Drawing.Point(96, 30);
            this.ddlCollector1.Name = "ddlCollector1";
            this.ddlCollector1.Size = new System.Drawing.Size(200, 21);
            this.ddlCollector1.TabIndex = 2;
            // 
            // lblPort1
            // 
            this.lblPort1.AutoSize = true;
            this.lblPort1.Location = new System.Drawing.Point(310, 33);
            this.lblPort1.Name = "lblPort1";
            this.lblPort1.Size = new System.Drawing.Size(31, 13);
            this.lblPort1.TabIndex = 3;
            this.lblPort1.Text = "Port:";
            // 
            // txtPort1
            // 
            this.txtPort1.Location = new System.Drawing.Point(347, 30);
            this.txtPort1.MaxLength = 5;
            this.txtPort1.Name = "txtPort1";
            this.txtPort1.Size = new System.Drawing.Size(60, 21);
            this.txtPort1.TabIndex = 4;
            // 
            // lblCollector2
            // 
            this.lblCollector2.AutoSize = true;
            this.lblCollector2.Location = new System.Drawing.Point(12, 60);
            this.lblCollector2.Name = "lblCollector2";
            this.lblCollector2.Size = new System.Drawing.Size(66, 13);
            this.lblCollector2.TabIndex = 5;
            this.lblCollector2.Text = "Collector 2:";
            // 
            // ddlCollector2
            // 
            this.ddlCollector2.Location = new System.Drawing.Point(96, 57);
            this.ddlCollector2.Name = "ddlCollector2";
            this.ddlCollector2.Size = new System.Drawing.Size(200, 21);
            this.ddlCollector2.TabIndex = 6;
            // 
            // lblPort2
            // 
            this.lblPort2.AutoSize = true;
            this.lblPort2.Location = new System.Drawing.Point(310, 60);
            this.lblPort2.Name = "lblPort2";
            this.lblPort2.Size = new System.Drawing.Size(31, 13);
            this.lblPort2.TabIndex = 7;
            this.lblPort2.Text = "Port:";
            // 
            // txtPort2
            // 
            this.txtPort2.Location = new System.Drawing.Point(347, 57);
            this.txtPort2.MaxLength = 5;
            this.txtPort2.Name = "txtPort2";
            this.txtPort2.Size = new System.Drawing.Size(60, 21);
            this.txtPort2.TabIndex = 8;
            // 
            // splitterControl2
            // 
            this.splitterControl2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.splitterControl2.Location = new System.Drawing.Point(0, 90);
            this.splitterControl2.Name = "splitterControl2";
            this.splitterControl2.Size = new System.Drawing.Size(427, 13);
            this.splitterControl2.TabIndex = 9;
            this.splitterControl2.TabStop = false;
            this.splitterControl2.Title = "Interfaces";
            // 
            // gridInterfaces
            // 
            this.gridInterfaces.AllowUserToAddRows = false;
            this.gridInterfaces.AllowUserToDeleteRows = false;
            this.gridInterfaces.AllowUserToResizeRows = false;
            this.gridInterfaces.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.gridInterfaces.BackgroundColor = System.Drawing.SystemColors.Window;
            this.gridInterfaces.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colInterface,
            this.colIngress,
            this.colEgress});
            this.gridInterfaces.Location = new System.Drawing.Point(12, 110);
            this.gridInterfaces.MultiSelect = false;
            this.gridInterfaces.Name = "gridInterfaces";
            this.gridInterfaces.RowHeadersVisible = false;
            this.gridInterfaces.Size = new System.Drawing.Size(403, 246);
            this.gridInterfaces.TabIndex = 10;
            this.gridInterfaces.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.gridInterfaces_CellValueChanged);
            this.gridInterfaces.CurrentCellDirtyStateChanged += new System.EventHandler(this.gridInterfaces_CurrentCellDirtyStateChanged);
            // 
            // colInterface
            // 
            this.colInterface.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.colInterface.HeaderText = "Interface";
            this.colInterface.Name = "colInterface";
            this.colInterface.ReadOnly = true;
            // 
            // colIngress
            // 
            this.colIngress.HeaderText = "Ingress";
            this.colIngress.Name = "colIngress";
            this.colIngress.Width = 60;
            // 
            // colEgress
            // 
            this.colEgress.HeaderText = "Egress";
            this.colEgress.Name = "colEgress";
            this.colEgress.Width = 60;
            // 
            // splitterControl3
            // 
            this.splitterControl3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.splitterControl3.Location = new System.Drawing.Point(0, 362);
            this.splitterControl3.Name = "splitterControl3";
            this.splitterControl3.Size = new System.Drawing.Size(427, 13);
            this.splitterControl3.TabIndex = 11;
            this.splitterControl3.TabStop = false;
            this.splitterControl3.Title = "";
            // 
            // btnBack
            // 
            this.btnBack.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnBack.CausesValidation = false;
            this.btnBack.Location = new System.Drawing.Point(177, 381);
            this.btnBack.Name = "btnBack";
            this.btnBack.Size = new System.Drawing.Size(75, 23);
            this.btnBack.TabIndex = 12;
            this.btnBack.Text = "< Back";
            this.btnBack.UseVisualStyleBackColor = true;
            this.btnBack.Click += new System.EventHandler(this.btnBack_Click);
            // 
            // btnNext
            // 
            this.btnNext.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnNext.Location = new System.Drawing.Point(258, 381);
            this.btnNext.Name = "btnNext";
            this.btnNext.Size = new System.Drawing.Size(75, 23);
            this.btnNext.TabIndex = 13;
            this.btnNext.Text = "Next >";
            this.btnNext.UseVisualStyleBackColor = true;
            this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.CausesValidation = false;
            this.btnCancel.Location = new System.Drawing.Point(339, 381);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 14;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // GeneralView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitterControl1);
            this.Controls.Add(this.lblCollector1);
            this.Controls.Add(this.ddlCollector1);
            this.Controls.Add(this.lblPort1);
            this.Controls.Add(this.txtPort1);
            this.Controls.Add(this.lblCollector2);
            this.Controls.Add(this.ddlCollector2);
            this.Controls.Add(this.lblPort2);
            this.Controls.Add(this.txtPort2);
            this.Controls.Add(this.splitterControl2);
            this.Controls.Add(this.gridInterfaces);
            this.Controls.Add(this.splitterControl3);
            this.Controls.Add(this.btnBack);
            this.Controls.Add(this.btnNext);
            this.Controls.Add(this.btnCancel);
            this.Name = "GeneralView";
            this.Size = new System.Drawing.Size(427, 416);
            ((System.ComponentModel.ISupportInitialize)(this.gridInterfaces)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
