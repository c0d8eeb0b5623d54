/*
 * Bundles what one SNMP operation needs: target address, credentials, query type, a list of MIB
 * objects and a timeout, plus the error code returned for it. MibObject treats the list as a
 * single item, and ErrorMessage turns the numeric error status into a text from SnmpMessages.
 */
using System.Collections.Generic;

namespace NetFlowConfigurator.Data
{
    /// <summary>
    /// Represents a single unit of an SNMP request made to a network device
    /// </summary>
    public class SnmpRequest
    {
        #region Constructors
        /// <summary>
        /// Starts the list with the given object, whereas the address-only constructors leave it
        /// empty.
        /// </summary>
        public SnmpRequest(string deviceAddress, ISnmpCredentials credentials, MibObject mibObject,
                    QueryType queryType, int errorCode)
        {
            this.deviceAddress = deviceAddress;
            this.credentials = credentials;
            this.queryType = queryType;
            this.mibObjects.Add(mibObject);
            this.errorCode = errorCode;
        }

        /// <summary>
        /// Copies only the first MIB object and reuses the same object and credentials references;
        /// Timeout is not copied, so the copy starts at 6000.
        /// </summary>
        public SnmpRequest(SnmpRequest request)
            : this(request.DeviceAddress, request.Credentials, request.MibObject,
                    request.queryType, request.errorCode)
        { }

        public SnmpRequest(string deviceAddress, ISnmpCredentials credentials)
        {
            this.deviceAddress = deviceAddress;
            this.credentials = credentials;
        }

        /// <summary>
        /// Credentials stay null until assigned.
        /// </summary>
        public SnmpRequest(string deviceAddress)
            : this(deviceAddress, null)
        { } 
        #endregion

        #region Properties
        public ISnmpCredentials Credentials
        {
            get { return credentials; }
            set { credentials = value; }
        }

        public string DeviceAddress
        {
            get { return deviceAddress; }
            set { deviceAddress = value; }
        }

        public QueryType QueryType
        {
            get { return queryType; }
            set { queryType = value; }
        }

        /// <summary>
        /// Error code returned as a result of an request
        /// </summary>
        public int ErrorCode
        {
            get { return errorCode; }
            set { errorCode = value; }
        }
        public int Timeout
        {
            get { return timeout; }
            set { timeout = value; }
        }
        public List<MibObject> MibObjects
        {
            // Getter only; callers add or remove objects on the returned list directly.
            get { return mibObjects; }
        }

        public MibObject MibObject
        {
            // Reads the first entry; on an empty list, as after the address-only constructors, the
            // List indexer throws ArgumentOutOfRangeException.
            get { return mibObjects[0]; }
            set 
            {
                // Replaces the whole list with this one value, so several objects collapse to one.
                if (mibObjects.Count > 0)
                    mibObjects.Clear();
                mibObjects.Add(value); 
            }
        }

        public string ErrorMessage
        {
            get
            {
                // errorCode 2 gives SnmpMessages.NoSuchName; 0, which has no ResponseCode member,
                // and any value above 18 give an empty string.
                switch (errorCode)
                {
                    case (int)ResponseCode.rspTooBig:
                        return SnmpMessages.TooBig;
                    case (int)ResponseCode.rspNoSuchName:
                        return SnmpMessages.NoSuchName;
                    case (int)ResponseCode.rspBadValue:
                        return SnmpMessages.BadValue;
                    case (int)ResponseCode.rspReadOnly:
                        return SnmpMessages.ReadOnly;
                    case (int)ResponseCode.rspGenericError:
                        return SnmpMessages.GeneralError;
                    case (int)ResponseCode.rspNoAccess:
                        return SnmpMessages.NoAccess;
                    case (int)ResponseCode.rspWrongType:
                        return SnmpMessages.WrongType;
                    case (int)ResponseCode.rspWrongLength:
                        return SnmpMessages.WrongLength;
                    case (int)ResponseCode.rspWrongEncoding:
                        return SnmpMessages.WrongEncoding;
                    case (int)ResponseCode.rspWrongValue:
                        return SnmpMessages.WrongValue;
                    case (int)ResponseCode.rspNoCreation:
                        return SnmpMessages.NoCreation;
                    case (int)ResponseCode.rspInconsistentValue:
                        return SnmpMessages.InconsistentValue;
                    case (int)ResponseCode.rspResourceUnavailable:
                        return SnmpMessages.ResourceUnavailable;
                    case (int)ResponseCode.rspCommitFailed:
                        return SnmpMessages.CommitFailed;
                    case (int)ResponseCode.rspUndoFailed:
                        return SnmpMessages.UndoFailed;
                    case (int)ResponseCode.rspAuthorizationError:
                        return SnmpMessages.AuthorizationError;
                    case (int)ResponseCode.rspNotWritable:
                        return SnmpMessages.NotWritable;
                    case (int)ResponseCode.rspInconsistentName:
                        return SnmpMessages.InconsistentName;
                default:
                    return string.Empty;
                }
            }
        } 
        #endregion

        #region Types
        /// <summary>
        /// SNMP error status values reported by the device
        /// </summary>
        private enum ResponseCode
        {
            rspTooBig = 1,
            rspNoSuchName = 2,
            rspBadValue = 3,
            rspReadOnly = 4,
            rspGenericError = 5,
            rspNoAccess = 6,
            rspWrongType = 7,
            rspWrongLength = 8,
            rspWrongEncoding = 9,
            rspWrongValue = 10,
            rspNoCreation = 11,
            rspInconsistentValue = 12,
            rspResourceUnavailable = 13,
            rspCommitFailed = 14,
            rspUndoFailed = 15,
            rspAuthorizationError = 16,
            rspNotWritable = 17,
            rspInconsistentName = 18
        }
        #endregion

        #region Fields
        private string deviceAddress;
        private ISnmpCredentials credentials;
        private List<MibObject> mibObjects = new List<MibObject>();
        private QueryType queryType;
        private int errorCode;
        /// <summary>
        /// Default for every new request, copies included.
        /// </summary>
        private int timeout = 6000; 
        #endregion
    }
}
