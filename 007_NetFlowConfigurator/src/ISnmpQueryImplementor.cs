/*
 * Contract for running one SnmpRequest, with a bool as its result.
 */
using NetFlowConfigurator.Data;

namespace NetFlowConfigurator
{
    public interface ISnmpQueryImplementor
    {
        bool Query(SnmpRequest request);
    }
}
