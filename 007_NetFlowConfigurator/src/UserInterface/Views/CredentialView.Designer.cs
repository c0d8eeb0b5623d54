namespace NetFlowConfigurator.UserInterface.Views
{
	partial class CredentialView
	{
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.Snmp3CredentialsPanel = new System.Windows.Forms.Panel();
			this.txtEncryptionPassword = new System.Windows.Forms.TextBox();
			this.snmp3CredentialsBindingSource = new System.Windows.Forms.BindingSource(this.components);
			this.label7 = new System.Windows.Forms.Label();
			this.txtAuthenticationPassword = new System.Windows.Forms.TextBox();
			this.label6 = new System.Windows.Forms.Label();
			this.ddlEncryptionMethod = new System.Windows.Forms.ComboBox();
			this.encryptionLabel = new System.Windows.Forms.Label();
			this.ddlAuthenticationMethod = new System.Windows.Forms.ComboBox();
			this.label5 = new System.Windows.Forms.Label();
			this.contextBox = new System.Windows.Forms.TextBox();
			this.label4 = new System.Windows.Forms.Label();
			this.userNameBox = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.label8 = new System.Windows.Forms.Label();
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnNext = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.ddlCommunityString = new System.Windows.Forms.ComboBox();
			this.snmp2CredentialsBindingSource = new System.Windows.Forms.BindingSource(this.components);
			this.splitterControl2 = new NetFlowConfigurator.UserInterface.Controls.SplitterControl();
			this.splitterControl1 = new NetFlowConfigurator.UserInterface.Controls.SplitterControl();
			this.splitterControl3 = new NetFlowConfigurator.UserInterface.Controls.SplitterControl();
			this.ddlDevice = new System.Windows.Forms.ComboBox();
			this.deviceBindingSource = new System.Windows.Forms.BindingSource(this.components);
			this.deviceListBindingSource = new System.Windows.Forms.BindingSource(this.components);
			this.snmp1RadioButton = new System.Windows.Forms.RadioButton();
			this.snmp3RadioButton = new System.Windows.Forms.RadioButton();
			this.snmp1Panel = new System.Windows.Forms.Panel();
			this.btnBack = new System.Windows.Forms.Button();
			this.label2 = new System.Windows.Forms.Label();
			this.Snmp3CredentialsPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.snmp3CredentialsBindingSource)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.snmp2CredentialsBindingSource)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.deviceBindingSource)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.deviceListBindingSource)).BeginInit();
			this.snmp1Panel.SuspendLayout();
			this.SuspendLayout();
			// 
			// Snmp3CredentialsPanel
			// 
			this.Snmp3CredentialsPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.Snmp3CredentialsPanel.Controls.Add(this.txtEncryptionPassword);
			this.Snmp3CredentialsPanel.Controls.Add(this.label7);
			this.Snmp3CredentialsPanel.Controls.Add(this.txtAuthenticationPassword);
			this.Snmp3CredentialsPanel.Controls.Add(this.label6);
			this.Snmp3CredentialsPanel.Controls.Add(this.ddlEncryptionMethod);
			this.Snmp3CredentialsPanel.Controls.Add(this.encryptionLabel);
			this.Snmp3CredentialsPanel.Controls.Add(this.ddlAuthenticationMethod);
			this.Snmp3CredentialsPanel.Controls.Add(this.label5);
			this.Snmp3CredentialsPanel.Controls.Add(this.contextBox);
			this.Snmp3CredentialsPanel.Controls.Add(this.label4);
			this.Snmp3CredentialsPanel.Controls.Add(this.userNameBox);
			this.Snmp3CredentialsPanel.Controls.Add(this.label3);
			this.Snmp3CredentialsPanel.Enabled = false;
			this.Snmp3CredentialsPanel.Location = new System.Drawing.Point(53, 221);
			this.Snmp3CredentialsPanel.Name = "Snmp3CredentialsPanel";
			this.Snmp3CredentialsPanel.Size = new System.Drawing.Size(392, 139);
			this.Snmp3CredentialsPanel.TabIndex = 6;
			// 
			// txtEncryptionPassword
			// 
			this.txtEncryptionPassword.CausesValidation = false;
			this.txtEncryptionPassword.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.snmp3CredentialsBindingSource, "EncryptionPassword", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
			this.txtEncryptionPassword.Location = new System.Drawing.Point(193, 108);
			this.txtEncryptionPassword.Name = "txtEncryptionPassword";
			this.txtEncryptionPassword.Size = new System.Drawing.Size(156, 21);
			this.txtEncryptionPassword.TabIndex = 11;
			this.txtEncryptionPassword.UseSystemPasswordChar = true;
			this.txtEncryptionPassword.WordWrap = false;
			this.txtEncryptionPassword.TextChanged += new System.EventHandler(this.txtEncryptionPassword_TextChanged);
			// 
			// snmp3CredentialsBindingSource
			// 
			this.snmp3CredentialsBindingSource.DataSource = typeof(NetFlowConfigurator.Data.Snmp3Credentials);
			this.snmp3CredentialsBindingSource.BindingComplete += new System.Windows.Forms.BindingCompleteEventHandler(this.OnBindingComplete);
			// 
			// label7
			// 
			this.label7.AutoSize = true;
			this.label7.Location = new System.Drawing.Point(190, 91);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(139, 13);
			this.label7.TabIndex = 10;
			this.label7.Text = "Encryption Password / Key:";
			this.label7.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			// 
			// txtAuthenticationPassword
			// 
			this.txtAuthenticationPassword.CausesValidation = false;
			this.txtAuthenticationPassword.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.snmp3CredentialsBindingSource, "AuthenticationPassword", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
			this.txtAuthenticationPassword.Location = new System.Drawing.Point(5, 108);
			this.txtAuthenticationPassword.Name = "txtAuthenticationPassword";
			this.txtAuthenticationPassword.Size = new System.Drawing.Size(156, 21);
			this.txtAuthenticationPassword.TabIndex = 5;
			this.txtAuthenticationPassword.UseSystemPasswordChar = true;
			this.txtAuthenticationPassword.WordWrap = false;
			this.txtAuthenticationPassword.TextChanged += new System.EventHandler(this.txtAuthenticationPassword_TextChanged);
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.Location = new System.Drawing.Point(3, 91);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(158, 13);
			this.label6.TabIndex = 4;
			this.label6.Text = "Authentication Password / Key:";
			this.label6.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			// 
			// ddlEncryptionMethod
			// 
			this.ddlEncryptionMethod.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.ddlEncryptionMethod.FormattingEnabled = true;
			this.ddlEncryptionMethod.Items.AddRange(new object[] {
			"No Encryption",
			"DES",
			"AES"});
			this.ddlEncryptionMethod.Location = new System.Drawing.Point(193, 60);
			this.ddlEncryptionMethod.Name = "ddlEncryptionMethod";
			this.ddlEncryptionMethod.Size = new System.Drawing.Size(156, 21);
			this.ddlEncryptionMethod.TabIndex = 9;
			this.ddlEncryptionMethod.SelectedIndexChanged += new System.EventHandler(this.ddlEncryptionMethod_SelectedIndexChanged);
			// 
			// encryptionLabel
			// 
			this.encryptionLabel.AutoSize = true;
			this.encryptionLabel.Location = new System.Drawing.Point(190, 43);
			this.encryptionLabel.Name = "encryptionLabel";
			this.encryptionLabel.Size = new System.Drawing.Size(101, 13);
			this.encryptionLabel.TabIndex = 8;
			this.encryptionLabel.Text = "Encryption Method:";
			this.encryptionLabel.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			// 
			// ddlAuthenticationMethod
			// 
			this.ddlAuthenticationMethod.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.ddlAuthenticationMethod.FormattingEnabled = true;
			this.ddlAuthenticationMethod.Items.AddRange(new object[] {
			"No Authentication",
			"MD5",
			"SHA1"});
			this.ddlAuthenticationMethod.Location = new System.Drawing.Point(5, 60);
			this.ddlAuthenticationMethod.Name = "ddlAuthenticationMethod";
			this.ddlAuthenticationMethod.Size = new System.Drawing.Size(156, 21);
			this.ddlAuthenticationMethod.TabIndex = 3;
			this.ddlAuthenticationMethod.SelectedIndexChanged += new System.EventHandler(this.ddlAuthenticationMethod_SelectedIndexChanged);
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(2, 43);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(120, 13);
			this.label5.TabIndex = 2;
			this.label5.Text = "Authentication Method:";
			this.label5.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			// 
			// contextBox
			// 
			this.contextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.snmp3CredentialsBindingSource, "Context", true));
			this.contextBox.Location = new System.Drawing.Point(193, 18);
			this.contextBox.Name = "contextBox";
			this.contextBox.Size = new System.Drawing.Size(156, 21);
			this.contextBox.TabIndex = 7;
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(190, 3);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(50, 13);
			this.label4.TabIndex = 6;
			this.label4.Text = "Context:";
			this.label4.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			// 
			// userNameBox
			// 
			this.userNameBox.CausesValidation = false;
			this.userNameBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.snmp3CredentialsBindingSource, "UserName", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
			this.userNameBox.Location = new System.Drawing.Point(5, 18);
			this.userNameBox.Name = "userNameBox";
			this.userNameBox.Size = new System.Drawing.Size(156, 21);
			this.userNameBox.TabIndex = 1;
			this.userNameBox.TextChanged += new System.EventHandler(this.userNameBox_TextChanged);
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(2, 3);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(63, 13);
			this.label3.TabIndex = 0;
			this.label3.Text = "User Name:";
			this.label3.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			// 
			// label8
			// 
			this.label8.AutoSize = true;
			this.label8.Location = new System.Drawing.Point(11, 4);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(95, 13);
			this.label8.TabIndex = 0;
			this.label8.Text = "Community String:";
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnCancel.CausesValidation = false;
			this.btnCancel.Location = new System.Drawing.Point(374, 399);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 9;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// btnNext
			// 
			this.btnNext.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnNext.Enabled = false;
			this.btnNext.Location = new System.Drawing.Point(293, 399);
			this.btnNext.Name = "btnNext";
			this.btnNext.Size = new System.Drawing.Size(75, 23);
			this.btnNext.TabIndex = 8;
			this.btnNext.Text = "Next >";
			this.btnNext.UseVisualStyleBackColor = true;
			this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(24, 30);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(126, 13);
			this.label1.TabIndex = 1;
			this.label1.Text = "Hostname or IP address:";
			// 
			// ddlCommunityString
			// 
			this.ddlCommunityString.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
			this.ddlCommunityString.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
			this.ddlCommunityString.CausesValidation = false;
			this.ddlCommunityString.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.snmp2CredentialsBindingSource, "CommunityString", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
			this.ddlCommunityString.FormattingEnabled = true;
			this.ddlCommunityString.Items.AddRange(new object[] {
			"private",
			"public"});
			this.ddlCommunityString.Location = new System.Drawing.Point(116, 0);
			this.ddlCommunityString.Name = "ddlCommunityString";
			this.ddlCommunityString.Size = new System.Drawing.Size(150, 21);
			this.ddlCommunityString.TabIndex = 1;
			this.ddlCommunityString.SelectedIndexChanged += new System.EventHandler(this.ddlCommunityString_SelectedIndexChanged);
			this.ddlCommunityString.TextChanged += new System.EventHandler(this.ddlCommunityString_TextChanged);
			// 
			// snmp2CredentialsBindingSource
			// 
			this.snmp2CredentialsBindingSource.DataSource = typeof(NetFlowConfigurator.Data.Snmp2Credentials);
			this.snmp2CredentialsBindingSource.BindingComplete += new System.Windows.Forms.BindingCompleteEventHandler(this.OnBindingComplete);
			// 
			// splitterControl2
			// 
			this.splitterControl2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.splitterControl2.Location = new System.Drawing.Point(0, 67);
			this.splitterControl2.Name = "splitterControl2";
			this.splitterControl2.Size = new System.Drawing.Size(462, 13);
			this.splitterControl2.TabIndex = 1;
			this.splitterControl2.TabStop = false;
			this.splitterControl2.Title = "Device SNMP Credentials";
			// 
			// splitterControl1
			// 
			this.splitterControl1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.splitterControl1.Location = new System.Drawing.Point(0, 8);
			this.splitterControl1.Name = "splitterControl1";
			this.splitterControl1.Size = new System.Drawing.Size(462, 13);
			this.splitterControl1.TabIndex = 0;
			this.splitterControl1.TabStop = false;
			this.splitterControl1.Title = "Device Info";
			// 
			// splitterControl3
			// 
			this.splitterControl3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.splitterControl3.Location = new System.Drawing.Point(0, 380);
			this.splitterControl3.Name = "splitterControl3";
			this.splitterControl3.Size = new System.Drawing.Size(462, 13);
			this.splitterControl3.TabIndex = 11;
			this.splitterControl3.TabStop = false;
			this.splitterControl3.Title = "";
			// 
			// ddlDevice
			// 
			this.ddlDevice.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
			this.ddlDevice.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
			this.ddlDevice.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.deviceBindingSource, "Name", true));
			this.ddlDevice.DataSource = this.deviceListBindingSource;
			this.ddlDevice.FormattingEnabled = true;
			this.ddlDevice.Location = new System.Drawing.Point(160, 27);
			this.ddlDevice.Name = "ddlDevice";
			this.ddlDevice.Size = new System.Drawing.Size(150, 21);
			this.ddlDevice.TabIndex = 0;
			this.ddlDevice.SelectedIndexChanged += new System.EventHandler(this.ddlDevice_SelectedIndexChanged);
			this.ddlDevice.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.HostFieldKeyPress);
			this.ddlDevice.TextChanged += new System.EventHandler(this.ddlDevice_TextChanged);
			// 
			// deviceBindingSource
			// 
			this.deviceBindingSource.DataSource = typeof(NetFlowConfigurator.Data.NetworkDevice);
			this.deviceBindingSource.BindingComplete += new System.Windows.Forms.BindingCompleteEventHandler(this.OnBindingComplete);
			// 
			// deviceListBindingSource
			// 
			this.deviceListBindingSource.BindingComplete += new System.Windows.Forms.BindingCompleteEventHandler(this.OnBindingComplete);
			// 
			// snmp1RadioButton
			// 
			this.snmp1RadioButton.AutoSize = true;
			this.snmp1RadioButton.Checked = true;
			this.snmp1RadioButton.Location = new System.Drawing.Point(27, 134);
			this.snmp1RadioButton.Name = "snmp1RadioButton";
			this.snmp1RadioButton.Size = new System.Drawing.Size(153, 17);
			this.snmp1RadioButton.TabIndex = 3;
			this.snmp1RadioButton.TabStop = true;
			this.snmp1RadioButton.Text = "SNMP Version 1 / Version 2";
			this.snmp1RadioButton.UseVisualStyleBackColor = true;
			this.snmp1RadioButton.CheckedChanged += new System.EventHandler(this.SnmpRadioButtonChecked);
			// 
			// snmp3RadioButton
			// 
			this.snmp3RadioButton.AutoSize = true;
			this.snmp3RadioButton.Location = new System.Drawing.Point(27, 192);
			this.snmp3RadioButton.Name = "snmp3RadioButton";
			this.snmp3RadioButton.Size = new System.Drawing.Size(99, 17);
			this.snmp3RadioButton.TabIndex = 5;
			this.snmp3RadioButton.TabStop = true;
			this.snmp3RadioButton.Text = "SNMP Version 3";
			this.snmp3RadioButton.UseVisualStyleBackColor = true;
			// 
			// snmp1Panel
			// 
			this.snmp1Panel.Controls.Add(this.label8);
			this.snmp1Panel.Controls.Add(this.ddlCommunityString);
			this.snmp1Panel.Location = new System.Drawing.Point(44, 160);
			this.snmp1Panel.Name = "snmp1Panel";
			this.snmp1Panel.Size = new System.Drawing.Size(366, 24);
			this.snmp1Panel.TabIndex = 4;
			// 
			// btnBack
			// 
			this.btnBack.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnBack.Enabled = false;
			this.btnBack.Location = new System.Drawing.Point(212, 399);
			this.btnBack.Name = "btnBack";
			this.btnBack.Size = new System.Drawing.Size(75, 23);
			this.btnBack.TabIndex = 7;
			this.btnBack.Text = "< Back";
			this.btnBack.UseVisualStyleBackColor = true;
			this.btnBack.Click += new System.EventHandler(this.btnNext_Click);
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label2.Location = new System.Drawing.Point(24, 95);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(391, 13);
			this.label2.TabIndex = 0;
			this.label2.Text = "Credentials with write permission are required to configure NetFlow on a device.";
			// 
			// CredentialView
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.label2);
			this.Controls.Add(this.snmp1Panel);
			this.Controls.Add(this.snmp3RadioButton);
			this.Controls.Add(this.snmp1RadioButton);
			this.Controls.Add(this.Snmp3CredentialsPanel);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnBack);
			this.Controls.Add(this.btnNext);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.splitterControl2);
			this.Controls.Add(this.splitterControl1);
			this.Controls.Add(this.splitterControl3);
			this.Controls.Add(this.ddlDevice);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Name = "CredentialView";
			this.Size = new System.Drawing.Size(462, 434);
			this.Snmp3CredentialsPanel.ResumeLayout(false);
			this.Snmp3CredentialsPanel.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.snmp3CredentialsBindingSource)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.snmp2CredentialsBindingSource)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.deviceBindingSource)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.deviceListBindingSource)).EndInit();
			this.snmp1Panel.ResumeLayout(false);
			this.snmp1Panel.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		private System.Windows.Forms.Panel Snmp3CredentialsPanel;
		private System.Windows.Forms.TextBox txtEncryptionPassword;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.TextBox txtAuthenticationPassword;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.ComboBox ddlEncryptionMethod;
		private System.Windows.Forms.Label encryptionLabel;
		private System.Windows.Forms.ComboBox ddlAuthenticationMethod;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.TextBox contextBox;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.TextBox userNameBox;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnNext;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ComboBox ddlCommunityString;
		private NetFlowConfigurator.UserInterface.Controls.SplitterControl splitterControl2;
		private NetFlowConfigurator.UserInterface.Controls.SplitterControl splitterControl1;
		private NetFlowConfigurator.UserInterface.Controls.SplitterControl splitterControl3;
		private System.Windows.Forms.ComboBox ddlDevice;
		private System.Windows.Forms.BindingSource deviceListBindingSource;
		private System.Windows.Forms.RadioButton snmp1RadioButton;
		private System.Windows.Forms.RadioButton snmp3RadioButton;
		private System.Windows.Forms.Panel snmp1Panel;
		private System.Windows.Forms.Button btnBack;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.BindingSource deviceBindingSource;
		private System.Windows.Forms.BindingSource snmp3CredentialsBindingSource;
		private System.Windows.Forms.BindingSource snmp2CredentialsBindingSource;
	}
}
