/*
 * Puts every address in group 0; Load and Refresh do nothing.
 */
using ValteMex.NetFlow.Processing;

namespace ValteMex.NetFlow.Core
{
	public class IPAddressGroupCollectionStub: IIPAddressGroupCollection
	{
		public int FindGroup(double ipAddress) {
			return 0;
		}
		
		public void Load() { }
		public void Refresh() { }
	}
}
