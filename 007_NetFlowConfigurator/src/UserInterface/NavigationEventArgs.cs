/*
 * Event data naming the direction of a navigation request; MainController.OnNavigate maps First to
 * the first view, Last to application exit, and any other direction to an offset added to the
 * current position.
 */
using System;

namespace NetFlowConfigurator.UserInterface
{
    /// <summary>
    /// Provides data for the <see cref="INavigator.Navigate"/> event
    /// </summary>
    public class NavigationEventArgs : EventArgs
    {
        #region Constructors
        public NavigationEventArgs(NavigationDirection direction)
        {
            this.direction = direction;
        } 
        #endregion

        #region Properties
        public NavigationDirection Direction
        {
            get { return direction; }
            set { direction = value; }
        } 
        #endregion

        #region Fields
        private NavigationDirection direction;
        #endregion
    }
}
