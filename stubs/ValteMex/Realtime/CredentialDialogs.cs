// Stand-in for the dialogs of ValteMex.CredentialSetManager: the SNMP credentials dialog (a device
// and its community or v3 set) and the credentials manager (the stored communities and v3 sets).
// Both work on a CredentialStore and save it when the user confirms.
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace ValteMex.CredentialSetManager
{
    /// <summary>The fields of one SNMP v3 credential set.</summary>
    internal sealed class V3CredentialsPanel : Panel
    {
        private static readonly object[] AuthTypes = { new Choice("None", CredentialStore.NoAuthentication), new Choice("MD5", "MD5"), new Choice("SHA1", "SHA1") };
        private static readonly object[] PrivTypes = { new Choice("None", CredentialStore.NoAuthentication), new Choice("AES", "AES"), new Choice("DES", "DES") };

        private readonly TextBox _user = new TextBox();
        private readonly TextBox _context = new TextBox();
        private readonly TextBox _authPassword = new TextBox { UseSystemPasswordChar = true };
        private readonly ComboBox _authType = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
        private readonly TextBox _authKey = new TextBox();
        private readonly TextBox _privPassword = new TextBox { UseSystemPasswordChar = true };
        private readonly ComboBox _privType = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
        private readonly TextBox _privKey = new TextBox();

        private const int RowHeight = 26;
        private const int FieldLeft = 120;

        public V3CredentialsPanel()
        {
            Size = new Size(330, 8 * RowHeight);
            _authType.Items.AddRange(AuthTypes);
            _privType.Items.AddRange(PrivTypes);
            AddRow("User name:", _user);
            AddRow("Context:", _context);
            AddRow("Authentication:", _authType);
            AddRow("Auth. password:", _authPassword);
            AddRow("Auth. key:", _authKey);
            AddRow("Privacy:", _privType);
            AddRow("Privacy password:", _privPassword);
            AddRow("Privacy key:", _privKey);
            Fields = null;
        }

        private void AddRow(string label, Control control)
        {
            int top = Controls.Count / 2 * RowHeight;
            Controls.Add(new Label { Text = label, Location = new Point(0, top + 4), Size = new Size(FieldLeft - 4, 18) });
            control.Location = new Point(FieldLeft, top);
            control.Width = Width - FieldLeft;
            control.Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right;
            Controls.Add(control);
        }

        public string UserName => _user.Text.Trim();

        /// <summary>The eight fields in CredentialStore.V3Fields order; null clears the panel.</summary>
        public string[] Fields
        {
            get
            {
                return new[]
                {
                    _user.Text.Trim(), _context.Text.Trim(), _authPassword.Text, ((Choice)_authType.SelectedItem).Value,
                    _authKey.Text, _privPassword.Text, ((Choice)_privType.SelectedItem).Value, _privKey.Text
                };
            }
            set
            {
                string[] v = value ?? new string[8];
                _user.Text = v[0] ?? string.Empty;
                _context.Text = v[1] ?? string.Empty;
                _authPassword.Text = v[2] ?? string.Empty;
                _authType.SelectedItem = Choice.Find(AuthTypes, v[3]);
                _authKey.Text = v[4] ?? string.Empty;
                _privPassword.Text = v[5] ?? string.Empty;
                _privType.SelectedItem = Choice.Find(PrivTypes, v[6]);
                _privKey.Text = v[7] ?? string.Empty;
            }
        }

        public static string[] FieldsOf(DataRow row) =>
            CredentialStore.V3Fields.Select(column => row[column] as string ?? string.Empty).ToArray();

        private sealed class Choice
        {
            public Choice(string text, string value)
            {
                Text = text;
                Value = value;
            }

            public string Text { get; }
            public string Value { get; }
            public override string ToString() => Text;

            /// <summary>The choice of that stored value (name, case ignored), else the first ("None").</summary>
            public static object Find(object[] choices, string value) =>
                choices.Cast<Choice>().FirstOrDefault(c => string.Equals(c.Value, value, StringComparison.OrdinalIgnoreCase)) ?? choices[0];
        }
    }

    /// <summary>A device and the credentials to reach it: a community (v1/v2c) or a v3 set.</summary>
    internal sealed class SnmpCredentialsDialog : Form
    {
        private readonly CredentialStore _store;
        private readonly TextBox _host = new TextBox();
        private readonly RadioButton _v1 = new RadioButton { Text = "SNMP v1", AutoSize = true };
        private readonly RadioButton _v2 = new RadioButton { Text = "SNMP v2c", AutoSize = true };
        private readonly RadioButton _v3 = new RadioButton { Text = "SNMP v3", AutoSize = true };
        private readonly ComboBox _community = new ComboBox();
        private readonly ComboBox _setName = new ComboBox();
        private readonly V3CredentialsPanel _v3Panel = new V3CredentialsPanel();
        private readonly GroupBox _communityGroup = new GroupBox { Text = "Community string" };
        private readonly GroupBox _v3Group = new GroupBox { Text = "SNMP v3 credential set" };
        private readonly Button _ok = new Button { Text = "OK" };
        private readonly Button _cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };

        public SnmpCredentialsDialog(CredentialStore store, string title, string description, string host, string setName, int version, bool hostFixed)
        {
            _store = store;
            Text = string.IsNullOrEmpty(title) ? "SNMP Credentials" : title;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = MinimizeBox = ShowInTaskbar = false;

            Controls.Add(new Label { Text = string.IsNullOrEmpty(description) ? "Device (host name or IP address):" : description, Location = new Point(10, 10), Size = new Size(350, 18) });
            _host.SetBounds(10, 30, 350, 20);
            _host.Text = host ?? string.Empty;
            _host.ReadOnly = hostFixed && !string.IsNullOrEmpty(host);
            Controls.Add(_host);
            _v1.Location = new Point(10, 58);
            _v2.Location = new Point(110, 58);
            _v3.Location = new Point(210, 58);
            Controls.AddRange(new Control[] { _v1, _v2, _v3 });

            _communityGroup.SetBounds(10, 86, 350, 52);
            _community.SetBounds(10, 20, 330, 21);
            _community.Items.AddRange(store.Communities.Rows.Cast<DataRow>().Select(r => (object)r[CredentialStore.CommunityColumn]).ToArray());
            _communityGroup.Controls.Add(_community);
            Controls.Add(_communityGroup);

            _v3Group.SetBounds(10, 86, 350, 70 + _v3Panel.Height);
            _v3Group.Controls.Add(new Label { Text = "Credential set name:", Location = new Point(10, 20), Size = new Size(330, 18) });
            _setName.SetBounds(10, 38, 330, 21);
            _setName.Items.AddRange(store.Sets.Rows.Cast<DataRow>().Select(r => (object)r[CredentialStore.SetNameColumn]).ToArray());
            _setName.SelectedIndexChanged += (s, e) =>
            {
                DataRow set = _store.FindSet(_setName.SelectedItem as string);
                if (set != null)
                {
                    _v3Panel.Fields = V3CredentialsPanel.FieldsOf(set);
                }
            };
            _v3Group.Controls.Add(_setName);
            _v3Panel.Location = new Point(10, 66);
            _v3Group.Controls.Add(_v3Panel);
            Controls.Add(_v3Group);

            _ok.Click += (s, e) => Confirm();
            Controls.Add(_ok);
            Controls.Add(_cancel);
            AcceptButton = _ok;
            CancelButton = _cancel;

            EventHandler versionChanged = (s, e) => ShowVersion();
            _v1.CheckedChanged += versionChanged;
            _v2.CheckedChanged += versionChanged;
            _v3.CheckedChanged += versionChanged;
            (version == 1 ? _v1 : version == 3 ? _v3 : _v2).Checked = true;
            if (version == 3)
            {
                _setName.Text = setName ?? string.Empty;
                DataRow set = store.FindSet(setName);
                if (set != null)
                {
                    _v3Panel.Fields = V3CredentialsPanel.FieldsOf(set);
                }
            }
            else
            {
                _community.Text = setName ?? string.Empty;
            }
            ShowVersion();
        }

        /// <summary>{host, community} or {host, set name, user name}.</summary>
        public string[] ShortResult { get; private set; }

        /// <summary>{host, community} or {host, set name} followed by the eight v3 fields.</summary>
        public string[] FullResult { get; private set; }

        private int Version => _v1.Checked ? 1 : _v3.Checked ? 3 : 2;

        /// <summary>Shows the community box or the v3 set, and sizes the dialog to it.</summary>
        private void ShowVersion()
        {
            _communityGroup.Visible = !_v3.Checked;
            _v3Group.Visible = _v3.Checked;
            int bottom = (_v3.Checked ? _v3Group.Bottom : _communityGroup.Bottom) + 10;
            _ok.SetBounds(204, bottom, 75, 24);
            _cancel.SetBounds(285, bottom, 75, 24);
            ClientSize = new Size(370, bottom + 34);
        }

        private void Confirm()
        {
            string host = _host.Text.Trim();
            if (host.Length == 0)
            {
                Refuse("Enter the host name or IP address of the device.", _host);
                return;
            }
            if (Version == 3)
            {
                string name = _setName.Text.Trim();
                if (name.Length == 0 || _v3Panel.UserName.Length == 0)
                {
                    Refuse("Enter a name for the credential set and the SNMP v3 user name.", _setName);
                    return;
                }
                string[] fields = _v3Panel.Fields;
                _store.PutSet(name, fields);
                _store.AssignDevice(host, 3, name);
                ShortResult = new[] { host, name, fields[0] };
                FullResult = new[] { host, name }.Concat(fields).ToArray();
            }
            else
            {
                string community = _community.Text;
                if (community.Length == 0)
                {
                    Refuse("Enter the community string.", _community);
                    return;
                }
                _store.AddCommunity(community);
                _store.AssignDevice(host, Version, community);
                ShortResult = FullResult = new[] { host, community };
            }
            _store.Save();
            DialogResult = DialogResult.OK;
        }

        private void Refuse(string message, Control field)
        {
            MessageBox.Show(this, message, Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            field.Focus();
        }
    }

    /// <summary>The stored community strings and SNMP v3 credential sets.</summary>
    internal sealed class CredentialsManagerDialog : Form
    {
        private readonly CredentialStore _store;
        private readonly ListBox _communities = new ListBox { Dock = DockStyle.Fill, IntegralHeight = false };
        private readonly TextBox _newCommunity = new TextBox { Dock = DockStyle.Fill };
        private readonly ListBox _sets = new ListBox { Dock = DockStyle.Fill, IntegralHeight = false };
        private readonly TextBox _setName = new TextBox { Dock = DockStyle.Fill };
        private readonly V3CredentialsPanel _v3Panel = new V3CredentialsPanel();

        public CredentialsManagerDialog(CredentialStore store, string title)
        {
            _store = store;
            Text = string.IsNullOrEmpty(title) ? "SNMP Credentials" : title;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = ShowInTaskbar = false;
            Size = new Size(520, 420);

            var tabs = new TabControl { Dock = DockStyle.Fill };
            tabs.TabPages.Add(CommunityPage());
            tabs.TabPages.Add(V3Page());

            var ok = new Button { Text = "OK" };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            ok.Click += (s, e) =>
            {
                _store.Save();
                DialogResult = DialogResult.OK;
            };
            var buttons = new FlowLayoutPanel { FlowDirection = FlowDirection.RightToLeft, Dock = DockStyle.Bottom, AutoSize = true };
            buttons.Controls.AddRange(new Control[] { cancel, ok });
            Controls.Add(tabs);
            Controls.Add(buttons);
            CancelButton = cancel;
            FillLists();
        }

        private TabPage CommunityPage()
        {
            var add = new Button { Text = "Add", AutoSize = true };
            var remove = new Button { Text = "Remove", AutoSize = true };
            add.Click += (s, e) =>
            {
                if (_newCommunity.Text.Length == 0)
                {
                    return;
                }
                _store.AddCommunity(_newCommunity.Text);
                _newCommunity.Clear();
                FillLists();
            };
            remove.Click += (s, e) =>
            {
                DataRow row = _communities.SelectedItem == null ? null : _store.Communities.Rows.Find(_communities.SelectedItem);
                if (row != null)
                {
                    _store.Communities.Rows.Remove(row);
                }
                FillLists();
            };
            var layout = new TableLayoutPanel { ColumnCount = 2, Dock = DockStyle.Fill };
            layout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            layout.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            layout.RowStyles.Add(new RowStyle(SizeType.Percent, 100));
            layout.Controls.Add(_communities);
            layout.Controls.Add(remove);
            layout.Controls.Add(_newCommunity);
            layout.Controls.Add(add);
            var page = new TabPage("SNMP v1/v2c communities");
            page.Controls.Add(layout);
            return page;
        }

        private TabPage V3Page()
        {
            var save = new Button { Text = "Save set", AutoSize = true };
            var remove = new Button { Text = "Remove set", AutoSize = true };
            _sets.SelectedIndexChanged += (s, e) =>
            {
                DataRow row = _store.FindSet(_sets.SelectedItem as string);
                if (row != null)
                {
                    _setName.Text = (string)row[CredentialStore.SetNameColumn];
                    _v3Panel.Fields = V3CredentialsPanel.FieldsOf(row);
                }
            };
            save.Click += (s, e) =>
            {
                string name = _setName.Text.Trim();
                if (name.Length == 0 || _v3Panel.UserName.Length == 0)
                {
                    MessageBox.Show(this, "Enter a name for the credential set and the SNMP v3 user name.", Text,
                        MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
                _store.PutSet(name, _v3Panel.Fields);
                FillLists();
            };
            remove.Click += (s, e) =>
            {
                DataRow row = _store.FindSet(_sets.SelectedItem as string);
                if (row != null)
                {
                    _store.Sets.Rows.Remove(row);
                }
                _setName.Clear();
                _v3Panel.Fields = null;
                FillLists();
            };
            var fields = new TableLayoutPanel { ColumnCount = 1, Dock = DockStyle.Fill, AutoScroll = true };
            fields.Controls.Add(new Label { Text = "Credential set name:", AutoSize = true });
            fields.Controls.Add(_setName);
            fields.Controls.Add(_v3Panel);
            var buttons = new FlowLayoutPanel { AutoSize = true, Dock = DockStyle.Fill };
            buttons.Controls.AddRange(new Control[] { save, remove });
            fields.Controls.Add(buttons);

            var split = new SplitContainer { Dock = DockStyle.Fill, SplitterDistance = 150 };
            split.Panel1.Controls.Add(_sets);
            split.Panel2.Controls.Add(fields);
            var page = new TabPage("SNMP v3 credential sets");
            page.Controls.Add(split);
            return page;
        }

        private void FillLists()
        {
            _communities.Items.Clear();
            foreach (DataRow row in _store.Communities.Rows)
            {
                _communities.Items.Add(row[CredentialStore.CommunityColumn]);
            }
            _sets.Items.Clear();
            foreach (DataRow row in _store.Sets.Rows)
            {
                _sets.Items.Add(row[CredentialStore.SetNameColumn]);
            }
        }
    }
}
