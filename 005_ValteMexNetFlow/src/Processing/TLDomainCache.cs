/*
 * Keeps top-level domain strings paired with integer offsets, loads them from the TLDomain file,
 * and finds them by binary search. Refresh rereads the file only when its write time is newer. The
 * reload builds new collections and swaps both in under the lock that TryFind uses.
 */
using System;
using System.Collections.Generic;
using ValteMex.Logging;
using System.IO;

namespace ValteMex.NetFlow.Processing
{
    internal class TLDomainCache : ITLDomainCache
    {
        #region Variables

        private static readonly Log log = new Log();

        private DateTime tlDomainFileDatetime = DateTime.MinValue;
        private object tlDomainLock = new object();

        private List<string> tldcList = new List<string>();
        private Dictionary<string, int> tlDomainCList = new Dictionary<string, int>();


        #endregion

        #region ITLDomainCache Members

        /// <summary>
        /// Try to find a given string instance and return the 
        /// position. Returns a negative number if not found.
        /// </summary>
        public int TryFind(string str, out string tldStr, out int offset)
        {
            if (str == null)
                throw new ArgumentNullException("str");

            int strIndex;

            lock (tlDomainLock)
            {
                // BinarySearch is correct only if the file's lines are sorted under the default
                // string comparer. Entries are stored lowercase, so mixed-case input won't match.
                // A negative result is the complement of the insertion point.
                strIndex = tldcList.BinarySearch(str);

                if (strIndex >= 0)
                {
                    tldStr = tldcList[strIndex];
                    offset = tlDomainCList[tldStr];
                }
                else
                {
                    tldStr = string.Empty;
                    offset = 0;
                }
            }

            return strIndex;
        }


        #endregion

        #region ServiceCache Methods

        /// <summary>
        /// Reloads the cache from the TLDomain file when the file has changed.
        /// </summary>
        public void Refresh()
        {
            using (log.Block("Refresh"))
            {
                string filePath = FileLocator.CheckFilePath(Settings.TLDomainFileName);

                if (File.GetLastWriteTime(filePath) > tlDomainFileDatetime)
                {
                    ReadTLDomainFile(filePath);
                    // The stamp is set only after a read succeeds, so a read that throws is
                    // retried on the next Refresh.
                    tlDomainFileDatetime = File.GetLastWriteTime(filePath);
                }
            }
        }

        private void ReadTLDomainFile(string fileName)
        {
            using (StreamReader sr = new StreamReader(fileName))
            {
                List<string> newtldcList = new List<string>();
                Dictionary<string, int> newtlDomainCList = new Dictionary<string, int>();

                string str;
                while ((str = sr.ReadLine()) != null)
                {
                    if (str.IndexOf(',') > 0)
                    {
                        // Splitting into at most three parts keeps any further commas in the last
                        // field. A line with a single comma gives two parts and is skipped.
                        string[] ts = str.Split(new char[] { ',' }, 3);
                        if (ts.Length == 3)
                        {
                            string tld = ts[0].ToLower();
                            // Non-numeric text, values outside the Int16 range, or a repeated
                            // domain (Dictionary.Add) throw here. Any of these aborts the reload
                            // before the swap, leaving the old cache in place.
                            int offset = Convert.ToInt16(ts[1]);

                            newtldcList.Add(tld);
                            newtlDomainCList.Add(tld, offset);     
                        }
                    }
                }

                lock (tlDomainLock)
                {
                    tldcList.Clear();
                    tlDomainCList.Clear();

                    tldcList = newtldcList;
                    tlDomainCList = newtlDomainCList;
                }
            }
        }
        #endregion
    }
}
