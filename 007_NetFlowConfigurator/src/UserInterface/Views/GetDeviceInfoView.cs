/*
 * Shows progress while device details are fetched in the background once the view becomes active.
 * It then moves forward on success, or back on failure or cancel. The worker thread updates the
 * status label through StatusText, which marshals the change to the UI thread. Any exception
 * reaches the completion handler through Result rather than being thrown.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using NetFlowConfigurator.Data;
using NetFlowConfigurator.Properties;
using NetFlowConfigurator.Utility;

namespace NetFlowConfigurator.UserInterface.Views
{
    public class GetDeviceInfoView : BaseNavigableView
    {
        private IContainer components;
        private Button btnCancel;
        private NetFlowConfigurator.UserInterface.Controls.SplitterControl splitterControl3;
        private Label statusLabel;
        private BackgroundWorker backgroundWorker;
        private TableLayoutPanel tableLayoutPanel1;

        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.btnCancel = new System.Windows.Forms.Button();
            this.splitterControl3 = new NetFlowConfigurator.UserInterface.Controls.SplitterControl();
            this.statusLabel = new System.Windows.Forms.Label();
            this.backgroundWorker = new System.ComponentModel.BackgroundWorker();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.Location = new System.Drawing.Point(339, 381);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 21;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.CancelButton_Click);
            // 
            // splitterControl3
            // 
            this.splitterControl3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.splitterControl3.Location = new System.Drawing.Point(0, 362);
            this.splitterControl3.Name = "splitterControl3";
            this.splitterControl3.Size = new System.Drawing.Size(427, 13);
            this.splitterControl3.TabIndex = 22;
            this.splitterControl3.Title = "";
            // 
            // statusLabel
            // 
            this.statusLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.statusLabel.Font = new System.Drawing.Font("Franklin Gothic Medium", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.statusLabel.ForeColor = System.Drawing.Color.DimGray;
            this.statusLabel.Location = new System.Drawing.Point(67, 0);
            this.statusLabel.Name = "statusLabel";
            this.statusLabel.Size = new System.Drawing.Size(292, 107);
            this.statusLabel.TabIndex = 0;
            this.statusLabel.Text = "label1";
            this.statusLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // backgroundWorker
            // 
            this.backgroundWorker.WorkerReportsProgress = true;
            this.backgroundWorker.WorkerSupportsCancellation = true;
            this.backgroundWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.Worker_DoWork);
            this.backgroundWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.Worker_WorkCompleted);
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanel1.ColumnCount = 3;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 15F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 70F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 15F));
            this.tableLayoutPanel1.Controls.Add(this.statusLabel, 1, 0);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 107);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(427, 107);
            this.tableLayoutPanel1.TabIndex = 24;
            // 
            // GetDeviceInfoView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.splitterControl3);
            this.Name = "GetDeviceInfoView";
            this.tableLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Invoke blocks the calling thread until the UI thread has run the delegate, so the getter
        /// returns the label's current text.
        /// </summary>
        public string StatusText {
            get {
                string text = string.Empty;
                Invoke((MethodInvoker)delegate { text = statusLabel.Text; });

                return text;
            }
            set {
                Invoke((MethodInvoker)delegate { statusLabel.Text = value; });
            }
        }

        public GetDeviceInfoView() {
            InitializeComponent();
        }

        protected override void OnActivate(EventArgs e) {
            base.OnActivate(e);

            // RunWorkerAsync throws InvalidOperationException if the worker is still busy from an
            // earlier activation.
            backgroundWorker.RunWorkerAsync();
        }

        /// <summary>
        /// Cancellation is checked only between steps, so a step already running finishes first.
        /// Catching the exception here puts it in Result, and the completion handler reads it there
        /// instead of from Error.
        /// </summary>
        private void Worker_DoWork(object sender, DoWorkEventArgs e) {
            try {
                StatusText = Resources.ConnectingToDevice;
                NetworkDevice device = Application.Configurator.Initialize();
                Application.Settings.AddDevice(device.IPAddress);

                backgroundWorker.ReportProgress(30);
                if (backgroundWorker.CancellationPending) {
                    e.Cancel = true;
                    return;
                }

                StatusText = Resources.RetrievingInterfaceList;
                NetworkInterfaceCollection interfaces = device.Interfaces;
                if (backgroundWorker.CancellationPending) {
                    e.Cancel = true;
                    return;
                }

                backgroundWorker.ReportProgress(60);
                StatusText = Resources.RetrievingNetFlowSettings;
                if (backgroundWorker.CancellationPending) {
                    e.Cancel = true;
                    return;
                }
                NetworkCollector collector1 = device.Collector1;

                backgroundWorker.ReportProgress(100);
            } catch (Exception x) {
                e.Result = x;
            }
        }

        private void Worker_WorkCompleted(object sender, RunWorkerCompletedEventArgs e) {
            // Cancelled is tested first because reading Result after a cancelled run throws
            // InvalidOperationException.
            if (e.Cancelled || (e.Result != null && e.Result is Exception)) {
                if (!e.Cancelled) {
                    Application.ProcessException(e.Result as Exception);
                }

                OnNavigate(new NavigationEventArgs(NavigationDirection.Back));
                return;
            }

            // An incompatible IOS version only produces a warning; navigation still moves on.
            if (!IOSUtility.IsCompatible(Application.Configurator.Device.IOSVersion)) {
                MessageBox.Show(this, string.Format(Resources.IOSVersionWarning, Application.Configurator.Device.Name, Application.Configurator.Device.IPAddress), "IOS Version Warning", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }

            OnNavigate(new NavigationEventArgs(NavigationDirection.Next));
        }

        private void CancelButton_Click(object sender, EventArgs e) {
            // This only sets CancellationPending; DoWork sees it at its next check.
            backgroundWorker.CancelAsync();
        }
    }
}
