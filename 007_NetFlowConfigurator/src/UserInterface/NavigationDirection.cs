/*
 * Navigation directions between steps, each with a fixed numeric value.
 */
namespace NetFlowConfigurator.UserInterface
{
    public enum NavigationDirection
    {
        First = -100,
        Back = -1,
        Next = +1,
        Last = 0
    }
}
