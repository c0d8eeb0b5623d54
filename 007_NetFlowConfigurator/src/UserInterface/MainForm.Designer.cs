namespace NetFlowConfigurator.UserInterface
{
    partial class MainForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.ctlPlaceHolder = new System.Windows.Forms.Panel();
            this.headerPlaceHolder = new System.Windows.Forms.Panel();
            this.bannerPlaceHolder = new System.Windows.Forms.Panel();
            this.splitterControl2 = new NetFlowConfigurator.UserInterface.Controls.SplitterControl();
            this.toolSetBanner = new ToolSet.Banner.BannerControl();
            this.cntMain = new NetFlowConfigurator.UserInterface.Controllers.MainController(this.components);
            this.controlDescriptor1 = new Controller.ControlDescriptor();
            this.controlDescriptor2 = new Controller.ControlDescriptor();
            this.controlDescriptor3 = new Controller.ControlDescriptor();
            this.controlDescriptor4 = new Controller.ControlDescriptor();
            this.bannerPlaceHolder.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.toolSetBanner)).BeginInit();
            this.SuspendLayout();
            // 
            // ctlPlaceHolder
            // 
            this.ctlPlaceHolder.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ctlPlaceHolder.Location = new System.Drawing.Point(0, 50);
            this.ctlPlaceHolder.Name = "ctlPlaceHolder";
            this.ctlPlaceHolder.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.ctlPlaceHolder.Size = new System.Drawing.Size(448, 389);
            this.ctlPlaceHolder.TabIndex = 0;
            this.ctlPlaceHolder.TabStop = true;
            // 
            // headerPlaceHolder
            // 
            this.headerPlaceHolder.BackgroundImage = global::NetFlowConfigurator.Properties.Resources.Header;
            this.headerPlaceHolder.Dock = System.Windows.Forms.DockStyle.Top;
            this.headerPlaceHolder.Location = new System.Drawing.Point(0, 0);
            this.headerPlaceHolder.Name = "headerPlaceHolder";
            this.headerPlaceHolder.Size = new System.Drawing.Size(448, 50);
            this.headerPlaceHolder.TabIndex = 2;
            // 
            // bannerPlaceHolder
            // 
            this.bannerPlaceHolder.Controls.Add(this.splitterControl2);
            this.bannerPlaceHolder.Controls.Add(this.toolSetBanner);
            this.bannerPlaceHolder.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.bannerPlaceHolder.Location = new System.Drawing.Point(0, 439);
            this.bannerPlaceHolder.Name = "bannerPlaceHolder";
            this.bannerPlaceHolder.Padding = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.bannerPlaceHolder.Size = new System.Drawing.Size(448, 73);
            this.bannerPlaceHolder.TabIndex = 30;
            // 
            // splitterControl2
            // 
            this.splitterControl2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.splitterControl2.Location = new System.Drawing.Point(3, -6);
            this.splitterControl2.Name = "splitterControl2";
            this.splitterControl2.Size = new System.Drawing.Size(441, 10);
            this.splitterControl2.TabIndex = 21;
            this.splitterControl2.Title = "";
            // 
            // toolSetBanner
            // 
            this.toolSetBanner.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.toolSetBanner.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.toolSetBanner.Cursor = System.Windows.Forms.Cursors.Hand;
            this.toolSetBanner.Location = new System.Drawing.Point(3, 6);
            this.toolSetBanner.Name = "toolSetBanner";
            this.toolSetBanner.Size = new System.Drawing.Size(442, 60);
            this.toolSetBanner.TabIndex = 0;
            this.toolSetBanner.TabStop = false;
            // 
            // cntMain
            // 
            this.cntMain.View = this.ctlPlaceHolder;
            this.cntMain.Views.Add(this.controlDescriptor1);
            this.cntMain.Views.Add(this.controlDescriptor2);
            this.cntMain.Views.Add(this.controlDescriptor3);
            this.cntMain.Views.Add(this.controlDescriptor4);
            // 
            // controlDescriptor1
            // 
            this.controlDescriptor1.TypeName = "NetFlowConfigurator.UserInterface.Views.CredentialView";
            // 
            // controlDescriptor2
            // 
            this.controlDescriptor2.TypeName = "NetFlowConfigurator.UserInterface.Views.GetDeviceInfoView";
            // 
            // controlDescriptor3
            // 
            this.controlDescriptor3.TypeName = "NetFlowConfigurator.UserInterface.Views.GeneralView";
            // 
            // controlDescriptor4
            // 
            this.controlDescriptor4.TypeName = "NetFlowConfigurator.UserInterface.Views.SummaryView";
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(448, 512);
            this.Controls.Add(this.ctlPlaceHolder);
            this.Controls.Add(this.bannerPlaceHolder);
            this.Controls.Add(this.headerPlaceHolder);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MainForm";
            this.Text = "Contoso NetFlow Configurator";
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.bannerPlaceHolder.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.toolSetBanner)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel ctlPlaceHolder;
        private NetFlowConfigurator.UserInterface.Controllers.MainController cntMain;
        private System.Windows.Forms.Panel headerPlaceHolder;
        private System.Windows.Forms.Panel bannerPlaceHolder;
        private ToolSet.Banner.BannerControl toolSetBanner;
        private Controller.ControlDescriptor controlDescriptor1;
        private Controller.ControlDescriptor controlDescriptor2;
        private Controller.ControlDescriptor controlDescriptor3;
        private Controller.ControlDescriptor controlDescriptor4;
        private NetFlowConfigurator.UserInterface.Controls.SplitterControl splitterControl2;
    }
}
