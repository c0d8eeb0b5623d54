// Stand-in for ValteMex.Common.SWException: the toolset's general exception.
using System;

namespace ValteMex.Common
{
    [Serializable]
    public class SWException : Exception
    {
        public SWException(string message) : base(message) { }

        public SWException(string message, Exception innerException) : base(message, innerException) { }
    }
}
