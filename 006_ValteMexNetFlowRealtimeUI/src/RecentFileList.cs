/*
 * Keeps recently used paths in most-recent-first order under a size cap, and converts to and from
 * a single semicolon-separated string for storage. Add inserts a path at the front or moves it
 * there, and drops the oldest path when the list is full. Changing MaxEntries trims the tail at
 * once.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace ValteMex.NetFlowRealtime.UI
{
    /// <summary>
    /// Encapsulates a list of recently used file paths.
    /// </summary>
    public class RecentFileList : IEnumerable<String>
    {
        /// <summary>
        /// Cap on the number of entries, 10 unless changed.
        /// </summary>
        private int _macEntries = 10;
        private readonly List<string> _innerList = new List<string>();

        public RecentFileList()
        {
        }

        /// <summary>
        /// Splits on ';' and keeps every piece, so an empty string gives one empty entry and a null
        /// string throws. The cap is not applied here.
        /// </summary>
        public RecentFileList(string paths)
        {
            string[] split = paths.Split(';');
            foreach (var path in split)
            {
                _innerList.Add(path);
            }
        }
        
        public string this[int index]
        {
            get
            {
                return _innerList[index];
            }
        }

        public IEnumerator<string> GetEnumerator()
        {
            return _innerList.GetEnumerator();
        }

        public int Count
        {
            get { return _innerList.Count; } 
        }

        /// <summary>
        /// Setting a different value trims the list immediately through Update. Setting the same
        /// value does nothing.
        /// </summary>
        public int MaxEntries
        {
            get { return _macEntries; }
            set
            {
                if (_macEntries != value)
                {
                    _macEntries = value;
                    Update();
                }
            }
        }

        public void Clear()
        {
            _innerList.Clear();
        }

        public bool ContainsPath(string path)
        {
            return _innerList.Contains(path);
        }

        /// <summary>
        /// Example with a cap of 10 and 10 entries: a new path removes the entry at index 9 and
        /// goes in at index 0. A path already at index 4 moves to index 0 and nothing is removed. A
        /// path already at index 0 leaves the list unchanged.
        /// </summary>
        public void Add(string path)
        {
            int index = _innerList.IndexOf(path);

            if (index < 0)
            {
                // Not in list. Insert at beginning
                if (Count == _macEntries)
                    _innerList.RemoveAt(Count - 1);

                _innerList.Insert(0, path);
            }
            else if (0 != index)
            {
                // Already in list, but not already at beginning
                // Move to beginning
                string pathToMove = _innerList[index];
                _innerList.RemoveAt(index);
                _innerList.Insert(0, pathToMove);
            }
        }

        public void Remove(string filePath)
        {
            _innerList.Remove(filePath);
        }

        /// <summary>
        /// Joins the entries in list order with ';' and no trailing separator, which is the format
        /// the string constructor reads back. An empty list gives an empty string.
        /// </summary>
        public string GetJoinedList()
        {
            StringBuilder sb = new StringBuilder();
            bool first = true;

            foreach (var path in _innerList)
            {
                if (!first)
                    sb.Append(';');
                
                sb.Append(path);
                first = false;
            }

            return sb.ToString();
        }

        #region IEnumerable<string> Members

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        #endregion

        /// <summary>
        /// Example: with 12 entries and a cap of 10, indexes 10 and 11 are removed, which are the
        /// least recently used paths.
        /// </summary>
        private void Update()
        {
            if (_innerList.Count > _macEntries)
            {
                _innerList.RemoveRange(_macEntries, _innerList.Count - _macEntries);
            }
        }
    }
}
