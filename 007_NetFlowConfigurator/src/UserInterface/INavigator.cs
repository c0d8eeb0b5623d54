/*
 * Internal contract for objects that raise Navigate events with NavigationEventArgs.
 */
using System;

namespace NetFlowConfigurator.UserInterface
{
    internal interface INavigator
    {
        event EventHandler<NavigationEventArgs> Navigate;
    }
}
