/*
 * A fixed-size dialog that asks which of two traffic charts to save. The caller may replace the
 * caption text and preset the choice, then shows the dialog. When it returns OK, the caller reads
 * CheckedIndex: 0 means inbound and 1 means outbound, matching the two option items built in
 * InitializeComponent.
 */
using System.Windows.Forms;
using Infragistics.Win;

namespace ValteMex.NetFlowRealtime.UI.Forms
{
    public class ChartSelectionForm : Form
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;
        /// <summary>
        /// Its DialogResult of OK, together with AcceptButton, lets either Enter or a click close
        /// the dialog with OK.
        /// </summary>
        private Infragistics.Win.Misc.UltraButton OKButton;
        /// <summary>
        /// Closes the dialog with Cancel through its DialogResult. Inside this class the name
        /// refers to this field, not to Form's CancelButton property.
        /// </summary>
        private Infragistics.Win.Misc.UltraButton CancelButton;
        private Infragistics.Win.Misc.UltraLabel _captionLabel;
        private Infragistics.Win.UltraWinEditors.UltraOptionSet ultraOptionSet1;
        private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox1;

        /// <summary>
        /// Because of the way the Inbound and Outbound charts are laid out, we need
        /// to offer the option to save either the Inbound or Outbound.  This form
        /// presents the form caption and provides the choice of chart data.
        /// </summary>
        public string Caption
        {
            get
            {
                return _captionLabel.Text;
            }
            set
            {
                _captionLabel.Text = value;
            }
        }

        /// <summary>
        /// Either 0 for inbound or 1 for outbound
        /// </summary>
        public int CheckedIndex
        {
            get
            {
                return this.ultraOptionSet1.CheckedIndex;
            }
            set
            {
                // Starts at 0, as set in InitializeComponent, so inbound is preselected unless the
                // caller changes it.
                this.ultraOptionSet1.CheckedIndex = value;
            }
        }

        public ChartSelectionForm()
        {
            // Required designer variable.
            InitializeComponent();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // components stays null unless the designer adds non-visual components, and it is only
            // disposed on the disposing path.
            if( disposing && components != null )
                components.Dispose();
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.ValueListItem valueListItem1 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem2 = new Infragistics.Win.ValueListItem();
            this.OKButton = new Infragistics.Win.Misc.UltraButton();
            this.CancelButton = new Infragistics.Win.Misc.UltraButton();
            this._captionLabel = new Infragistics.Win.Misc.UltraLabel();
            this.ultraOptionSet1 = new Infragistics.Win.UltraWinEditors.UltraOptionSet();
            this.ultraGroupBox1 = new Infragistics.Win.Misc.UltraGroupBox();
            ((System.ComponentModel.ISupportInitialize)(this.ultraOptionSet1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).BeginInit();
            this.ultraGroupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // OKButton
            // 
            this.OKButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.OKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.OKButton.Location = new System.Drawing.Point(178, 117);
            this.OKButton.Name = "OKButton";
            this.OKButton.Size = new System.Drawing.Size(75, 23);
            this.OKButton.TabIndex = 1;
            this.OKButton.Text = "OK";
            // 
            // CancelButton
            // 
            this.CancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.CancelButton.Location = new System.Drawing.Point(259, 117);
            this.CancelButton.Name = "CancelButton";
            this.CancelButton.Size = new System.Drawing.Size(75, 23);
            this.CancelButton.TabIndex = 2;
            this.CancelButton.Text = "Cancel";
            // 
            // _captionLabel
            // 
            appearance1.TextHAlignAsString = "Center";
            this._captionLabel.Appearance = appearance1;
            this._captionLabel.Location = new System.Drawing.Point(6, 19);
            this._captionLabel.Name = "_captionLabel";
            this._captionLabel.Size = new System.Drawing.Size(310, 23);
            this._captionLabel.TabIndex = 0;
            this._captionLabel.Text = "Which traffic chart would you like to save?";
            // 
            // ultraOptionSet1
            // 
            this.ultraOptionSet1.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            this.ultraOptionSet1.CheckedIndex = 0;
            valueListItem1.DataValue = 0;
            valueListItem1.DisplayText = "Inbound Traffic";
            valueListItem2.DataValue = 1;
            valueListItem2.DisplayText = "Outbound Traffic";
            this.ultraOptionSet1.Items.AddRange(new Infragistics.Win.ValueListItem[] {
            valueListItem1,
            valueListItem2});
            this.ultraOptionSet1.ItemSpacingVertical = 4;
            this.ultraOptionSet1.Location = new System.Drawing.Point(107, 44);
            this.ultraOptionSet1.Name = "ultraOptionSet1";
            this.ultraOptionSet1.Size = new System.Drawing.Size(108, 44);
            this.ultraOptionSet1.TabIndex = 1;
            this.ultraOptionSet1.Text = "Inbound Traffic";
            this.ultraOptionSet1.TextIndentation = 2;
            // 
            // ultraGroupBox1
            // 
            this.ultraGroupBox1.Controls.Add(this._captionLabel);
            this.ultraGroupBox1.Controls.Add(this.ultraOptionSet1);
            this.ultraGroupBox1.Location = new System.Drawing.Point(12, 12);
            this.ultraGroupBox1.Name = "ultraGroupBox1";
            this.ultraGroupBox1.Size = new System.Drawing.Size(322, 92);
            this.ultraGroupBox1.TabIndex = 0;
            // 
            // ChartSelectionForm
            // 
            this.AcceptButton = this.OKButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(346, 152);
            this.Controls.Add(this.ultraGroupBox1);
            this.Controls.Add(this.CancelButton);
            this.Controls.Add(this.OKButton);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ChartSelectionForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Chart Selection";
            ((System.ComponentModel.ISupportInitialize)(this.ultraOptionSet1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).EndInit();
            this.ultraGroupBox1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
