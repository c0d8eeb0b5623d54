/*
 * NetFlow versions; EnableNetFlow writes the numeric value as the export version.
 */
namespace ValteMex.NetFlow.Processing
{
    public enum NetFlowVersion
    {
        Version1 = 1,
        Version5 = 5,
        Version9 = 9
    }
}
