/*
 * Base component that ties a controller to one Control and turns the view's visibility changes
 * into two hooks. OnInitialized runs once, the first time the view becomes visible, and
 * OnActivated runs every time it does. Assigning View moves the VisibleChanged subscription from
 * the old control to the new one. The nested ControlDescriptor names a control type and builds it
 * on demand through Factory<Control>.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using NetFlowConfigurator.UserInterface.Utils;

namespace NetFlowConfigurator.UserInterface
{
    [ToolboxItem(false)]
    public class Controller : Component
    {
        #region ControlDescriptor Class

        [ToolboxItem(false)]
        [DesignTimeVisible(false)]
        public class ControlDescriptor : IComponent
        {
            private bool disposed;

            private string typeName = "";
            public string TypeName
            {
                get { return typeName; }
                set { typeName = value; }
            }

            private Control instance;
            /// <summary>
            /// Creates the control on first use and again after it has been disposed, naming it
            /// after the type name; otherwise the cached instance is returned.
            /// </summary>
            public Control GetInstance()
            {
                if ((instance == null) || instance.IsDisposed)
                {
                    instance = Factory<Control>.GetInstance(typeName);
                    instance.Name = typeName;
                }

                return instance;
            }

            #region IComponent Members

            public event EventHandler Disposed;

            [Browsable(false)]
            public ISite Site { get; set; }

            /// <summary>
            /// Only raises Disposed for listeners; the cached control is not disposed here.
            /// </summary>
            public void Dispose()
            {
                if (!disposed)
                    if (Disposed != null) Disposed(this, EventArgs.Empty);
            }

            #endregion
        }

        #endregion

        #region Properties

        private Control _view;
        public Control View
        {
            get { return _view; }
            set { OnViewChangeValidate(value); }
        }

        #endregion

        #region Set View

        /// <summary>
        /// Together the three branches call OnViewChange exactly when the new value differs from
        /// the current one, including setting or clearing null; assigning the same control again
        /// does nothing.
        /// </summary>
        protected void OnViewChangeValidate(Control view)
        {
            if ((view != null) && (_view != null))
            {
                if (view != _view)
                {
                    OnViewChange(view);
                }
            }
            else if ((view != null) && (_view == null))
            {
                OnViewChange(view);
            }
            else if ((view == null) && (_view != null))
            {
                OnViewChange(view);
            }
        }

        /// <summary>
        /// Unsubscribing from the old view first keeps a replaced control from still firing this
        /// controller's hooks.
        /// </summary>
        protected void OnViewChange(Control view)
        {
            if (_view != null)
                _view.VisibleChanged -= View_VisibleChanged;
            _view = view;

            if (view != null)
            {
                view.VisibleChanged += View_VisibleChanged;
            }
        }

        #endregion

        #region Initialization

        /// <summary>
        /// Skipped in the designer, and hiding the view does nothing. _initialized is set only
        /// after OnInitialized returns, so if it throws, the next show runs it again.
        /// </summary>
        private void View_VisibleChanged(object sender, EventArgs e)
        {
            // Do initialization
            if (DesignMode) return;

            if (_view.Visible)
            {
                if (!_initialized)
                {
                    OnInitialized(EventArgs.Empty);
                    _initialized = true;
                }
                OnActivated(EventArgs.Empty);
            }
        }

        private bool _initialized = false;
        protected virtual void OnInitialized(EventArgs e)
        {
        }

        protected virtual void OnActivated(EventArgs e)
        {
        }

        #endregion

        #region Constructor

        public Controller()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Adding to the container lets the container dispose this controller along with its other
        /// components.
        /// </summary>
        public Controller(IContainer container)
        {
            container.Add(this);
            InitializeComponent();
        }

        #endregion

        #region Dispose

        private IContainer components;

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

        private void InitializeComponent()
        {
            components = new Container();
        }

        #endregion

    }
}
