/*
 * Builds and runs a fixed-size about dialog with a branding image, program icon, program name,
 * subtitle, edition name and a version block. The constructor first creates the controls and then
 * fills them through write-only properties; each text setter writes the same string into a black
 * label and its silver twin, which sits one pixel off. The edition comes from a license check, and
 * the version text comes from the running executable's product version and last write time. The
 * Done button closes the dialog, clicking the branding image or the edition name opens a web
 * address, and a left drag on the form's body moves the window.
 */
#region Using

using System;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ValteMex.License;
using ValteMex.Logging;
using ValteMex.NetFlowRealtime.UI.Properties;

#endregion

namespace ValteMex.NetFlowRealtime.UI
{
    #region Public Class

    public class AboutSWLauncher : Form
    {
        #region public consts

        public const string APPLICATION_NAME = "Netflow Realtime";
        public const string ENGINEERS_PACKAGE_NAME = @"ValteMex Engineer's Toolset v9";
        public const string STANDART_PACKAGE_NAME = @"ValteMex Standard Toolset v9";
        public const string SUB_TITLE = @"";
        #endregion

        #region Dll stuff

        /// <summary>
        /// Win32 message and hit-test codes: a non-client left-button-down reported at HT_CAPTION
        /// makes Windows act as if the title bar was pressed, so it starts moving the window.
        /// </summary>
        public const int WM_NCLBUTTONDOWN = 0xA1;
        public const int HT_CAPTION = 0x2;

        /// <summary>
        /// Win32 SendMessage, used to post the fake title-bar press to this form's own handle.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern int SendMessage(
            IntPtr hWnd, // handle to destination window 
            int Msg, // message 
            int wParam, // first message parameter 
            int lParam // second message parameter 
            );

        /// <summary>
        /// Win32 ReleaseCapture; the form holds mouse capture during its own MouseDown, and it must
        /// let go before Windows can begin the move loop.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern bool ReleaseCapture();

        #endregion

        #region private members
        // Required designer variable.
        private System.ComponentModel.IContainer components;
        private TransparentLabel lblSubTitleShadow;
        private TransparentLabel lblPakageNameShadow;
        private TransparentLabel lblProgramNameShadow;
        private Button btnDone;
        private PictureBox ProgramIcon;
        private TransparentTextBox txtVersionInfo;
        private TransparentLabel lblProgramName;
        private TransparentLabel lblSubTitle;
        private TransparentLabel lblPackageName;
        private static Log mLogger = new Log();
        private PictureBox linkToSolarwindBox;

        #endregion

        #region Dispose

        /// <summary>
        /// Standard WinForms dispose pattern: the designer container is released only on an
        /// explicit Dispose, not from a finalizer, and the null check covers the case where no
        /// container was created.
        /// </summary>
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

        #endregion

        #region Designer generated code

        /// <summary>
        /// Each shadow label sits one pixel right and down of its black label, e.g. program name at
        /// (57,65) and its shadow at (58,66), which gives the text a drop shadow. btnDone is both
        /// AcceptButton and DialogResult.OK, so Enter closes the dialog. ControlBox is false, so
        /// the title bar has no close button and Done is the visible way out. BeginInit/EndInit and
        /// SuspendLayout/ResumeLayout batch the setup so layout does not run once per property.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = 
                new System.ComponentModel.ComponentResourceManager(typeof(AboutSWLauncher));
            this.btnDone = new System.Windows.Forms.Button();
            this.ProgramIcon = new System.Windows.Forms.PictureBox();
            this.linkToSolarwindBox = new System.Windows.Forms.PictureBox();
            this.lblPakageNameShadow = new ValteMex.NetFlowRealtime.UI.TransparentLabel();
            this.lblSubTitleShadow = new ValteMex.NetFlowRealtime.UI.TransparentLabel();
            this.lblProgramNameShadow = new ValteMex.NetFlowRealtime.UI.TransparentLabel();
            this.lblPackageName = new ValteMex.NetFlowRealtime.UI.TransparentLabel();
            this.lblSubTitle = new ValteMex.NetFlowRealtime.UI.TransparentLabel();
            this.lblProgramName = new ValteMex.NetFlowRealtime.UI.TransparentLabel();
            this.txtVersionInfo = new ValteMex.NetFlowRealtime.UI.TransparentTextBox();
            ((System.ComponentModel.ISupportInitialize)(this.ProgramIcon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.linkToSolarwindBox)).BeginInit();
            this.SuspendLayout();
            // 
            // btnDone
            // 
            this.btnDone.BackColor = System.Drawing.SystemColors.Control;
            this.btnDone.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnDone.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnDone.Location = new System.Drawing.Point(364, 251);
            this.btnDone.Name = "btnDone";
            this.btnDone.Size = new System.Drawing.Size(74, 25);
            this.btnDone.TabIndex = 0;
            this.btnDone.Text = "Done";
            this.btnDone.UseVisualStyleBackColor = false;
            this.btnDone.Click += new System.EventHandler(this.btnDone_Click);
            this.btnDone.Paint += new System.Windows.Forms.PaintEventHandler(this.btnDone_Paint);
            // 
            // ProgramIcon
            // 
            this.ProgramIcon.BackColor = System.Drawing.Color.WhiteSmoke;
            this.ProgramIcon.InitialImage = null;
            this.ProgramIcon.Location = new System.Drawing.Point(12, 57);
            this.ProgramIcon.Name = "ProgramIcon";
            this.ProgramIcon.Size = new System.Drawing.Size(32, 32);
            this.ProgramIcon.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.ProgramIcon.TabIndex = 5;
            this.ProgramIcon.TabStop = false;
            // 
            // linkToSolarwindBox
            // 
            this.linkToSolarwindBox.BackColor = System.Drawing.Color.Transparent;
            this.linkToSolarwindBox.Cursor = System.Windows.Forms.Cursors.Hand;
            this.linkToSolarwindBox.ErrorImage = null;
            this.linkToSolarwindBox.Location = new System.Drawing.Point(45, 8);
            this.linkToSolarwindBox.Name = "linkToSolarwindBox";
            this.linkToSolarwindBox.Size = new System.Drawing.Size(174, 36);
            this.linkToSolarwindBox.TabIndex = 0;
            this.linkToSolarwindBox.TabStop = false;
            this.linkToSolarwindBox.Click += new System.EventHandler(this.LinkToSolarwind_Click);
            // 
            // lblPakageNameShadow
            // 
            this.lblPakageNameShadow.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lblPakageNameShadow.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lblPakageNameShadow.ForeColor = System.Drawing.Color.Silver;
            this.lblPakageNameShadow.Location = new System.Drawing.Point(13, 256);
            this.lblPakageNameShadow.Name = "lblPakageNameShadow";
            this.lblPakageNameShadow.Size = new System.Drawing.Size(267, 19);
            this.lblPakageNameShadow.TabIndex = 0;
            this.lblPakageNameShadow.TabStop = false;
            this.lblPakageNameShadow.Text = "PackageName";
            this.lblPakageNameShadow.Click += new System.EventHandler(this.LinkToSolarwind_Click);
            // 
            // lblSubTitleShadow
            // 
            this.lblSubTitleShadow.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lblSubTitleShadow.ForeColor = System.Drawing.Color.Silver;
            this.lblSubTitleShadow.Location = new System.Drawing.Point(59, 90);
            this.lblSubTitleShadow.Name = "lblSubTitleShadow";
            this.lblSubTitleShadow.Size = new System.Drawing.Size(62, 16);
            this.lblSubTitleShadow.TabIndex = 0;
            this.lblSubTitleShadow.TabStop = false;
            this.lblSubTitleShadow.Text = "SubTitle";
            // 
            // lblProgramNameShadow
            // 
            this.lblProgramNameShadow.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lblProgramNameShadow.ForeColor = System.Drawing.Color.Silver;
            this.lblProgramNameShadow.Location = new System.Drawing.Point(58, 66);
            this.lblProgramNameShadow.Name = "lblProgramNameShadow";
            this.lblProgramNameShadow.Size = new System.Drawing.Size(322, 24);
            this.lblProgramNameShadow.TabIndex = 0;
            this.lblProgramNameShadow.TabStop = false;
            this.lblProgramNameShadow.Text = "Program Name";
            // 
            // lblPackageName
            // 
            this.lblPackageName.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lblPackageName.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.lblPackageName.Location = new System.Drawing.Point(12, 255);
            this.lblPackageName.Name = "lblPackageName";
            this.lblPackageName.Size = new System.Drawing.Size(268, 19);
            this.lblPackageName.TabIndex = 0;
            this.lblPackageName.TabStop = false;
            this.lblPackageName.Text = "PackageName";
            this.lblPackageName.Click += new System.EventHandler(this.LinkToSolarwind_Click);
            // 
            // lblSubTitle
            // 
            this.lblSubTitle.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lblSubTitle.ForeColor = System.Drawing.Color.Black;
            this.lblSubTitle.Location = new System.Drawing.Point(58, 89);
            this.lblSubTitle.Name = "lblSubTitle";
            this.lblSubTitle.Size = new System.Drawing.Size(63, 16);
            this.lblSubTitle.TabIndex = 0;
            this.lblSubTitle.TabStop = false;
            this.lblSubTitle.Text = "SubTitle";
            // 
            // lblProgramName
            // 
            this.lblProgramName.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lblProgramName.ForeColor = System.Drawing.Color.Black;
            this.lblProgramName.Location = new System.Drawing.Point(57, 65);
            this.lblProgramName.Name = "lblProgramName";
            this.lblProgramName.Size = new System.Drawing.Size(323, 24);
            this.lblProgramName.TabIndex = 0;
            this.lblProgramName.TabStop = false;
            this.lblProgramName.Text = "Program Name";
            // 
            // txtVersionInfo
            // 
            this.txtVersionInfo.BackColor = System.Drawing.Color.WhiteSmoke;
            this.txtVersionInfo.Location = new System.Drawing.Point(61, 108);
            this.txtVersionInfo.Name = "txtVersionInfo";
            this.txtVersionInfo.Size = new System.Drawing.Size(240, 48);
            this.txtVersionInfo.TabIndex = 0;
            this.txtVersionInfo.TabStop = false;
            // 
            // AboutSWLauncher
            // 
            this.AcceptButton = this.btnDone;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.BackColor = System.Drawing.Color.WhiteSmoke;
            this.BackgroundImage = global::ValteMex.NetFlowRealtime.UI.Properties.Resources.AboutForm;
            this.ClientSize = new System.Drawing.Size(446, 281);
            this.ControlBox = false;
            this.Controls.Add(this.lblPakageNameShadow);
            this.Controls.Add(this.lblSubTitleShadow);
            this.Controls.Add(this.lblProgramNameShadow);
            this.Controls.Add(this.lblPackageName);
            this.Controls.Add(this.lblSubTitle);
            this.Controls.Add(this.lblProgramName);
            this.Controls.Add(this.txtVersionInfo);
            this.Controls.Add(this.ProgramIcon);
            this.Controls.Add(this.btnDone);
            this.Controls.Add(this.linkToSolarwindBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AboutSWLauncher";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.moveDialogBox_MouseDown);
            this.Load += new System.EventHandler(this.HelpAboutForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.ProgramIcon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.linkToSolarwindBox)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        #region Form Load
        private void button1_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void HelpAboutForm_Load(object sender, EventArgs e)
        {
        }
        private void SetVersionInfo()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();

            sb.Append("Version ");

            FileVersionInfo vi = FileVersionInfo.GetVersionInfo(Application.ExecutablePath);
            sb.AppendFormat("{0}.{1} ", vi.ProductMajorPart, vi.ProductMinorPart);

            System.IO.FileInfo fi = new System.IO.FileInfo(Application.ExecutablePath);
            DateTime dt = fi.LastWriteTime;
            sb.AppendLine(dt.ToString("y"));

            sb.Append("ValteMex Toolset Launchpad Version ");
            sb.AppendFormat("{0}.{1}.{2}.{3}", 
                vi.ProductMajorPart, vi.ProductMinorPart, vi.ProductBuildPart, vi.ProductPrivatePart);
            sb.AppendLine();
            sb.AppendFormat("Copyright © 1995-{0} ValteMex", dt.Year);

            VersionInfo = sb.ToString();
        }
        #endregion

        #region Constructor
        /// <summary>
        /// InitializeComponent must run first, because every property setter below writes into
        /// controls it creates; calling them earlier would dereference null fields.
        /// </summary>
        public AboutSWLauncher()
        {
            InitializeComponent();
            // Add Info to the Form
            PrgIcon = Properties.Resources.FormIcon.ToBitmap();
            this.AppName = AboutSWLauncher.APPLICATION_NAME;
            this.SubTitle = AboutSWLauncher.SUB_TITLE;
            this.PackageName = GetToolSetEdition();

            SetVersionInfo();
        }
        #endregion

        #region public properties

        /// <summary>
        /// Write-only; it sets the label and its shadow together so the pair never shows different
        /// text.
        /// </summary>
        public string AppName
        {
            set
            {
                this.lblProgramNameShadow.Text = value;
                this.lblProgramName.Text = value;
            }
        }

        /// <summary>
        /// The picture box is 32x32 with StretchImage, so an image of any size is scaled to fit.
        /// </summary>
        public Image PrgIcon
        {
            set { this.ProgramIcon.Image = value; }
        }

        public string SubTitle
        {
            set
            {
                this.lblSubTitleShadow.Text = value;
                this.lblSubTitle.Text = value;
            }
        }

        public string PackageName
        {
            set
            {
                this.lblPakageNameShadow.Text = value;
                this.lblPackageName.Text = value;
            }
        }

        /// <summary>
        /// Write-only; SetVersionInfo is the one caller that fills the multi-line version block.
        /// </summary>
        public string VersionInfo
        {
            set
            {
                this.txtVersionInfo.Text = value;

            }
        }

        #endregion

        #region Solarwind Link Click
        /// <summary>
        /// Shared click handler for the branding image and both edition-name labels; it hands a
        /// fixed web address to the shell, which opens the default browser.
        /// </summary>
        private void LinkToSolarwind_Click(object sender, EventArgs e)
        {
            System.Diagnostics.Process.Start("http://www.valtemex.example/");
        }
        #endregion

        #region Done Link Click
        private void btnDone_Click(object sender, EventArgs e)
        {
            this.Close();
        }
        #endregion

        #region Get ProductEdition

        /// <summary>
        /// An enterprise license selects the engineer's package name; every other result, including
        /// a non-enterprise license, falls back to the standard name.
        /// </summary>
        private string GetToolSetEdition()
        {
            if (ValteMex.License.ClassicLicense.License.IsEnterpriseEdition())
            {
                return ENGINEERS_PACKAGE_NAME;
            }
            return STANDART_PACKAGE_NAME;
        }
        #endregion

        #region Temp moving of about form
        /// <summary>
        /// Fires only for presses on the form's own surface, because child controls raise their own
        /// MouseDown with themselves as sender. Releasing capture and then faking a title-bar press
        /// lets the user drag the dialog by its body.
        /// </summary>
        private void moveDialogBox_MouseDown(object sender, MouseEventArgs e)
        {
           if ((sender is AboutSWLauncher)&&(e.Button ==MouseButtons.Left))
            {
                AboutSWLauncher.ReleaseCapture();
                AboutSWLauncher.SendMessage(this.Handle, AboutSWLauncher.WM_NCLBUTTONDOWN, AboutSWLauncher.HT_CAPTION, 0);
           }
        }
        #endregion

        /// <summary>
        /// Drawn only while focused, because UseVisualStyleBackColor is off. The rectangle is inset
        /// 4 pixels on every side; for the 74x25 button that is (4,4) with size 66x17.
        /// </summary>
        private void btnDone_Paint(object sender, PaintEventArgs e)
        {
            if (this.btnDone.Focused)
            {
                Rectangle rect = new Rectangle();
                Point ptOffsetTopLeft = new Point(4, 4);
                Point ptOffsetBottomRight = new Point(this.btnDone.Width - 4, this.btnDone.Height - 4);
                rect.X = ptOffsetTopLeft.X;
                rect.Y = ptOffsetTopLeft.Y;
                rect.Height = ptOffsetBottomRight.Y - ptOffsetTopLeft.Y;
                rect.Width = ptOffsetBottomRight.X - ptOffsetTopLeft.X;
                ControlPaint.DrawFocusRectangle(e.Graphics, rect);
            }
        }
    }
    #endregion

}
