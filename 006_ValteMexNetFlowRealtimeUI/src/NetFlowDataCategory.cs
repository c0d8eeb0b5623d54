/*
 * Enumerates the data categories a view can show, with None as zero.
 */
namespace ValteMex.NetFlowRealtime.UI
{
    public enum NetFlowDataCategory
    {
        None = 0,
        Applications = 1,
        Endpoints = 2,
        Domains = 3,
        Protocols = 4,
        Conversations = 5
    }
}
