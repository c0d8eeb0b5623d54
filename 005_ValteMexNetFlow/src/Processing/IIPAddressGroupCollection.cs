/*
 * Maps a numeric address to an address group number; also has Load and Refresh.
 */
namespace ValteMex.NetFlow.Processing
{
    public interface IIPAddressGroupCollection
    {
        int FindGroup(double ipAddress);
        void Load();
        void Refresh();
    }
}
