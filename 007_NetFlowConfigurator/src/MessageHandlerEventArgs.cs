/*
 * Carries a message text and its MessageType to event handlers; both are fixed at construction and
 * exposed read-only.
 */
using System;

namespace NetFlowConfigurator
{
    public class MessageHandlerEventArgs : EventArgs
    {
        public MessageHandlerEventArgs(string message, MessageType type)
        {
            _message = message;
            _type = type;
        }

        #region Properties
        public string Message
        {
            get { return _message; }
        }

        public MessageType Type
        {
            get { return _type; }
        } 
        #endregion

        #region Fields
        private readonly string _message;
        private readonly MessageType _type; 
        #endregion
    }
}
