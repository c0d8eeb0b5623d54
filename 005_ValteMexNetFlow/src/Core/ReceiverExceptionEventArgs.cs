/*
 * Event data for a receiver error, holding a message string that is set in the constructor and can
 * only be read afterwards.
 */
using System;

namespace ValteMex.NetFlow.Core
{
    public class ReceiverExceptionEventArgs : EventArgs
    {
        private readonly string _message;

        public ReceiverExceptionEventArgs(string message)
        {
            _message = message;
        }

        public string Message
        {
            get { return _message; }
        }
    }
}
