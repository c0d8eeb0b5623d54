/*
 * Runs one SNMP Get, GetNext or Set for an SnmpRequest and writes the result or an error code back
 * into that request. Query picks a version-specific protocol through InitializeProtocol, builds a
 * fresh PDU with GetPdu on each attempt and retries transactions that throw SnmpException. It then
 * reads the reply's error status and first variable. Request IDs come from a counter shared by all
 * instances.
 */
using System;
using System.Net;
using System.Threading;
using NetFlowConfigurator.Data;
using NetToolWorks.Snmp;
using ValteMex.Logging;

namespace NetFlowConfigurator
{
    public class SnmpNetToolsExecutor : ISnmpQueryImplementor
    {
        /// <summary>
        /// Total number of transaction attempts, the first one included.
        /// </summary>
        private const int TimeOutRetries = 3;

        /// <summary>
        /// Returns true on success. On false the reason is in request.ErrorCode, either the
        /// device's ErrorStatus or SNMP.UnexpectedError. Exceptions other than SnmpException,
        /// including those GetPdu throws for unsupported or unparsable values, are not caught here.
        /// </summary>
        public bool Query(SnmpRequest request)
        {
            var protocol = InitializeProtocol(request);
            // A nonzero ErrorCode after protocol setup means setup failed, so the query is never
            // sent.
            if (request.ErrorCode != 0)
                return false;

            var query = new SnmpQuery();
            query.Timeout = request.Timeout;

            // Trace: the counter starts at 1. After a first failure it is 2 and a second attempt
            // runs, after a second failure it is 3 and a third runs, and after a third failure 4
            // exceeds TimeOutRetries, so exactly three attempts are made.
            var retryCounter = 1;

            while (true)
            {
                try
                {
                    // The PDU is rebuilt inside the loop, so every retry carries a new request ID.
                    protocol.PDU = GetPdu(request);
                    protocol = query.Transaction(request.DeviceAddress, protocol);
                    break;
                }
                catch (SnmpException e)
                {
                    retryCounter++;
                    if (retryCounter <= TimeOutRetries)
                        continue;
                    // Only the last failure is logged, and UnexpectedError marks a local failure as
                    // opposed to a device ErrorStatus.
                    _log.Error("SNMP query threw exception", e);
                    request.ErrorCode = SNMP.UnexpectedError;
                    return false;
                }
            }

            // A reply PDU that is not a CommonPduBase counts as success, and nothing is copied
            // into the request.
            var result = protocol.PDU as CommonPduBase;
            if (result == null)
                return true;
            if (result.ErrorStatus != 0)
            {
                request.ErrorCode = (int) result.ErrorStatus;
                return false;
            }
            // Set replies need nothing read beyond the error status, so they fall through to
            // success.
            switch (request.QueryType)
            {
                case QueryType.Get:
                    // A Get reply with no variables, whose first value is null, or whose OID differs
                    // from the one asked for, is treated as a failure.
                    if (result.Variables.Count == 0 || result.Variables[0].Value == null ||
                        request.MibObject.OID != result.Variables[0].ObjectIdentifier)
                    {
                        request.ErrorCode = SNMP.UnexpectedError;
                        return false;
                    }
                    request.MibObject.Value = result.Variables[0].Value.ToString();
                    request.MibObject.Type = (MibObjectType)result.Variables[0].Type;
                    break;
                // GetNext moves the request's MibObject to the OID the device returned, so
                // repeated calls step forward through the MIB; an empty variable list sets Value
                // to null.
                case QueryType.GetNext:
                    if (result.Variables.Count > 0)
                    {
                        request.MibObject.OID  = result.Variables[0].ObjectIdentifier;
                        request.MibObject.Type = (MibObjectType)result.Variables[0].Type;
                        request.MibObject.Value= result.Variables[0].Value.ToString();
                    }
                    else
                    {
                        request.MibObject.Value = null;
                    }
                    break;
            }
            return true;
        }

        /// <summary>
        /// For Set, every entry of request.MibObjects is sent with its value parsed from text for
        /// its declared type. Get, GetNext and any other query type send only the single
        /// MibObject's OID. Example: an Integer value "42" becomes the int 42, while a Counter32
        /// value "-1" makes UInt32.Parse throw.
        /// </summary>
        private static PduBase GetPdu(SnmpRequest request)
        {
            CommonPduBase result;
            object tmp;
            switch (request.QueryType)
            {
                case QueryType.Set:
                    result = new SetPdu();
                    foreach (var variable in request.MibObjects)
                    {
                        switch (variable.Type)
                        {
                            case MibObjectType.ObjectIdentifier:
                            case MibObjectType.IPAddress:
                            case MibObjectType.Opaque:
                            case MibObjectType.NSAP:
                                throw new ArgumentException("MIB type not handled");
                            case MibObjectType.Counter64:
                                tmp = long.Parse(variable.Value);
                                break;
                            case MibObjectType.Integer:
                                tmp = Int32.Parse(variable.Value);
                                break;
                            case MibObjectType.OctetString:
                                tmp = variable.Value;
                                break;

                            case MibObjectType.Counter32:
                            case MibObjectType.Gauge32:
                            case MibObjectType.TimerTicks:
                            case MibObjectType.UnsignedInteger:
                                tmp = UInt32.Parse(variable.Value);
                                break;

                            default:
                                throw new ArgumentOutOfRangeException();
                        }
                        // The cast relies on MibObjectType and SnmpType sharing numeric values.
                        result.Variables.Add(new SnmpVariable(variable.OID, tmp, (SnmpType)variable.Type));
                    }
                    break;
                case QueryType.GetNext:
                    result = new GetNextPdu();
                    result.Variables.Add(new SnmpVariable(request.MibObject.OID));
                    break;
                case QueryType.Get:
                default:
                    result = new GetPdu();
                    result.Variables.Add(new SnmpVariable(request.MibObject.OID));
                    break;
            }
            result.RequestID = GetRequestID();

            return result;
        }

        private static int _requestCounter = 0;

        /// <summary>
        /// Interlocked.Increment keeps IDs unique across threads; the first ID is 1.
        /// </summary>
        public static int GetRequestID()
        {
            return Interlocked.Increment(ref _requestCounter);
        }

        private readonly Snmp2Helper snmp2Helper = new Snmp2Helper();
        private readonly Snmp3Helper snmp3Helper = new Snmp3Helper();

        /// <summary>
        /// Only SNMPv2 and SNMPv3 credentials are handled; any other version throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public SnmpProtocolBase InitializeProtocol(SnmpRequest request)
        {
            switch (request.Credentials.Version)
            {
                case SNMPVersion.SNMPv2:
                    return snmp2Helper.InitializeProtocol(request);
                case SNMPVersion.SNMPv3:
                    return snmp3Helper.InitializeProtocol(request);
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        private static readonly Log _log = new Log();
    }
}
