/*
 * Event data that holds the current column labels, read-only, and a list that starts empty for
 * handlers to add new labels to.
 */
using System;
using System.Collections.Generic;

namespace ControlTraffic
{
	public class GetColumnLabelsEventArgs : EventArgs
	{
		private string[] _currentLabels;

		public string[] CurrentLabels { get { return _currentLabels; }	}

		private List<String> _newLabels = new List<string>();

		public List<String> NewLabels { get { return _newLabels; } }

		internal GetColumnLabelsEventArgs(string[] currentLabels)
		{
			_currentLabels = currentLabels;
		}
	} 
}
