/*
 * Base user control for views in a navigated sequence. The navigator activates a view through the
 * explicit INavigable.Activate, which calls the overridable OnActivate, and a view asks to move
 * elsewhere by raising Navigate through OnNavigate. SetError marks a control with the view's
 * ErrorProvider and focuses it.
 */
using System.ComponentModel;
using System.Windows.Forms;
using ValteMex.Logging;

namespace NetFlowConfigurator.UserInterface.Views
{
    using System;

    public class BaseNavigableView : UserControl, INavigable, INavigator
    {
        private IContainer components;
        private ErrorProvider errorProvider1;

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
            this.components = new System.ComponentModel.Container();
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            this.SuspendLayout();
            // 
            // errorProvider1
            // 
            this.errorProvider1.ContainerControl = this;
            // 
            // BaseNavigableView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "BaseNavigableView";
            this.Size = new System.Drawing.Size(427, 416);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            this.ResumeLayout(false);

        }

        public BaseNavigableView()
        {
            InitializeComponent();
        }

        #region INavigable Members

        /// <summary>
        /// Explicit implementation, so it is reached only through INavigable; subclasses override
        /// OnActivate instead.
        /// </summary>
        void INavigable.Activate()
        {
            OnActivate(EventArgs.Empty);
        }

        protected virtual void OnActivate(EventArgs e)
        {}

        #endregion

        #region INavigator Members

        public event EventHandler<NavigationEventArgs> Navigate;

        protected virtual void OnNavigate(NavigationEventArgs e)
        {
            if (Navigate != null) Navigate(this, e);
        }

        #endregion

        /// <summary>
        /// An empty message clears the mark, as ErrorProvider does, but the control is still
        /// selected.
        /// </summary>
        protected void SetError(Control control, string errormsg)
        {
            errorProvider1.SetError(control, errormsg);
            control.Select();
        }
    }
}
