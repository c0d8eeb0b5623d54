using System;
using System.IO;
using System.Reflection;

namespace ValteMex.NetFlow.Processing
{
	internal static class FileLocator
	{
		/// <summary>
		/// Returns the given path if it contains a folder, otherwise looks the file up
		/// in the folder of the executing assembly and in its parent folder
		/// </summary>
		/// <param name="fileName"></param>
		/// <returns></returns>
		public static string CheckFilePath(string fileName)
		{
			if (fileName == null)
				throw new ArgumentNullException("fileName");
			if (fileName.Length == 0)
				throw new ArgumentException("file name is empty", "fileName");

			// A path containing a backslash is used as given and must exist. A path with only
			// forward slashes is searched for like a bare name.
			if (fileName.Contains("\\"))
			{
				if (!File.Exists(fileName))
					throw new ApplicationException("file not found");
				return fileName;
			}

			string directory = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
			// Two levels are searched: the executing assembly's folder, then its parent. For
			// C:\App\bin that is C:\App\bin\name, then C:\App\name.
			for (int level = 0; level < 2; level++)
			{
				if (File.Exists(Path.Combine(directory, fileName)))
					return Path.Combine(directory, fileName);
				directory = directory.Substring(0, directory.LastIndexOf("\\"));
			}
			throw new ApplicationException("file not found");
		}
	}
}
