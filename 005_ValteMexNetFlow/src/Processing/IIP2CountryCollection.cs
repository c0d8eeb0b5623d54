/*
 * Country lookup by numeric address, reloaded from an IIP2CountryReader by Refresh.
 */
namespace ValteMex.NetFlow.Processing
{
    internal interface IIP2CountryCollection
    {
        IP2Country GetCountry(double ipAddressSort);
        void Refresh(IIP2CountryReader reader);
    }
}
