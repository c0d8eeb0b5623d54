/*
 * Shows a dialog for editing the table that maps a port and protocol pair to a service name, bound
 * to the table that the passed registry exposes. Users add or edit a row through a small dialog,
 * delete selected rows, or import a CSV file; every path checks the port and protocol pair against
 * existing rows first. An import parses the whole file into a separate table and merges it only if
 * every line is valid. Changes go straight into the registry's table and stay there on OK, while
 * the close handler rolls them back for any other result.
 */
using System;
using System.Data;
using System.IO;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinToolTip;

using ValteMex.Logging;
using ValteMex.NetFlowRealtime.UI.Resources;
using static ValteMex.NetFlow.Core.NetFlowProcessing.NetFlowDS;
using ValteMex.NetFlow.Processing;

namespace ValteMex.NetFlowRealtime.UI
{
    public class ApplicationMappingForm : Form
    {
        /// <summary>
        /// The registry's own table instance, bound to the grid and handed out by Data, so every
        /// edit lands in it directly.
        /// </summary>
        private NetFlow.Core.NetFlowProcessing.NetFlowDS.ServicePortsTable mDataTable;

        /// <summary>
        /// Maps the integer protocol values stored in the table to enum names for the Protocol
        /// column's dropdown.
        /// </summary>
        private Infragistics.Win.ValueList mProtocolValueList;

        private IContainer components;
        private UltraGrid ApplicationGrid;
        private Button OKButton;
        private Button Cancel_Button;
        private UltraButton AddNewMappingButton;
        private UltraButton DeleteButton;
        private UltraButton EditButton;
        private UltraButton ShowFileDialogButton;
        private OpenFileDialog AnOpenFileDialog;
        private UltraToolTipManager _tooltipManager;

        /// <summary>
        /// Column keys used both for grid columns and for reading and writing row cells; they must
        /// match the bound table's column names.
        /// </summary>
        public const string PortColumn = "Port";
        public const string ApplicationColumn = "ServiceName";
        public const string ProtocolColumn = "Protocol";

        /// <summary>
        /// Returns the same instance the registry supplied, not a copy, so callers see the state
        /// left by OK or by the rollback on close.
        /// </summary>
        public ServicePortsTable Data
        {
            get { return mDataTable; }
        }

        public ApplicationMappingForm(IServiceRegistry registry)
        {
            InitializeComponent();

            mDataTable = registry.Data;
            // The value list has to exist before the Protocol column is assigned it below.
            CreateValueList();

            ApplicationGrid.DataSource = mDataTable;
                        
            UltraGridBand band = ApplicationGrid.DisplayLayout.Bands[0];

            band.Columns[PortColumn].CellAppearance.TextHAlign = Infragistics.Win.HAlign.Right;
            // Columns display as ServiceName, Protocol, Port, whatever order the table defines.
            band.Columns[PortColumn].Header.VisiblePosition = 2;
            band.Columns[PortColumn].SortIndicator = SortIndicator.None;

            band.Columns[ApplicationColumn].Header.VisiblePosition = 0;
            band.Columns[ProtocolColumn].Header.VisiblePosition = 1;

            band.Columns[PortColumn].Width = 50;
            band.Columns[PortColumn].Header.Appearance.TextHAlign = Infragistics.Win.HAlign.Center;
            band.Columns[ProtocolColumn].Header.Appearance.TextHAlign = Infragistics.Win.HAlign.Left;
            band.Columns[ApplicationColumn].Header.Appearance.TextHAlign = Infragistics.Win.HAlign.Left;
            band.Columns[ProtocolColumn].ValueList = mProtocolValueList;
            band.Columns[ProtocolColumn].Style = Infragistics.Win.UltraWinGrid.ColumnStyle.DropDownList;
        }

        private void CreateValueList()
        {
            mProtocolValueList = new Infragistics.Win.ValueList();
            foreach (int p in Enum.GetValues(typeof(ValteMex.NetFlow.Core.Protocol)))
            {
                // The enum member with value 0 gets no entry, so it can never be chosen in the
                // grid dropdown.
                if (p != 0)
                {
                    mProtocolValueList.ValueListItems.Add(p, Enum.GetName(typeof(ValteMex.NetFlow.Core.Protocol), p)); 
                }
            }
        }

        private void ImportData(ServicePortsTable table)
        {
            // An empty import shows no message and changes nothing.
            if (table.Rows.Count > 0)
            {
                int rowCount = mDataTable.Rows.Count;
                // Rows whose key matches an existing row merge into it instead of being added, so
                // only new rows raise the count; with 10 rows and a 5-line file holding 2 known
                // pairs, the message reports 3 of 5.
                mDataTable.Merge(table, true);
                int imported = mDataTable.Rows.Count - rowCount;
                string message = string.Format(Messages.ImportedNumItems , imported, table.Rows.Count);
                MessageBox.Show(this, message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        private void AddNewRowToTable(ServiceInfo serviceInfo)
        {
            mDataTable.AddServicePortsInfo(serviceInfo.Port, (int)serviceInfo.Protocol, serviceInfo.ServiceName);
        }

        private void butAddNewMapp_Click(object sender, EventArgs e)
        {
            using (ApplicationMappingShortForm mapForm = new ApplicationMappingShortForm())
            {
                mapForm.Text = Strings.AddMappingTitle;
                // A duplicate pair shows the alert and reopens the dialog; the loop ends on the
                // first successful add or when the dialog is not accepted.
                while (mapForm.ShowDialog() == DialogResult.OK)
                {
                    ServiceInfo serviceInfo = mapForm.PortData;
                    if (false == ServiceInfoExists(serviceInfo, null))
                    {
                        AddNewRowToTable(serviceInfo);
                        break;
                    }
                    else
                    {
                        DisplaySerivceExistsAlert(this, serviceInfo);
                    }
                }
            }
        }

        public static void DisplaySerivceExistsAlert(Form form, ServiceInfo serviceInfo)
        {
            string error = string.Format(Messages.ServiceAlreadyExists , serviceInfo.Port, Enum.GetName(typeof(ValteMex.NetFlow.Core.Protocol), serviceInfo.Protocol));
            MessageBox.Show(form, error, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        private void DeleteButton_Click(object sender, EventArgs e)
        {
            ApplicationGrid.DeleteSelectedRows(true);
        }

        private void EditButton_Click(object sender,EventArgs e)
        {
            EditSelectedRow();
        }

        private void EditSelectedRow()
        {
            // Both the Edit button and double-click reach this method; it does nothing unless
            // exactly one row is selected.
            if (ApplicationGrid.Selected.Rows.Count != 1)
                return;

            UltraGridRow selectedRow = ApplicationGrid.Selected.Rows[0];
            ServiceInfo originalInfo = GetAppInfo(selectedRow);
            ServiceInfo editedInfo;
            using (ApplicationMappingShortForm mapForm = new ApplicationMappingShortForm(originalInfo, true))
            {
                mapForm.Text = Strings.EditMappingTitle;
                if (mapForm.ShowDialog() != DialogResult.OK) return;
                editedInfo = mapForm.PortData;
                // An unchanged entry returns before the duplicate check and never marks the row
                // modified.
                if (editedInfo.Equals(originalInfo)) return; 
            }

            ServicePortsInfo servicePortsRow = GetServicePortsRow(selectedRow);
            // Passing the edited row excludes it from the conflict check, so keeping its own port
            // and protocol while renaming it is not reported as a duplicate.
            bool exists = ServiceInfoExists(editedInfo, servicePortsRow);
            if (exists)
            {
                DisplaySerivceExistsAlert(this, editedInfo);
            }
            else
            {
                selectedRow.Cells[PortColumn].Value = editedInfo.Port;
                selectedRow.Cells[ApplicationColumn].Value = editedInfo.ServiceName;
                selectedRow.Cells[ProtocolColumn].Value = editedInfo.Protocol;
                // The grid uses UpdateMode.OnUpdate, so the new cell values reach the data row
                // only through this call.
                selectedRow.Update();
            }
        }

        private static ServicePortsInfo GetServicePortsRow(UltraGridRow serviceInfoRow)
        {
            // Returns null when the grid row is not backed by a DataRowView of this row type;
            // ServiceInfoExists then treats any match as a conflict.
            ServicePortsInfo row = null;
            DataRowView view = serviceInfoRow.ListObject as DataRowView;
            if(view!=null)
            {
                row = view.Row as ServicePortsInfo;
            }
            return row;
        }

        private bool ServiceInfoExists(ServiceInfo appInfo, ServicePortsInfo existingDataRow)
        {
            ServicePortsInfo row = mDataTable.FindByPortProtocol(appInfo.Port, (int) appInfo.Protocol);
            // DataRow equality is by reference, so a match counts as a conflict unless it is the
            // very row being edited; for example, editing 80/6 to 443/6 conflicts only if another
            // row already holds 443/6.
            return row != null && !row.Equals(existingDataRow);
        }

        private static ServiceInfo GetAppInfo(UltraGridRow row)
        {
            return new ServiceInfo
                       {
                           Port = Convert.ToUInt16(row.Cells[PortColumn].Value),
                           ServiceName = row.Cells[ApplicationColumn].Value.ToString(),
                           Protocol = (ValteMex.NetFlow.Core.Protocol)row.Cells[ProtocolColumn].Value
                       };
        }

        private void ShowFSDialogButton_Click(object sender, EventArgs e)
        {
            if (AnOpenFileDialog.ShowDialog() == DialogResult.OK)
            {
                string filename = AnOpenFileDialog.FileName;
                try
                {
                    // The file is parsed in full before anything is merged, so one bad line leaves
                    // the table untouched.
                    ServicePortsTable table = ImportData(filename);
                    this.ImportData(table);
                }
                catch (InvalidDataException)
                {
                    MessageBox.Show(this, Messages.InvalidMappingData, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
                {
                    MessageBox.Show(this, ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }

        }

        private static ServicePortsTable ImportData(string filename)
        {
            Log logger = new Log();
            using (StreamReader reader = new StreamReader(filename))
            {
                ServicePortsTable table = new ServicePortsTable();
                while (!reader.EndOfStream)
                {
                    string line = reader.ReadLine();
                    string[] lineData = line.Split(new char[] { ',' });
                    // Each line must split into exactly three comma-separated fields; a blank line
                    // or a service name containing a comma rejects the whole file.
                    if(lineData.Length!=3)
                    {
                        throw new InvalidDataException(Messages.InvalidMappingData);
                    }

                    try
                    {
                        // ushort.Parse accepts surrounding spaces but fails above 65535, as in
                        // "70000,...", and that failure is wrapped as invalid data below.
                        ushort port = ushort.Parse(lineData[0]);
                        int protocol = GetProtocol(lineData[1]);
                        // The service name is taken as is, without trimming.
                        string serviceName = lineData[2];

                        table.AddServicePortsInfo(port, protocol, serviceName);
                    }
                    catch (ConstraintException) // port already exists
                    {    
                    }
                    catch (Exception ex)
                    {
                        logger.Warn("Error parsing service entry: " + line, ex);
                        // Any other parse error is logged with the raw line and rethrown as
                        // InvalidDataException, which the click handler turns into one message.
                        throw new InvalidDataException(Messages.InvalidMappingData, ex);
                    }
                }
                return table;
            }
        }

        private static int GetProtocol(string protocol)
        {
            protocol = protocol.Trim();
            // An empty or all-space protocol field throws here, and ImportData wraps that as
            // invalid data.
            if(protocol.Length == 0)
            {
                throw new ArgumentException("Invalid protocol");
            }

            ValteMex.NetFlow.Core.Protocol p = 
                (ValteMex.NetFlow.Core.Protocol)Enum.Parse(typeof(ValteMex.NetFlow.Core.Protocol),protocol,true);
            return (int)p;
        }

        private void ApplicationGrid_AfterSelectChange(object sender, AfterSelectChangeEventArgs e)
        {
            UpdateButtonStatus();
        }

      
        private void UpdateButtonStatus()
        {
            // Delete works on any extended selection, while Edit needs exactly one row, matching
            // the guard in EditSelectedRow.
            DeleteButton.Enabled = (ApplicationGrid.Selected.Rows.Count > 0);
            EditButton.Enabled = (ApplicationGrid.Selected.Rows.Count==1);
        }    

        private void ApplicationMappingForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // The table is the registry's own instance. Closing other than by OK (Cancel, Esc, the
            // title bar) undoes every add, edit, delete and import since its last AcceptChanges.
            if (DialogResult != DialogResult.OK)
                this.mDataTable.RejectChanges();
        }

        private void Grid_DoubleClickRow(object sender, DoubleClickRowEventArgs e)
        {
            this.EditSelectedRow();
        }

        protected override void Dispose(bool disposing)
        {
            // components owns the tooltip manager, so disposing it releases the tooltips.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// AllowUpdate is false, so grid cells are read-only and every change goes through the
        /// dialogs or the import; extended row selection allows multi-row delete, and the OK and
        /// Cancel buttons set DialogResult, which the close handler reads.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.Appearance gridAppearance = new Infragistics.Win.Appearance();
            ColScrollRegion colScrollRegion1 = new ColScrollRegion(404);
            ColScrollRegion colScrollRegion2 = new ColScrollRegion(406);
            Infragistics.Win.Appearance addAppearance = new Infragistics.Win.Appearance();
            UltraToolTipInfo addToolTipInfo = new UltraToolTipInfo("Add new mapping", ToolTipImage.Default, null, DefaultableBoolean.Default);
            Infragistics.Win.Appearance deleteAppearance = new Infragistics.Win.Appearance();
            UltraToolTipInfo deleteToolTipInfo = new UltraToolTipInfo("Delete selected entry", ToolTipImage.Default, null, DefaultableBoolean.Default);
            Infragistics.Win.Appearance editAppearance = new Infragistics.Win.Appearance();
            UltraToolTipInfo editToolTipInfo = new UltraToolTipInfo("Edit selected entry", ToolTipImage.Default, null, DefaultableBoolean.Default);
            Infragistics.Win.Appearance importAppearance = new Infragistics.Win.Appearance();
            UltraToolTipInfo importToolTipInfo = new UltraToolTipInfo("Import mappings...", ToolTipImage.Default, null, DefaultableBoolean.Default);
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ApplicationMappingForm));
            this.ApplicationGrid = new UltraGrid();
            this.OKButton = new Button();
            this.Cancel_Button = new Button();
            this.AddNewMappingButton = new UltraButton();
            this.DeleteButton = new UltraButton();
            this.EditButton = new UltraButton();
            this.ShowFileDialogButton = new UltraButton();
            this.AnOpenFileDialog = new OpenFileDialog();
            this._tooltipManager = new UltraToolTipManager(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.ApplicationGrid)).BeginInit();
            this.SuspendLayout();
            // 
            // ApplicationGrid
            // 
            this.ApplicationGrid.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            gridAppearance.TextVAlignAsString = "Middle";
            this.ApplicationGrid.DisplayLayout.Appearance = gridAppearance;
            this.ApplicationGrid.DisplayLayout.AutoFitStyle = AutoFitStyle.ResizeAllColumns;
            this.ApplicationGrid.DisplayLayout.BorderStyle = UIElementBorderStyle.Rounded1;
            this.ApplicationGrid.DisplayLayout.CaptionVisible = DefaultableBoolean.False;
            this.ApplicationGrid.DisplayLayout.ColScrollRegions.Add(colScrollRegion1);
            this.ApplicationGrid.DisplayLayout.ColScrollRegions.Add(colScrollRegion2);
            this.ApplicationGrid.DisplayLayout.EmptyRowSettings.ShowEmptyRows = true;
            this.ApplicationGrid.DisplayLayout.EmptyRowSettings.Style = EmptyRowStyle.ExtendFirstCell;
            this.ApplicationGrid.DisplayLayout.MaxBandDepth = 1;
            this.ApplicationGrid.DisplayLayout.MaxRowScrollRegions = 1;
            this.ApplicationGrid.DisplayLayout.Override.AllowUpdate = DefaultableBoolean.False;
            this.ApplicationGrid.DisplayLayout.Override.BorderStyleCell = UIElementBorderStyle.None;
            this.ApplicationGrid.DisplayLayout.Override.BorderStyleRow = UIElementBorderStyle.None;
            this.ApplicationGrid.DisplayLayout.Override.CellClickAction = CellClickAction.RowSelect;
            this.ApplicationGrid.DisplayLayout.Override.HeaderClickAction = HeaderClickAction.SortSingle;
            this.ApplicationGrid.DisplayLayout.Override.RowSelectors = DefaultableBoolean.False;
            this.ApplicationGrid.DisplayLayout.Override.SelectTypeCol = SelectType.None;
            this.ApplicationGrid.DisplayLayout.Override.SelectTypeRow = SelectType.Extended;
            this.ApplicationGrid.DisplayLayout.ScrollBounds = ScrollBounds.ScrollToLastItem;
            this.ApplicationGrid.DisplayLayout.ScrollStyle = ScrollStyle.Immediate;
            this.ApplicationGrid.Location = new System.Drawing.Point(12, 32);
            this.ApplicationGrid.Name = "ApplicationGrid";
            this.ApplicationGrid.Size = new System.Drawing.Size(408, 271);
            this.ApplicationGrid.TabIndex = 0;
            this.ApplicationGrid.UpdateMode = UpdateMode.OnUpdate;
            this.ApplicationGrid.AfterSelectChange += new AfterSelectChangeEventHandler(this.ApplicationGrid_AfterSelectChange);
            this.ApplicationGrid.DoubleClickRow += new DoubleClickRowEventHandler(this.Grid_DoubleClickRow);
            // 
            // OKButton
            // 
            this.OKButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.OKButton.DialogResult = DialogResult.OK;
            this.OKButton.Location = new System.Drawing.Point(264, 309);
            this.OKButton.Name = "OKButton";
            this.OKButton.Size = new System.Drawing.Size(75, 23);
            this.OKButton.TabIndex = 1;
            this.OKButton.Text = "OK";
            this.OKButton.UseVisualStyleBackColor = true;
            // 
            // Cancel_Button
            // 
            this.Cancel_Button.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.Cancel_Button.DialogResult = DialogResult.Cancel;
            this.Cancel_Button.Location = new System.Drawing.Point(345, 309);
            this.Cancel_Button.Name = "Cancel_Button";
            this.Cancel_Button.Size = new System.Drawing.Size(75, 23);
            this.Cancel_Button.TabIndex = 2;
            this.Cancel_Button.Text = "Cancel";
            this.Cancel_Button.UseVisualStyleBackColor = true;
            // 
            // AddNewMappingButton
            // 
            this.AddNewMappingButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            addAppearance.Image = Properties.Resources.AddNewMappingTr;
            addAppearance.ImageHAlign = HAlign.Center;
            addAppearance.ImageVAlign = VAlign.Middle;
            this.AddNewMappingButton.Appearance = addAppearance;
            this.AddNewMappingButton.ButtonStyle = UIElementButtonStyle.PopupBorderless;
            this.AddNewMappingButton.Location = new System.Drawing.Point(312, 5);
            this.AddNewMappingButton.Margin = new Padding(3, 3, 0, 3);
            this.AddNewMappingButton.Name = "AddNewMappingButton";
            this.AddNewMappingButton.Size = new System.Drawing.Size(27, 27);
            this.AddNewMappingButton.TabIndex = 7;
            addToolTipInfo.ToolTipText = "Add new mapping";
            this._tooltipManager.SetUltraToolTip(this.AddNewMappingButton, addToolTipInfo);
            this.AddNewMappingButton.UseOsThemes = DefaultableBoolean.False;
            this.AddNewMappingButton.Click += new EventHandler(this.butAddNewMapp_Click);
            // 
            // DeleteButton
            // 
            this.DeleteButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            deleteAppearance.Image = Properties.Resources.DeleteTr;
            deleteAppearance.ImageHAlign = HAlign.Center;
            deleteAppearance.ImageVAlign = VAlign.Middle;
            this.DeleteButton.Appearance = deleteAppearance;
            this.DeleteButton.ButtonStyle = UIElementButtonStyle.PopupBorderless;
            this.DeleteButton.Enabled = false;
            this.DeleteButton.Location = new System.Drawing.Point(339, 5);
            this.DeleteButton.Margin = new Padding(0, 3, 0, 3);
            this.DeleteButton.Name = "DeleteButton";
            this.DeleteButton.Size = new System.Drawing.Size(27, 27);
            this.DeleteButton.TabIndex = 8;
            deleteToolTipInfo.ToolTipText = "Delete selected entry";
            this._tooltipManager.SetUltraToolTip(this.DeleteButton, deleteToolTipInfo);
            this.DeleteButton.UseOsThemes = DefaultableBoolean.False;
            this.DeleteButton.Click += new EventHandler(this.DeleteButton_Click);
            // 
            // EditButton
            // 
            this.EditButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            editAppearance.Image = Properties.Resources.EditTr;
            editAppearance.ImageHAlign = HAlign.Center;
            editAppearance.ImageVAlign = VAlign.Middle;
            this.EditButton.Appearance = editAppearance;
            this.EditButton.ButtonStyle = UIElementButtonStyle.PopupBorderless;
            this.EditButton.Enabled = false;
            this.EditButton.Location = new System.Drawing.Point(366, 5);
            this.EditButton.Margin = new Padding(0, 3, 0, 3);
            this.EditButton.Name = "EditButton";
            this.EditButton.Size = new System.Drawing.Size(27, 27);
            this.EditButton.TabIndex = 9;
            editToolTipInfo.ToolTipText = "Edit selected entry";
            this._tooltipManager.SetUltraToolTip(this.EditButton, editToolTipInfo);
            this.EditButton.UseOsThemes = DefaultableBoolean.False;
            this.EditButton.Click += new EventHandler(this.EditButton_Click);
            // 
            // ShowFileDialogButton
            // 
            this.ShowFileDialogButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            importAppearance.Image = Properties.Resources.Import;
            importAppearance.ImageHAlign = HAlign.Center;
            importAppearance.ImageVAlign = VAlign.Middle;
            this.ShowFileDialogButton.Appearance = importAppearance;
            this.ShowFileDialogButton.ButtonStyle = UIElementButtonStyle.PopupBorderless;
            this.ShowFileDialogButton.Location = new System.Drawing.Point(393, 5);
            this.ShowFileDialogButton.Margin = new Padding(0, 3, 3, 3);
            this.ShowFileDialogButton.Name = "ShowFileDialogButton";
            this.ShowFileDialogButton.Size = new System.Drawing.Size(27, 27);
            this.ShowFileDialogButton.TabIndex = 10;
            importToolTipInfo.ToolTipText = "Import mappings...";
            this._tooltipManager.SetUltraToolTip(this.ShowFileDialogButton, importToolTipInfo);
            this.ShowFileDialogButton.UseOsThemes = DefaultableBoolean.False;
            this.ShowFileDialogButton.Click += new EventHandler(this.ShowFSDialogButton_Click);
            // 
            // AnOpenFileDialog
            // 
            this.AnOpenFileDialog.Filter = "CSV files (*.csv)|*.csv";
            // 
            // _tooltipManager
            // 
            this._tooltipManager.ContainingControl = this;
            // 
            // ApplicationMappingForm
            // 
            this.AcceptButton = this.OKButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.Cancel_Button;
            this.ClientSize = new System.Drawing.Size(432, 344);
            this.Controls.Add(this.ShowFileDialogButton);
            this.Controls.Add(this.EditButton);
            this.Controls.Add(this.DeleteButton);
            this.Controls.Add(this.AddNewMappingButton);
            this.Controls.Add(this.Cancel_Button);
            this.Controls.Add(this.OKButton);
            this.Controls.Add(this.ApplicationGrid);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Location = new System.Drawing.Point(400, 0);
            this.MinimumSize = new System.Drawing.Size(400, 34);
            this.Name = "ApplicationMappingForm";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Application Mapping Window";
            this.FormClosed += new FormClosedEventHandler(this.ApplicationMappingForm_FormClosed);
            ((System.ComponentModel.ISupportInitialize)(this.ApplicationGrid)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
