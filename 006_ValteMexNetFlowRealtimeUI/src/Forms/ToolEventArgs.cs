/*
 * Event arguments that carry a single tool string, set once in the constructor and exposed
 * read-only.
 */
using System;

namespace ValteMex.NetFlowRealtime.UI.Forms
{
    class ToolEventArgs : EventArgs
    {
        private readonly string _tool;

        public string Tool
        {
            get
            {
                return _tool;
            }
        }

        public ToolEventArgs(string tool)
        {
            _tool = tool;
        }
    }
}
