/*
 * Carries application errors with a numeric code into the base exception type; constructors that
 * take no code use 200, and the parameterless one also takes its message from the ERR_APP
 * resource.
 */
using System;

using NetFlowConfigurator.Properties;

namespace NetFlowConfigurator
{
    [Serializable]
    public class ApplicationException : SystemException
    {
        public ApplicationException()
            : base(200, Resources.ERR_APP) {
        }

        public ApplicationException(string message)
            : base(200, message) {
        }

        public ApplicationException(int errorCode, string message)
            : base(errorCode, message) {
        }

        public ApplicationException(string message, Exception innerException)
            : base(200, message, innerException) {
        }

        public ApplicationException(int errorCode, string message, Exception innerException)
            : base(errorCode, message, innerException) {
        }
    }
}
