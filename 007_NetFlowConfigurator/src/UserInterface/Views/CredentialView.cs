using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using NetFlowConfigurator.Data;
using NetFlowConfigurator.Utility;

namespace NetFlowConfigurator.UserInterface.Views
{
	public partial class CredentialView : BaseNavigableView
	{
		public CredentialView()
		{
			Utils.MonoBindingSupport.Register(typeof(NetworkDevice), typeof(Snmp2Credentials), typeof(Snmp3Credentials));
			InitializeComponent();
			Utils.MonoBindingSupport.ReportBindingComplete(this);
		}

		public bool IsSnmpVersion1Selected => (snmp1RadioButton.Checked);

		public bool IsSnmpVersion3Selected => (snmp3RadioButton.Checked);

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);

			if (Application.Configurator.Device == null)
			{
				Application.Configurator.Device = new NetworkDevice();
			}

			snmp3CredentialsBindingSource.DataSource = new Snmp3Credentials();
			snmp2CredentialsBindingSource.DataSource = new Snmp2Credentials();

			ddlAuthenticationMethod.SelectedIndex = 0;
			ddlEncryptionMethod.SelectedIndex = 0;

			//	Load in the cached device List
			deviceListBindingSource.DataSource = Application.Settings.Devices;
			deviceListBindingSource.ResetBindings(false);

			if (deviceListBindingSource.Count > 0)
			{
				deviceListBindingSource.Position = 0;
				//	if we have at least one device in the list, select the first one 
				//		by default so the next user knows what has been selected for input.
			}
		}

		protected override void OnActivate(EventArgs e)
		{
			if (Application.Configurator.Device == null)
			{
				Application.Configurator.Device = new NetworkDevice();
			}

			// Rebinding and subscribing only for a different device object keeps repeated
			// activations from adding the handler twice.
			if (deviceBindingSource.DataSource != Application.Configurator.Device)
			{
				Application.Configurator.Device.ErrorStateChanged += Device_ErrorStateChanged;
				deviceBindingSource.DataSource = Application.Configurator.Device;
			}

			if (Application.Configurator.Device.Credentials != null)
			{
				if (Application.Configurator.Device.Credentials.Version == SNMPVersion.SNMPv3)
				{
					snmp3CredentialsBindingSource.DataSource = Application.Configurator.Device.Credentials;
					ddlAuthenticationMethod.SelectedIndex = (int)((Snmp3Credentials)Application.Configurator.Device.Credentials).AuthenticationMethod;
					ddlEncryptionMethod.SelectedIndex = (int)((Snmp3Credentials)Application.Configurator.Device.Credentials).EncryptionMethod;
					snmp3RadioButton.Checked = true;
				}
				else
				{
					snmp2CredentialsBindingSource.DataSource = Application.Configurator.Device.Credentials;
					snmp1RadioButton.Checked = true;
				}
			}
			else
			{
				// With no credentials yet, the device gets the object matching the current radio
				// selection.
				Application.Configurator.Device.Credentials = GetCredentials();
			}

			//	When the device changes, the cached device list needs to be reloaded
			//		to fixup the available choices in the default device list.  This
			//		has to be done AFTER the device is bound to the model.
			deviceListBindingSource.ResetBindings(false);
			deviceBindingSource.ResetCurrentItem();

			ddlCommunityString.Select();
			ddlDevice.Select();

			btnNext.Enabled = Application.Configurator.Device.IsValid;

			base.OnActivate(e);
		}

		private void ddlDevice_SelectedIndexChanged(object sender, EventArgs e)
		{
			// The device name binding uses the default OnValidation mode, so a picked list entry
			// is committed here rather than on leaving the field.
			deviceBindingSource.EndEdit();
		}

		private void ddlCommunityString_SelectedIndexChanged(object sender, EventArgs e)
		{
			snmp2CredentialsBindingSource.EndEdit();
		}

		private void ddlAuthenticationMethod_SelectedIndexChanged(object sender, EventArgs e)
		{
			txtAuthenticationPassword.Enabled = ddlAuthenticationMethod.SelectedIndex > 0;
			((Snmp3Credentials)snmp3CredentialsBindingSource.DataSource).AuthenticationMethod = (AuthenticationMethod)Enum.ToObject(typeof(AuthenticationMethod), ddlAuthenticationMethod.SelectedIndex);
			snmp3CredentialsBindingSource.ResetCurrentItem();
			CheckSNPMV3ValuesEntered();
		}

		private void ddlEncryptionMethod_SelectedIndexChanged(object sender, EventArgs e)
		{
			txtEncryptionPassword.Enabled = ddlEncryptionMethod.SelectedIndex > 0;

			((Snmp3Credentials)snmp3CredentialsBindingSource.DataSource).EncryptionMethod = (EncryptionMethod)Enum.ToObject(typeof(EncryptionMethod), ddlEncryptionMethod.SelectedIndex);
			snmp3CredentialsBindingSource.ResetCurrentItem();
			CheckSNPMV3ValuesEntered();
		}

		/// <summary>
		/// Only snmp1RadioButton is wired to this. Both buttons share a container, so checking
		/// either one unchecks snmp1 and runs it.
		/// </summary>
		private void SnmpRadioButtonChecked(object sender, EventArgs e)
		{
			snmp1Panel.Enabled = IsSnmpVersion1Selected;
			Snmp3CredentialsPanel.Enabled = IsSnmpVersion3Selected;
			// Both credential objects stay in their binding sources, so switching versions back
			// and forth keeps what was typed in each.
			Application.Configurator.Device.Credentials = GetCredentials();
			snmp3CredentialsBindingSource.ResetCurrentItem();
			snmp2CredentialsBindingSource.ResetCurrentItem();
			if (snmp1RadioButton.Checked)
			{
				CheckSNMPV1V2ValuesEntered();
			}
			else
			{
				CheckSNPMV3ValuesEntered();
			}
		}

		private void HostFieldKeyPress(object sender, KeyPressEventArgs e)
		{
			// Backspace always passes so entered text can be deleted.
			if (e.KeyChar != '\b')
			{
				if (!Validation.ValidIPCharacter(e.KeyChar))
				{
					e.Handled = true;
					System.Media.SystemSounds.Exclamation.Play();
				}
			}
		}

		private void btnNext_Click(object sender, EventArgs e)
		{
			try
			{
				UseWaitCursor = true;
				// Repaint now so the wait cursor shows before the blocking work starts.
				Refresh();

				// Only enabled controls are validated, so the fields on the disabled version panel
				// are skipped.
				if (ValidateChildren(ValidationConstraints.Enabled))
				{
					OnNavigate(new NavigationEventArgs(NavigationDirection.Next));
				}
			}
			catch (Exception ex)
			{
				Application.ProcessException(ex);
			}
			finally
			{
				UseWaitCursor = false;
			}
		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
			OnNavigate(new NavigationEventArgs(NavigationDirection.Last));
		}

		private void Device_ErrorStateChanged(object sender, EventArgs e)
		{
		}

		protected void OnBindingComplete(object sender, BindingCompleteEventArgs e)
		{
			//	In general, this event handler manages display of error messages during
			//		binding of controls to the data objects.  

			if (e.Binding.Control.Enabled)
			{
				if (e.BindingCompleteState != BindingCompleteState.Success)
				{
					if (e.BindingCompleteState == BindingCompleteState.Exception)
					{
						string message = Properties.Resources.InvalidInput;

						//	Certain exceptions, defined in the FormatException class under the nested class
						//		ConvertStrings supply event arg strings that are 'developer' oriented and not
						//		really appropriate for display to a first level user.  These do not lend themselves
						//		to localization because they are not intended for general consumption, and therefore, 
						//		are passed to us marked as & internationalized (System namespace).

						Exception ex = e.Exception;
						// A top-level SystemException uses the binder's ErrorText. Otherwise the
						// first SystemException in the inner chain supplies the message, and if
						// there is none, the InvalidInput resource stays.
						if (ex is SystemException == false)
						{
							//	Thus, if this isn't one of the system exceptions, look for the exception stack
							//		to see if the exception causing this event is a system exception that we can
							//		use.
							while (ex != null)
							{
								if (ex is SystemException)
								{
									message = ex.Message;
									break;
								}
								ex = ex.InnerException;
							}
						}
						else
						{
							message = e.ErrorText;
						}

						SetError(e.Binding.Control, message);
					}
					else
					{
						SetError(e.Binding.Control, e.ErrorText);
					}
				}
				else
				{
					SetError(e.Binding.Control, string.Empty);
				}
			}
			else
			{
				// Disabled controls never show an error, so a panel that is switched off drops
				// stale messages.
				SetError(e.Binding.Control, string.Empty);
			}
		}

		private ISnmpCredentials GetCredentials()
		{
			// Version 1 and 2 share the community-string object; anything but v3 returns it.
			if (!IsSnmpVersion3Selected)
				return (ISnmpCredentials)snmp2CredentialsBindingSource.DataSource;
			else
				return (ISnmpCredentials)snmp3CredentialsBindingSource.DataSource;
		}

		private void ddlDevice_TextChanged(object sender, EventArgs e)
		{
			if (snmp1RadioButton.Checked)
			{
				CheckSNMPV1V2ValuesEntered();
			}
			if (snmp3RadioButton.Checked)
			{
				CheckSNPMV3ValuesEntered();
			}
		}

		private void CheckSNMPV1V2ValuesEntered()
		{
			if ((ddlCommunityString.Text.Trim().Length > 0) & (ddlDevice.Text.Trim().Length > 0))
			{
				btnNext.Enabled = true;
			}
			else
			{
				btnNext.Enabled = false;
			}
		}

		private void ddlCommunityString_TextChanged(object sender, EventArgs e)
		{
			CheckSNMPV1V2ValuesEntered();
		}

		private void userNameBox_TextChanged(object sender, EventArgs e)
		{
			CheckSNPMV3ValuesEntered();
		}

		private void CheckSNPMV3ValuesEntered()
		{
			bool enableNext = true;

			// Next needs a host, a user name and, while its box is enabled (an authentication
			// method past the first entry is chosen), an authentication password.
			enableNext = ((ddlDevice.Text.Trim().Length > 0) && ((userNameBox.Text.Trim().Length > 0) && (!txtAuthenticationPassword.Enabled || (txtAuthenticationPassword.Text.Trim().Length > 0))));

			if (enableNext)
			{
				// An encryption password is needed only while its box is enabled, i.e. an
				// encryption method past "No Encryption" is chosen.
				enableNext = (!txtEncryptionPassword.Enabled || (((txtEncryptionPassword.Text.Trim().Length > 0) && ((txtAuthenticationPassword.Enabled && ((txtAuthenticationPassword.Enabled && (txtAuthenticationPassword.Text.Trim().Length > 0))))))));
			}

			btnNext.Enabled = enableNext;
		}

		private void txtAuthenticationPassword_TextChanged(object sender, EventArgs e)
		{
			CheckSNPMV3ValuesEntered();
		}

		private void txtEncryptionPassword_TextChanged(object sender, EventArgs e)
		{
			CheckSNPMV3ValuesEntered();
		}
	}
}
