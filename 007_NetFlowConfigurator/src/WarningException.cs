/*
 * Exception type for warnings, built on SystemException, that carries an integer error code along
 * with the message and an optional inner exception.
 */
using System;
using NetFlowConfigurator.Properties;

namespace NetFlowConfigurator
{
    [Serializable]
    public class WarningException : SystemException
    {
        /// <summary>
        /// Uses code 200 and the ERR_WRN resource text; the other constructors without an explicit
        /// code also use 200.
        /// </summary>
        public WarningException()
            : base(200, Resources.ERR_WRN)
        {
        }

        public WarningException(string message)
            : base(200, message)
        {
        }

        public WarningException(int errorCode, string message)
            : base(errorCode, message)
        {
        }

        public WarningException(string message, System.Exception innerException)
            : base(200, message, innerException)
        {
        }

        public WarningException(int errorCode, string message, System.Exception innerException)
            : base(errorCode, message, innerException)
        {
        }
    }
}
