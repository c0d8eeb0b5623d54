/*
 * Traffic directions for a network interface: none, ingress only, egress only, or both.
 */
namespace NetFlowConfigurator.Data
{
    public enum NetworkInterfaceDirection
    {
        None,
        IngressOnly,
        EgressOnly,
        Both,
    }
}
