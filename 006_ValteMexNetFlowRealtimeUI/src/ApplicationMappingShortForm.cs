/*
 * Dialog that edits one ServiceInfo's application name, port and protocol. Each editor's change
 * handler copies its value straight into the held ServiceInfo, so PortData reflects every edit as
 * it happens rather than only on OK. The second constructor loads an existing entry and can lock
 * port and protocol. Validating the group box flags an empty name or a missing protocol, while
 * Cancel skips validation.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Infragistics.Win.UltraWinEditors;

using ValteMex.NetFlow.Processing;
using Messages = ValteMex.NetFlowRealtime.UI.Resources.Messages;

namespace ValteMex.NetFlowRealtime.UI
{
	public class ApplicationMappingShortForm : Form
	{
		private IContainer components;
		private Button OKButton;
		private Button Cancel_Button;
		private GroupBox InfoFrame;
		private Label ProtocolLabel;
		private Label PortLabel;
		private Label ApplicationLabel;
		private TextBox _applicationNameEditor;
		private NumericUpDown _portEditor;
		private UltraComboEditor _protocolComboEditor;
		private ErrorProvider errorProvider1;

		public ServiceInfo PortData
		{
			get { return _mPortData; }
			set { _mPortData = value; }
		}

		private ServiceInfo _mPortData = new ServiceInfo();

		public ApplicationMappingShortForm()
		{
			InitializeComponent();
			FillProtocolCombo();
			// Range 0..65535 keeps Port_ValueChanged's ushort conversion from overflowing.
			this._portEditor.Maximum = new decimal(65535);
			this._portEditor.Minimum = new decimal(0);
		}

		public ApplicationMappingShortForm(ServiceInfo portData, bool allowportChange)
			: this()
		{
			// These assignments fire the change handlers, which copy each value into the form's
			// own new ServiceInfo rather than into the passed portData.
			this._portEditor.Value = portData.Port;
			this._portEditor.ReadOnly = !allowportChange;
			this._portEditor.Enabled = allowportChange;
			this._applicationNameEditor.Text = portData.ServiceName;
			this._protocolComboEditor.Value = (int)portData.Protocol;
			// The protocol combo is only made read-only, while the port editor is also disabled.
			this._protocolComboEditor.ReadOnly = !allowportChange;
		}

		private void FillProtocolCombo()
		{
            Array protocols = Enum.GetValues(typeof(ValteMex.NetFlow.Core.Protocol));			
            // Each enum value is unboxed to int, which becomes the item's stored value and is cast
            // back in ProtocolComboEditor_ValueChanged.
            foreach (int value in protocols)
            {
                // The member whose value is 0 gets no entry, so it can never be picked.
                if (value != 0)
                {
                    this._protocolComboEditor.Items.Add(value, Enum.GetName(typeof(ValteMex.NetFlow.Core.Protocol), value));
                }
            }
		}

		private void ProtocolComboEditor_ValueChanged(object sender, EventArgs e)
		{
            this._mPortData.Protocol = (ValteMex.NetFlow.Core.Protocol)this._protocolComboEditor.Value;
		}

		private void ApplicationNameEditor_TextChanged(object sender, EventArgs e)
		{
			this._mPortData.ServiceName = this._applicationNameEditor.Text;
		}

		private void Port_ValueChanged(object sender, EventArgs e)
		{
			this._mPortData.Port = Convert.ToUInt16(this._portEditor.Value);
		}

		private void InfoFrame_Validating(object sender, CancelEventArgs e)
		{
			bool cancel = false;
			// Trim rejects names made only of whitespace.
			if (this._applicationNameEditor.Text.Trim().Length == 0)
			{
				this.errorProvider1.SetError(this._applicationNameEditor, Resources.Messages.InvalidApplicationName);
				cancel = true;
			}
			else
			{
				this.errorProvider1.SetError(this._applicationNameEditor, String.Empty);
			}
			if (this._protocolComboEditor.SelectedItem == null)
			{
				this.errorProvider1.SetError(this._protocolComboEditor, Resources.Messages.SelectProtocol);
				cancel = true;
			}
			else
			{
				this.errorProvider1.SetError(this._protocolComboEditor, String.Empty);
			}
			// Cancelling keeps focus in the frame until both errors are cleared.
			e.Cancel = cancel;
		}
        
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.OKButton = new System.Windows.Forms.Button();
            this.Cancel_Button = new System.Windows.Forms.Button();
            this.InfoFrame = new System.Windows.Forms.GroupBox();
            this._protocolComboEditor = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this._portEditor = new System.Windows.Forms.NumericUpDown();
            this.ProtocolLabel = new System.Windows.Forms.Label();
            this.PortLabel = new System.Windows.Forms.Label();
            this.ApplicationLabel = new System.Windows.Forms.Label();
            this._applicationNameEditor = new System.Windows.Forms.TextBox();
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            this.InfoFrame.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._protocolComboEditor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._portEditor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            this.SuspendLayout();
            // 
            // OKButton
            // 
            this.OKButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.OKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.OKButton.Location = new System.Drawing.Point(165, 122);
            this.OKButton.Name = "OKButton";
            this.OKButton.Size = new System.Drawing.Size(75, 23);
            this.OKButton.TabIndex = 1;
            this.OKButton.Text = "OK";
            this.OKButton.UseVisualStyleBackColor = true;
            // 
            // Cancel_Button
            // 
            this.Cancel_Button.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.Cancel_Button.CausesValidation = false;
            this.Cancel_Button.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.Cancel_Button.Location = new System.Drawing.Point(246, 122);
            this.Cancel_Button.Name = "Cancel_Button";
            this.Cancel_Button.Size = new System.Drawing.Size(75, 23);
            this.Cancel_Button.TabIndex = 2;
            this.Cancel_Button.Text = "Cancel";
            this.Cancel_Button.UseVisualStyleBackColor = true;
            // 
            // InfoFrame
            // 
            this.InfoFrame.Controls.Add(this._protocolComboEditor);
            this.InfoFrame.Controls.Add(this._portEditor);
            this.InfoFrame.Controls.Add(this.ProtocolLabel);
            this.InfoFrame.Controls.Add(this.PortLabel);
            this.InfoFrame.Controls.Add(this.ApplicationLabel);
            this.InfoFrame.Controls.Add(this._applicationNameEditor);
            this.InfoFrame.Location = new System.Drawing.Point(12, 12);
            this.InfoFrame.Name = "InfoFrame";
            this.InfoFrame.Size = new System.Drawing.Size(309, 98);
            this.InfoFrame.TabIndex = 0;
            this.InfoFrame.TabStop = false;
            this.InfoFrame.Validating += new System.ComponentModel.CancelEventHandler(this.InfoFrame_Validating);
            // 
            // _protocolComboEditor
            // 
            this._protocolComboEditor.DropDownListAlignment = Infragistics.Win.DropDownListAlignment.Right;
            this._protocolComboEditor.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
            this._protocolComboEditor.Location = new System.Drawing.Point(103, 45);
            this._protocolComboEditor.Name = "_protocolComboEditor";
            this._protocolComboEditor.Size = new System.Drawing.Size(106, 22);
            this._protocolComboEditor.SortStyle = Infragistics.Win.ValueListSortStyle.Ascending;
            this._protocolComboEditor.TabIndex = 3;
            this._protocolComboEditor.ValueChanged += new System.EventHandler(this.ProtocolComboEditor_ValueChanged);
            // 
            // _portEditor
            // 
            this._portEditor.Location = new System.Drawing.Point(103, 71);
            this._portEditor.Name = "_portEditor";
            this._portEditor.Size = new System.Drawing.Size(74, 21);
            this._portEditor.TabIndex = 5;
            this._portEditor.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._portEditor.ValueChanged += new System.EventHandler(this.Port_ValueChanged);
            // 
            // ProtocolLabel
            // 
            this.ProtocolLabel.AutoSize = true;
            this.ProtocolLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.ProtocolLabel.Location = new System.Drawing.Point(48, 48);
            this.ProtocolLabel.Name = "ProtocolLabel";
            this.ProtocolLabel.Size = new System.Drawing.Size(49, 13);
            this.ProtocolLabel.TabIndex = 2;
            this.ProtocolLabel.Text = "Protocol:";
            // 
            // PortLabel
            // 
            this.PortLabel.AutoSize = true;
            this.PortLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.PortLabel.Location = new System.Drawing.Point(68, 73);
            this.PortLabel.Name = "PortLabel";
            this.PortLabel.Size = new System.Drawing.Size(29, 13);
            this.PortLabel.TabIndex = 4;
            this.PortLabel.Text = "Port:";
            // 
            // ApplicationLabel
            // 
            this.ApplicationLabel.AutoSize = true;
            this.ApplicationLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ApplicationLabel.Location = new System.Drawing.Point(6, 22);
            this.ApplicationLabel.Name = "ApplicationLabel";
            this.ApplicationLabel.Size = new System.Drawing.Size(91, 13);
            this.ApplicationLabel.TabIndex = 0;
            this.ApplicationLabel.Text = "Application name:";
            // 
            // _applicationNameEditor
            // 
            this._applicationNameEditor.Location = new System.Drawing.Point(103, 19);
            this._applicationNameEditor.Name = "_applicationNameEditor";
            this._applicationNameEditor.Size = new System.Drawing.Size(186, 21);
            this._applicationNameEditor.TabIndex = 1;
            this._applicationNameEditor.WordWrap = false;
            this._applicationNameEditor.TextChanged += new System.EventHandler(this.ApplicationNameEditor_TextChanged);
            // 
            // errorProvider1
            // 
            this.errorProvider1.ContainerControl = this;
            // 
            // ApplicationMappingShortForm
            // 
            this.AcceptButton = this.OKButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.Cancel_Button;
            this.ClientSize = new System.Drawing.Size(333, 157);
            this.Controls.Add(this.InfoFrame);
            this.Controls.Add(this.Cancel_Button);
            this.Controls.Add(this.OKButton);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ApplicationMappingShortForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Application Mapping";
            this.InfoFrame.ResumeLayout(false);
            this.InfoFrame.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._protocolComboEditor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._portEditor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
