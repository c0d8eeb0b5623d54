// Stands in for Infragistics.Win.UltraWinToolbars (Infragistics UI suite): the toolbars manager and
// its tools. The manager keeps the root tools (keyed, holding the shared settings: caption, image,
// shortcut, enabled, visible, checked, value) and the toolbars and popup menus that place tools by
// key. It builds WinForms strips from them in the dock area of its position: a MenuStrip for the
// main menu bar and a ToolStrip for each other toolbar, plus ContextMenuStrips for the popup
// menus given to SetContextMenuUltra. Menus are filled again from their root popup each time they
// open (after BeforeToolDropdown), so tools added or removed meanwhile show. A click raises the
// tool's ToolClick and the manager's ToolClick; a change of a combo box tool's Value, chosen by the
// user or set in code, raises ToolValueChanged.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinToolbars
{
    public enum ToolbarStyle { Default, Office2000, OfficeXP, Office2003 }

    public enum ToolDisplayStyle { Default, ImageOnlyOnToolbars, ImageAndText, TextOnlyAlways, TextOnlyInMenus }

    public enum StateButtonMenuDisplayStyle { DisplayToolImage, DisplayCheckmark }

    public enum DropDownArrowStyle { Default, None, Standard, Segmented }

    public enum DockedPosition { Top, Bottom, Left, Right }

    public delegate void ToolClickEventHandler(object sender, ToolClickEventArgs e);

    public delegate void BeforeToolDropdownEventHandler(object sender, BeforeToolDropdownEventArgs e);

    public delegate void ToolEventHandler(object sender, ToolEventArgs e);

    public class ToolEventArgs : EventArgs
    {
        public ToolEventArgs(ToolBase tool)
        {
            Tool = tool;
        }

        public ToolBase Tool { get; }
    }

    public class ToolClickEventArgs : ToolEventArgs
    {
        public ToolClickEventArgs(ToolBase tool) : base(tool) { }
    }

    public class BeforeToolDropdownEventArgs : ToolEventArgs
    {
        public BeforeToolDropdownEventArgs(ToolBase tool) : base(tool) { }

        public bool Cancel { get; set; }
    }

    /// <summary>The small image of a tool.</summary>
    public class AppearancesSmall
    {
        private readonly SharedProps _owner;
        private Appearance _appearance;

        internal AppearancesSmall(SharedProps owner)
        {
            _owner = owner;
        }

        public Appearance Appearance
        {
            get => _appearance ?? (_appearance = new Appearance());
            set { _appearance = value; _owner.Changed(); }
        }

        internal Image Image
        {
            get
            {
                object image = _appearance?.Image;
                return image as Image ?? (image as Icon)?.ToBitmap();
            }
        }
    }

    /// <summary>The settings every placement of a tool (all tools of the same key) shares.</summary>
    public class SharedProps
    {
        private readonly ToolBase _tool;
        private string _caption;
        private bool _enabled = true;
        private bool _visible = true;
        private ToolDisplayStyle _displayStyle;
        private Shortcut _shortcut;
        private int _width;

        internal SharedProps(ToolBase tool)
        {
            _tool = tool;
            AppearancesSmall = new AppearancesSmall(this);
        }

        public string Caption { get => _caption ?? _tool.Key; set { _caption = value; Changed(); } }
        public bool Enabled { get => _enabled; set { _enabled = value; Changed(); } }
        public bool Visible { get => _visible; set { _visible = value; Changed(); } }
        public ToolDisplayStyle DisplayStyle { get => _displayStyle; set { _displayStyle = value; Changed(); } }
        public Shortcut Shortcut { get => _shortcut; set { _shortcut = value; Changed(); } }
        public int Width { get => _width; set { _width = value; Changed(); } }
        /// <summary>
        /// Stored only: this stub has no customize dialog, while the suite's toolbar customizer
        /// uses this flag to leave the tool out of its lists.
        /// </summary>
        public bool ShowInCustomizer { get; set; } = true;
        public AppearancesSmall AppearancesSmall { get; }

        internal void Changed() => _tool.ToolbarsManager?.Refresh(_tool.Key);
    }

    /// <summary>The settings of one placement of a tool.</summary>
    public class InstanceProps
    {
        public bool IsFirstInGroup { get; set; }
        public int Width { get; set; }
    }

    public abstract class ToolBase : IKeyedSubObject
    {
        private readonly SharedProps _sharedProps;

        protected ToolBase(string key)
        {
            Key = key;
            _sharedProps = new SharedProps(this);
        }

        public string Key { get; }
        public object Tag { get; set; }
        public InstanceProps InstanceProps { get; } = new InstanceProps();
        public UltraToolbarsManager ToolbarsManager { get; internal set; }

        /// <summary>The root tool's settings once the tool belongs to a manager that has a root of its key.</summary>
        public SharedProps SharedProps => Root._sharedProps;

        public event ToolClickEventHandler ToolClick;

        /// <summary>The manager's tool of this key, or this tool.</summary>
        internal ToolBase Root
        {
            get
            {
                ToolBase root = ToolbarsManager?.Tools.Find(Key);
                return root ?? this;
            }
        }

        internal void RaiseToolClick(ToolClickEventArgs e) => ToolClick?.Invoke(this, e);

        public override string ToString() => Key;
    }

    public class ButtonTool : ToolBase
    {
        public ButtonTool(string key) : base(key) { }
    }

    /// <summary>A button that keeps a checked state; a click toggles it before ToolClick.</summary>
    public class StateButtonTool : ButtonTool
    {
        private bool _checked;

        /// <summary>optionSetKey names a group of mutually exclusive buttons; none is used here.</summary>
        public StateButtonTool(string key, string optionSetKey) : base(key)
        {
        }
        /// <summary>
        /// Stored only: in a menu a checked state button always shows the Windows Forms check mark
        /// here, whereas the suite can mark it by framing the tool's image instead
        /// (DisplayToolImage).
        /// </summary>
        public StateButtonMenuDisplayStyle MenuDisplayStyle { get; set; }

        public bool Checked
        {
            get => ((StateButtonTool)Root)._checked;
            set
            {
                var root = (StateButtonTool)Root;
                bool changed = root._checked != value;
                root._checked = value;
                _checked = value;
                ToolbarsManager?.Refresh(Key);
                // As in the suite, a change of the state raises ToolClick, set in code or clicked.
                if (changed)
                {
                    ToolbarsManager?.RaiseCheckedChanged(root);
                }
            }
        }
    }

    public class PopupMenuSettings
    {
        /// <summary>
        /// Stored only: this stub draws no side strip in its menus, unlike the suite, which can
        /// show a band down the left edge of a popup menu.
        /// </summary>
        public DefaultableBoolean IsSideStripVisible { get; set; }
    }

    public class PopupMenuTool : ToolBase
    {
        public PopupMenuTool(string key) : base(key)
        {
            Tools = new ToolsCollection(this);
        }

        /// <summary>The tools of the menu; the root popup's list is the one shown.</summary>
        public ToolsCollection Tools { get; }
        public PopupMenuSettings Settings { get; } = new PopupMenuSettings();
        /// <summary>
        /// Stored only: a popup on a toolbar is always a plain drop-down button here, so Segmented
        /// does not split it into a button part and an arrow part as it does in the suite.
        /// </summary>
        public DropDownArrowStyle DropDownArrowStyle { get; set; }

        public event BeforeToolDropdownEventHandler BeforeToolDropdown;

        internal void RaiseBeforeToolDropdown(BeforeToolDropdownEventArgs e) => BeforeToolDropdown?.Invoke(this, e);
    }

    /// <summary>A drop-down list of the items of ValueList; Value is the chosen item's DataValue.</summary>
    public class ComboBoxTool : ToolBase
    {
        private object _value;
        private ValueList _valueList;

        public ComboBoxTool(string key) : base(key) { }

        public ValueList ValueList
        {
            get => ((ComboBoxTool)Root)._valueList ?? (((ComboBoxTool)Root)._valueList = new ValueList());
            set { ((ComboBoxTool)Root)._valueList = value; ToolbarsManager?.Refresh(Key); }
        }

        public object Value
        {
            get => ((ComboBoxTool)Root)._value;
            set
            {
                var root = (ComboBoxTool)Root;
                bool changed = !Equals(root._value, value);
                root._value = value;
                ToolbarsManager?.Refresh(Key);
                // As in the suite, a change of the value raises ToolValueChanged, set in code or chosen.
                if (changed)
                {
                    ToolbarsManager?.RaiseValueChanged(root);
                }
            }
        }
    }

    /// <summary>Shows a control of the form on a toolbar.</summary>
    public class ControlContainerTool : ToolBase
    {
        private Control _control;

        public ControlContainerTool(string key) : base(key) { }

        public Control Control
        {
            get => _control ?? (Root as ControlContainerTool)?._control;
            set => _control = value;
        }
    }

    /// <summary>Tools by key: the manager's root tools, a toolbar's or a popup menu's tools.</summary>
    public class ToolsCollection : IEnumerable
    {
        private readonly List<ToolBase> _tools = new List<ToolBase>();
        private readonly UltraToolbarsManager _manager;
        private readonly object _owner;

        internal ToolsCollection(object owner)
        {
            _owner = owner;
            _manager = owner as UltraToolbarsManager;
        }

        public int Count => _tools.Count;

        public ToolBase this[int index] => _tools[index];

        public ToolBase this[string key] => Find(key) ?? throw new KeyNotFoundException("No tool with the key " + key);

        public int IndexOf(string key) => _tools.FindIndex(t => t.Key == key);

        /// <summary>Adds a tool; the manager's collection refuses a key it already has.</summary>
        public ToolBase Add(ToolBase tool)
        {
            if (_manager != null && IndexOf(tool.Key) >= 0)
            {
                throw new ArgumentException("A tool with the key " + tool.Key + " already exists");
            }
            _tools.Add(tool);
            UltraToolbarsManager manager = Manager;
            if (manager != null)
            {
                manager.Attach(tool);
                manager.Refresh(tool.Key);
            }
            return tool;
        }

        public void AddRange(ToolBase[] tools)
        {
            foreach (ToolBase tool in tools)
            {
                Add(tool);
            }
        }

        /// <summary>
        /// Removes the tool. Removing a root tool from the manager removes every placement of its
        /// key from the toolbars and menus as well.
        /// </summary>
        public void Remove(ToolBase tool)
        {
            _tools.Remove(tool);
            if (_manager != null && tool != null)
            {
                _manager.RemoveInstances(tool.Key);
            }
        }

        public void CopyTo(Array array, int index)
        {
            ((ICollection)_tools).CopyTo(array, index);
        }

        public IEnumerator GetEnumerator() => _tools.ToArray().GetEnumerator();

        internal ToolBase Find(string key) => _tools.Find(t => t.Key == key);

        internal void RemoveKey(string key) => _tools.RemoveAll(t => t.Key == key);

        internal IEnumerable<ToolBase> Items => _tools;

        private UltraToolbarsManager Manager =>
            _manager ?? (_owner as ToolBase)?.ToolbarsManager ?? (_owner as UltraToolbar)?.ToolbarsManager;
    }

    public class ToolbarSettings
    {
        /// <summary>
        /// Stored only: toolbars never float in this stub, so this setting, FloatingLocation and
        /// FloatingSize have no effect, while the suite lets the user pull a toolbar off its dock
        /// area.
        /// </summary>
        public DefaultableBoolean AllowFloating { get; set; }
    }

    public class UltraToolbar : IKeyedSubObject
    {
        private bool _visible = true;

        public UltraToolbar(string key)
        {
            Key = key;
            NonInheritedTools = new ToolsCollection(this);
        }

        public string Key { get; }
        public string Text { get; set; }
        public int DockedColumn { get; set; }
        public int DockedRow { get; set; }
        public DockedPosition DockedPosition { get; set; }
        public Point FloatingLocation { get; set; }
        public Size FloatingSize { get; set; }
        public bool IsMainMenuBar { get; set; }
        public ToolsCollection NonInheritedTools { get; }
        public ToolbarSettings Settings { get; } = new ToolbarSettings();
        public UltraToolbarsManager ToolbarsManager { get; internal set; }

        public bool Visible
        {
            get => _visible;
            set
            {
                _visible = value;
                ToolbarsManager?.ToolbarVisibilityChanged(this);
            }
        }

        internal ToolStrip Strip { get; set; }
    }

    public class ToolbarsCollection : IEnumerable
    {
        private readonly UltraToolbarsManager _manager;
        private readonly List<UltraToolbar> _toolbars = new List<UltraToolbar>();

        internal ToolbarsCollection(UltraToolbarsManager manager)
        {
            _manager = manager;
        }

        public int Count => _toolbars.Count;
        public UltraToolbar this[int index] => _toolbars[index];
        public UltraToolbar this[string key] => _toolbars.Find(t => t.Key == key) ?? throw new KeyNotFoundException("No toolbar with the key " + key);

        public int IndexOf(string key) => _toolbars.FindIndex(t => t.Key == key);

        public void AddRange(UltraToolbar[] toolbars)
        {
            foreach (UltraToolbar toolbar in toolbars)
            {
                toolbar.ToolbarsManager = _manager;
                _toolbars.Add(toolbar);
                foreach (ToolBase tool in toolbar.NonInheritedTools.Items)
                {
                    _manager.Attach(tool);
                }
            }
            _manager.Rebuild();
        }

        public IEnumerator GetEnumerator() => _toolbars.ToArray().GetEnumerator();

        internal IEnumerable<UltraToolbar> Items => _toolbars;
    }

    public class UltraToolbarsManager : Component, ISupportInitialize
    {
        private readonly List<UltraToolbarsDockArea> _dockAreas = new List<UltraToolbarsDockArea>();
        private readonly Dictionary<Control, string> _contextMenus = new Dictionary<Control, string>();
        private bool _initializing;
        private bool _built;

        public UltraToolbarsManager()
        {
            Tools = new ToolsCollection(this);
            Toolbars = new ToolbarsCollection(this);
        }

        public UltraToolbarsManager(IContainer container) : this()
        {
            container?.Add(this);
        }

        public ToolsCollection Tools { get; }
        public ToolbarsCollection Toolbars { get; }
        public int DesignerFlags { get; set; }
        public ContainerControl DockWithinContainer { get; set; }
        public Type DockWithinContainerBaseType { get; set; }
        public int ShowFullMenusDelay { get; set; }
        /// <summary>
        /// Stored only: strips are drawn by the default Windows Forms renderer whatever the style,
        /// unlike the suite, which paints its toolbars and menus in the chosen Office look.
        /// </summary>
        public ToolbarStyle Style { get; set; }

        public event ToolClickEventHandler ToolClick;
        public event BeforeToolDropdownEventHandler BeforeToolDropdown;
        public event ToolEventHandler ToolValueChanged;

        void ISupportInitialize.BeginInit()
        {
            _initializing = true;
        }

        void ISupportInitialize.EndInit()
        {
            _initializing = false;
            Rebuild();
        }

        /// <summary>Shows the popup menu of that key as the control's context menu; null removes it.</summary>
        public void SetContextMenuUltra(Control control, string popupMenuKey)
        {
            if (popupMenuKey == null)
            {
                _contextMenus.Remove(control);
                control.ContextMenuStrip = null;
                return;
            }
            _contextMenus[control] = popupMenuKey;
            var menu = new ContextMenuStrip();
            menu.Opening += (s, e) =>
            {
                var popup = Tools.Find(popupMenuKey) as PopupMenuTool;
                if (popup == null || !DropDownOpening(popup))
                {
                    e.Cancel = true;
                    return;
                }
                FillItems(menu.Items, popup);
                e.Cancel = menu.Items.Count == 0;
            };
            control.ContextMenuStrip = menu;
        }

        internal void AddDockArea(UltraToolbarsDockArea area)
        {
            if (!_dockAreas.Contains(area))
            {
                _dockAreas.Add(area);
                Rebuild();
            }
        }

        internal void Attach(ToolBase tool)
        {
            tool.ToolbarsManager = this;
            if (tool is PopupMenuTool popup)
            {
                foreach (ToolBase child in popup.Tools.Items)
                {
                    Attach(child);
                }
            }
        }

        /// <summary>Takes the key's tools out of the toolbars and menus, and its items off the toolbars.</summary>
        internal void RemoveInstances(string key)
        {
            foreach (UltraToolbar toolbar in Toolbars.Items)
            {
                toolbar.NonInheritedTools.RemoveKey(key);
                if (toolbar.Strip != null)
                {
                    foreach (ToolStripItem item in toolbar.Strip.Items.Cast<ToolStripItem>().ToArray())
                    {
                        if (item.Tag is ToolBase tool && tool.Key == key)
                        {
                            Discard(toolbar.Strip.Items, item);
                        }
                    }
                }
            }
            foreach (ToolBase tool in Tools.Items)
            {
                (tool as PopupMenuTool)?.Tools.RemoveKey(key);
            }
        }

        /// <summary>
        /// Removes an item. A control host is only taken off, so that the form's control it shows
        /// is neither disposed now nor by the host's finalizer.
        /// </summary>
        internal static void Discard(ToolStripItemCollection items, ToolStripItem item)
        {
            items.Remove(item);
            if (item is ToolStripControlHost host && !(item is ToolStripComboBox))
            {
                GC.SuppressFinalize(host);
            }
            else
            {
                item.Dispose();
            }
        }

        private static void ClearItems(ToolStripItemCollection items)
        {
            foreach (ToolStripItem item in items.Cast<ToolStripItem>().ToArray())
            {
                Discard(items, item);
            }
        }

        /// <summary>Builds the strips of the toolbars in their dock areas.</summary>
        internal void Rebuild()
        {
            if (_initializing || (_dockAreas.Count == 0 && !_built))
            {
                return;
            }
            _built = true;
            foreach (UltraToolbarsDockArea area in _dockAreas)
            {
                area.ClearStrips();
            }
            // DockedColumn only orders toolbars within a row: each toolbar becomes its own strip
            // docked across the whole edge, so toolbars sharing a DockedRow stack as separate rows
            // instead of sitting side by side as in the suite.
            var toolbars = Toolbars.Items.OrderBy(t => t.DockedRow).ThenBy(t => t.DockedColumn).ToList();
            foreach (UltraToolbar toolbar in toolbars)
            {
                ToolStrip strip = toolbar.IsMainMenuBar ? new MenuStrip() : new ToolStrip();
                strip.Text = toolbar.Text;
                // With no grip the user cannot move a toolbar here, whereas in the suite toolbars
                // can be dragged to another position or dock area.
                strip.GripStyle = ToolStripGripStyle.Hidden;
                strip.Tag = toolbar;
                strip.Visible = toolbar.Visible;
                FillItems(strip.Items, toolbar.NonInheritedTools.Items, !toolbar.IsMainMenuBar);
                toolbar.Strip = strip;
                UltraToolbarsDockArea area = _dockAreas.Find(a => a.DockedPosition == toolbar.DockedPosition) ?? _dockAreas.FirstOrDefault();
                area?.AddStrip(strip);
            }
            foreach (UltraToolbarsDockArea area in _dockAreas)
            {
                area.FitToStrips();
            }
        }

        internal void ToolbarVisibilityChanged(UltraToolbar toolbar)
        {
            if (toolbar.Strip != null)
            {
                toolbar.Strip.Visible = toolbar.Visible;
                (toolbar.Strip.Parent as UltraToolbarsDockArea)?.FitToStrips();
            }
        }

        /// <summary>Brings every shown item of the key up to date with its root tool.</summary>
        internal void Refresh(string key)
        {
            foreach (UltraToolbar toolbar in Toolbars.Items)
            {
                if (toolbar.Strip != null)
                {
                    Refresh(toolbar.Strip.Items, key);
                }
            }
        }

        private void Refresh(ToolStripItemCollection items, string key)
        {
            foreach (ToolStripItem item in items)
            {
                if (item.Tag is ToolBase tool && tool.Key == key)
                {
                    Apply(item, tool);
                }
                if (item is ToolStripDropDownItem dropDown && dropDown.HasDropDownItems)
                {
                    Refresh(dropDown.DropDownItems, key);
                }
            }
        }

        private void FillItems(ToolStripItemCollection items, PopupMenuTool popup)
        {
            PopupMenuTool root = popup.Root as PopupMenuTool ?? popup;
            FillItems(items, root.Tools.Items, false);
        }

        private void FillItems(ToolStripItemCollection items, IEnumerable<ToolBase> tools, bool onToolbar)
        {
            ClearItems(items);
            foreach (ToolBase tool in tools)
            {
                ToolStripItem item = CreateItem(tool, onToolbar);
                if (item == null)
                {
                    continue;
                }
                if (tool.InstanceProps.IsFirstInGroup && items.Count > 0)
                {
                    items.Add(new ToolStripSeparator());
                }
                items.Add(item);
            }
        }

        private ToolStripItem CreateItem(ToolBase tool, bool onToolbar)
        {
            ToolStripItem item;
            switch (tool)
            {
                case PopupMenuTool popup:
                    var dropDown = onToolbar ? (ToolStripDropDownItem)new ToolStripDropDownButton() : new ToolStripMenuItem();
                    // Filled now so the shortcuts of its tools work, and again on each opening.
                    FillItems(dropDown.DropDownItems, popup);
                    dropDown.DropDownOpening += (s, e) =>
                    {
                        if (DropDownOpening(popup))
                        {
                            FillItems(dropDown.DropDownItems, popup);
                        }
                    };
                    item = dropDown;
                    break;
                case ComboBoxTool combo:
                    if (!onToolbar)
                    {
                        return null;
                    }
                    var box = new ToolStripComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
                    box.SelectedIndexChanged += (s, e) =>
                    {
                        if (box.Tag is ToolBase && box.SelectedItem is ValueListItem chosen && !chosen.HasValue(combo.Value))
                        {
                            combo.Value = chosen.DataValue;
                        }
                    };
                    item = box;
                    break;
                case ControlContainerTool container:
                    if (!onToolbar || container.Control == null)
                    {
                        return null;
                    }
                    var host = new ToolStripControlHost(container.Control);
                    int width = container.InstanceProps.Width > 0 ? container.InstanceProps.Width : container.SharedProps.Width;
                    if (width > 0)
                    {
                        host.AutoSize = false;
                        host.Width = width;
                    }
                    item = host;
                    break;
                default:
                    item = onToolbar ? (ToolStripItem)new ToolStripButton() : new ToolStripMenuItem();
                    item.Click += (s, e) => Click(tool);
                    break;
            }
            if (item is ToolStripControlHost)
            {
                // Mono's host finalizer disposes the hosted control from the finalizer thread,
                // which fails once the UI is gone; hosts are disposed with their strip instead.
                GC.SuppressFinalize(item);
            }
            item.Tag = tool;
            Apply(item, tool);
            return item;
        }

        private void Apply(ToolStripItem item, ToolBase tool)
        {
            SharedProps props = tool.SharedProps;
            bool onToolbar = !(item.Owner is ToolStripDropDown || item.OwnerItem != null || item is ToolStripMenuItem);
            item.Enabled = props.Enabled;
            item.Visible = props.Visible;
            if (item is ToolStripControlHost && !(item is ToolStripComboBox))
            {
                // The host's Text is its control's text, so the caption is not put there.
                return;
            }
            if (item is ToolStripComboBox box)
            {
                var combo = (ComboBoxTool)tool;
                var values = combo.ValueList.ValueListItems.Items;
                if (box.Items.Count != values.Count || !values.SequenceEqual(box.Items.Cast<object>()))
                {
                    box.Items.Clear();
                    box.Items.AddRange(values.Cast<object>().ToArray());
                }
                object selected = values.FirstOrDefault(v => v.HasValue(combo.Value));
                if (box.SelectedItem != selected)
                {
                    box.SelectedItem = selected;
                }
                if (props.Width > 0)
                {
                    box.Width = props.Width;
                }
                return;
            }
            item.Text = props.Caption;
            Image image = props.AppearancesSmall.Image;
            item.Image = image;
            ToolDisplayStyle style = props.DisplayStyle;
            if (onToolbar)
            {
                item.DisplayStyle = style == ToolDisplayStyle.ImageOnlyOnToolbars && image != null ? ToolStripItemDisplayStyle.Image
                    : style == ToolDisplayStyle.TextOnlyAlways || image == null ? ToolStripItemDisplayStyle.Text
                    : ToolStripItemDisplayStyle.ImageAndText;
            }
            else
            {
                item.DisplayStyle = style == ToolDisplayStyle.TextOnlyAlways || style == ToolDisplayStyle.TextOnlyInMenus
                    ? ToolStripItemDisplayStyle.Text : ToolStripItemDisplayStyle.ImageAndText;
            }
            if (item is ToolStripMenuItem menuItem)
            {
                try
                {
                    menuItem.ShortcutKeys = (Keys)props.Shortcut;
                }
                catch (InvalidEnumArgumentException)
                {
                    menuItem.ShortcutKeys = Keys.None;
                    menuItem.ShortcutKeyDisplayString = props.Shortcut.ToString();
                }
                if (tool is StateButtonTool state)
                {
                    menuItem.Checked = state.Checked;
                }
            }
            else if (item is ToolStripButton button && tool is StateButtonTool stateTool)
            {
                button.Checked = stateTool.Checked;
            }
        }

        /// <summary>Raises the popup's and the manager's BeforeToolDropdown; false when cancelled.</summary>
        private bool DropDownOpening(PopupMenuTool popup)
        {
            PopupMenuTool root = popup.Root as PopupMenuTool ?? popup;
            var e = new BeforeToolDropdownEventArgs(root);
            root.RaiseBeforeToolDropdown(e);
            if (popup != root)
            {
                popup.RaiseBeforeToolDropdown(e);
            }
            BeforeToolDropdown?.Invoke(this, e);
            return !e.Cancel;
        }

        private void Click(ToolBase tool)
        {
            ToolBase root = tool.Root;
            if (!root.SharedProps.Enabled)
            {
                return;
            }
            if (root is StateButtonTool state)
            {
                // The change of state raises ToolClick.
                state.Checked = !state.Checked;
                return;
            }
            var e = new ToolClickEventArgs(root);
            root.RaiseToolClick(e);
            if (tool != root)
            {
                tool.RaiseToolClick(e);
            }
            ToolClick?.Invoke(this, e);
        }

        /// <summary>Raises ToolClick for a state button whose state changed, once the manager is initialized.</summary>
        internal void RaiseCheckedChanged(StateButtonTool tool)
        {
            if (_initializing)
            {
                return;
            }
            var e = new ToolClickEventArgs(tool);
            tool.RaiseToolClick(e);
            ToolClick?.Invoke(this, e);
        }

        /// <summary>Raises ToolValueChanged for a combo box tool whose value changed, once the manager is initialized.</summary>
        internal void RaiseValueChanged(ComboBoxTool tool)
        {
            if (_initializing)
            {
                return;
            }
            ToolValueChanged?.Invoke(this, new ToolEventArgs(tool));
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                foreach (Control control in _contextMenus.Keys.ToArray())
                {
                    control.ContextMenuStrip?.Dispose();
                }
                _contextMenus.Clear();
            }
            base.Dispose(disposing);
        }
    }

    /// <summary>The band along one side of the form that holds the strips of the toolbars docked there.</summary>
    public class UltraToolbarsDockArea : Panel
    {
        private DockedPosition _dockedPosition;
        private UltraToolbarsManager _toolbarsManager;

        public DockedPosition DockedPosition
        {
            get => _dockedPosition;
            set
            {
                _dockedPosition = value;
                Dock = value == DockedPosition.Top ? DockStyle.Top
                    : value == DockedPosition.Bottom ? DockStyle.Bottom
                    : value == DockedPosition.Left ? DockStyle.Left : DockStyle.Right;
            }
        }

        public UltraToolbarsManager ToolbarsManager
        {
            get => _toolbarsManager;
            set
            {
                _toolbarsManager = value;
                value?.AddDockArea(this);
            }
        }

        internal void ClearStrips()
        {
            foreach (ToolStrip strip in Controls.OfType<ToolStrip>().ToArray())
            {
                Controls.Remove(strip);
                foreach (ToolStripItem item in strip.Items.Cast<ToolStripItem>().ToArray())
                {
                    UltraToolbarsManager.Discard(strip.Items, item);
                }
                strip.Dispose();
            }
        }

        /// <summary>Strips are added in row order; the first row is the outermost.</summary>
        internal void AddStrip(ToolStrip strip)
        {
            strip.Dock = Dock == DockStyle.Left || Dock == DockStyle.Right ? Dock : (Dock == DockStyle.Bottom ? DockStyle.Bottom : DockStyle.Top);
            if (strip.Dock == DockStyle.Left || strip.Dock == DockStyle.Right)
            {
                strip.LayoutStyle = ToolStripLayoutStyle.VerticalStackWithOverflow;
            }
            strip.VisibleChanged += (s, e) => FitToStrips();
            Controls.Add(strip);
            strip.BringToFront();
        }

        /// <summary>Makes the area as high (or wide) as its visible strips.</summary>
        internal void FitToStrips()
        {
            var strips = Controls.OfType<ToolStrip>().Where(s => s.Tag is UltraToolbar t && t.Visible).ToList();
            if (Dock == DockStyle.Top || Dock == DockStyle.Bottom)
            {
                Height = strips.Sum(s => s.GetPreferredSize(new Size(Width, 0)).Height);
            }
            else
            {
                Width = strips.Sum(s => s.GetPreferredSize(new Size(0, Height)).Width);
            }
        }
    }
}
