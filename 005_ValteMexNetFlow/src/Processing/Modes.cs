/*
 * Only whether the ProcessUnManagedNodes key exists under HKLM matters, not its values;
 * ProcessUnmanagedNodes stays false until Refresh runs.
 */
using ValteMex.NetFlow.Core;
using Microsoft.Win32;

namespace ValteMex.NetFlow.Processing
{
	internal static class Modes
	{
		static bool processUnManagedNodes = false;

		public static bool ProcessUnmanagedNodes
		{
			get { return processUnManagedNodes; }
		}

		public static void Refresh() {
			using (RegistryKey key = Registry.LocalMachine.OpenSubKey("Software\\ValteMex.Net\\NetFlowReceiverService\\ProcessUnManagedNodes", false))
			{
				if (null != key)
					processUnManagedNodes = true;
				else
					processUnManagedNodes = false;
			}
		}
	}
}
