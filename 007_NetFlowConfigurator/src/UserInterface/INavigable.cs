/*
 * Contract for a navigation target that can be activated.
 */
namespace NetFlowConfigurator.UserInterface
{
    public interface INavigable
    {
        void Activate();
    }
}
