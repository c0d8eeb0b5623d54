/*
 * Contract for taking the domain part out of a resolved host name.
 */
namespace ValteMex.NetFlow.Processing
{
    internal interface IDNSObjectHelper
    {
        string ParseDomain(string hostName);
    }
}
