/*
 * Severity levels of a message: informational, warning or error.
 */
namespace NetFlowConfigurator
{
    public enum MessageType
    {
        Info,
        Warning,
        Error
    }
}
