using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using System.ComponentModel.Design;

namespace NetFlowConfigurator.UserInterface.Controllers
{
    /// <summary>
    /// Coordinate the UI using application states
    /// </summary>
    [ToolboxItem(true)]
    public class MainController : Controller
    {
        #region Overrides

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Private Methods

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
        #endregion
        
        #region Properties
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public List<ControlDescriptor> Views
        {
            get { return _views;}
        }

        #endregion
        #region FIELDS
        private IContainer components;
        private List<ControlDescriptor> _views = new List<ControlDescriptor>();
        #endregion
        #region Constructors
        public MainController()
        {
            Initialize();
        }

        /// <summary>
        /// Adding itself to the designer container means the controller is disposed together with
        /// the form that owns it.
        /// </summary>
        public MainController(IContainer container)
        {
            container.Add(this);
            Initialize();
        }

        #endregion
        
        #region Privates

        private void Initialize()
        {
            InitializeComponent();

            // Every request for a new device re-enters the wizard through OnConfigure.
            Application.Instance.Configure += OnConfigure;
        }

        /// <summary>
        /// docks a user control to the Main application View's PlaceHolder panel
        /// </summary>
        /// <param name="childViewDescriptor">Stores a view type name and an optional assembly reference name</param>
        private Control DockView(ControlDescriptor childViewDescriptor)
        {
            //using type name find out if a control instanse already created
            Control control = View.Controls[childViewDescriptor.TypeName];

            // Controls.Find-by-key uses the control's Name, so a view is reused only if its Name
            // equals TypeName. Otherwise a new instance is created on every visit.
            if (control == null)
            {
                // if control have not been created yet then create it at the first time
                control = childViewDescriptor.GetInstance();
                control.Dock = DockStyle.Fill;

                // if views support navigation image them and bind it to the controller
                if (control is INavigator)
                {
                    ((INavigator)control).Navigate += OnNavigate;
                }
                // put the desired control in the panel and bring it to front
                View.TabStop = true;
                // Navigate is subscribed only when the control is created, so reusing a view never
                // adds a second handler.
                View.Controls.Add(control);
            }
            // if views support navigation image them and bind it to the controller
            if (control is INavigable)
            {
                ((INavigable)control).Activate();
            }

            // Activate has already run above on every docking, not just the first, so reused views
            // can refresh before they are shown.
            control.BringToFront();

            // If the same control is docked again, it is hidden here and made visible again below.
            if (_currentView != null) _currentView.Visible = false;


            _currentView = control;

            if (!_currentView.Visible) _currentView.Visible = true;
            control.Select();
            return control;
        }
        private Control _currentView = null;
        #endregion
        #region Overrides

        protected override void OnInitialized(EventArgs e)
        {
            // Views are filled by the designer, so the first one can be docked only after
            // initialization. With an empty list nothing is shown.
            if (_views.Count > 0) DockView(_views[0]);
        }

        /// <summary>
        /// Provides custom handler for the Naviage events 
        /// </summary>
        /// <param name="e">Navigation arguments i.e. Next or Previews</param>
        private void OnNavigate(object sender, NavigationEventArgs e)
        {

            int position;

            // if the user wants to exit from a wizard screen 
            // then stop the remaining progress and close the application
            switch (e.Direction)
            {
                case NavigationDirection.First:
                    position = 0;
                    break;
                case NavigationDirection.Last:
                    // Last closes the application instead of moving to the final view, and leaves
                    // _position unchanged.
                    Application.Instance.Exit();
                    return;
                default:
                    // The result must lie inside Views, or the indexer below throws.
                    position = _position + (int)e.Direction;
                    break;
            }
            // otherwise dock control based on view index
            DockView(_views[position]);

            // The position is stored only after docking succeeds, so an exception keeps the
            // previous index.
            _position = position;
        }
        private int _position;

        private void OnConfigure(object sender, ApplicationConfigureEventArgs e)
        {
            // Confirmation is asked only between the first and the last view. With 4 views, only
            // positions 1 and 2 prompt.
            if (_position > 0 && _position < _views.Count - 1)
            {
                if (MessageBox.Show(View, String.Format(Properties.Resources.ConfirmNewConfiguration, e.Device),
                   Application.Instance.Info.Title, MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation)
                   == DialogResult.Cancel)
                    return;
            }


            // The device is replaced before returning to the first view, so that view activates
            // with the new device.
            Application.Configurator.Device = e.Device;
            OnNavigate(this, new NavigationEventArgs(NavigationDirection.First));

        }

        #endregion
    }
}
