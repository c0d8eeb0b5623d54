// Stand-in for ValteMex.Common.IO.PathHelper (the maker's common library): checks of file paths
// typed by the user.
using System;
using System.IO;

namespace ValteMex.Common.IO
{
    public static class PathHelper
    {
        /// <summary>
        /// True for a full (rooted) path to a file: not empty, no characters the file system
        /// refuses in the folder or the file name, and a file name after the last separator.
        /// The file and its folder need not exist.
        /// </summary>
        public static bool IsValidPath(string path)
        {
            if (string.IsNullOrWhiteSpace(path))
            {
                return false;
            }
            if (path.IndexOfAny(Path.GetInvalidPathChars()) >= 0)
            {
                return false;
            }
            try
            {
                if (!Path.IsPathRooted(path))
                {
                    return false;
                }
                string fileName = Path.GetFileName(path);
                if (string.IsNullOrWhiteSpace(fileName) || fileName.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0)
                {
                    return false;
                }
                Path.GetFullPath(path);
            }
            catch (Exception ex) when (ex is ArgumentException || ex is NotSupportedException || ex is PathTooLongException)
            {
                return false;
            }
            return true;
        }
    }
}
