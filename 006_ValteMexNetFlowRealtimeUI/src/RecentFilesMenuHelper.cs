using System;
using System.IO;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win.UltraWinToolbars;
using ValteMex.NetFlow.Core;
using ValteMex.NetFlowRealtime.UI.Resources;

namespace ValteMex.NetFlowRealtime.UI
{
	/// <summary>
	/// Represents the "recently opened" file list helper.
	/// </summary>
	public class RecentFilesMenuHelper
	{
	    public event EventHandler<EventArgs> FileOpened;
		private readonly PopupMenuTool _menu;

		public RecentFilesMenuHelper(PopupMenuTool menu)
		{
			_menu = menu;
			// The menu is rebuilt on every dropdown, so it always reflects the current
			// RecentFileList.
			_menu.BeforeToolDropdown += BeforeToolDropdown;
		}

		private void BeforeToolDropdown(object sender, BeforeToolDropdownEventArgs e)
		{
			PopulateRecentFiles(e.Tool as PopupMenuTool);
		}

		/// <summary>
		/// Populates a <see cref="PopupMenuTool"/> with a list of the recently 
		/// opened capture files.
		/// </summary>
		/// <param name="menu"></param>
		public void PopulateRecentFiles(PopupMenuTool menu)
		{
			// Clearing first removes the tools keyed RecentFile1..n, so the same keys can be added
			// again.
			ClearMenu(menu);
			PopulateMenu(menu);
		}

		#region Private Methods
		/// <summary>
		/// Inserts the current file list to the bottom of the <see cref="PopupMenuTool"/>.
		/// </summary>
		/// <param name="menu"></param>
		private void PopulateMenu(PopupMenuTool menu)
		{
			RecentFileList recentFiles = NetFlowApplication.RecentFileList;

			var manager = menu.ToolbarsManager;
			int counter = 1;
			foreach(string filePath in recentFiles)
			{
				string fileName = Path.GetFileName(filePath);
				// Keys are numbered by position in the list. The caption shows only the file name,
				// and Tag keeps the full path for opening.
				var tool = new ButtonTool("RecentFile" + counter);
				tool.SharedProps.Caption =  fileName;
				tool.Tag = filePath;
				tool.ToolClick += RecentFileToolClick;
				// Each tool is added to the toolbars manager and then to the menu.
				manager.Tools.Add(tool);
				menu.Tools.Add(tool);

				counter++;
			}

			
		}

		/// <summary>
		/// The user selected a tool in the recently opened list. 
		/// Let's open the file associated to that tool.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
        private void RecentFileToolClick(object sender, ToolClickEventArgs e)
        {
            // The tool is looked up by key in the manager's collection, where its Tag holding the
            // path was set.
            ToolBase tool = e.Tool.ToolbarsManager.Tools[e.Tool.Key];
            string file = (string)tool.Tag;
            if (File.Exists(file))
            {
                FileHelper.OpenCaptureFile(file);
                RaiseFileOpened();
                return;
            }

            string msg = string.Format(Messages.CaptureFileNotFound, file);
            DialogResult result = MessageBox.Show(
                                        Form.ActiveForm,
                                        msg,
                                        Application.ProductName,
                                        MessageBoxButtons.YesNo,
                                        MessageBoxIcon.Question);
            // A missing file stays in the list unless the user agrees to remove it.
            if (result == DialogResult.Yes)
            {
                RecentFileList recentFiles = NetFlowApplication.RecentFileList;
                recentFiles.Remove(file);
            }
        }

        private void RaiseFileOpened()
        {
            if (FileOpened != null)
            {
                FileOpened(this, EventArgs.Empty);
            }
        }

		/// <summary>
		/// Clears all the items from the <see cref="PopupMenuTool"/>.
		/// </summary>
		/// <param name="menu"></param>
        private void ClearMenu(PopupMenuTool menu)
        {
            UltraToolbarsManager manager = menu.ToolbarsManager;
            // Copied to an array first because removing tools changes the collection being
            // iterated.
            IKeyedSubObject[] items = new IKeyedSubObject[menu.Tools.Count];
            menu.Tools.CopyTo(items, 0);
            foreach (IKeyedSubObject t in items)
            {
                ToolBase tool = t as ToolBase;
                // Detaching the handler keeps click handlers from piling up across repeated
                // dropdowns.
                tool.ToolClick -= RecentFileToolClick;
                manager.Tools.Remove(tool);
            }
        }

		#endregion
	}
}
