// Stands in for: SNMPV7Lib, the COM SNMP library that 006 (TrafficMonitor/SNMPAssistant.cs and the
// SNMPCredentialsV1/V2/V3 classes) calls through its interop assembly. The same interface and
// coclass shapes (SNMPClass, SNMPRequestClass, OID, the V3 session handle, the SW* enums), doing
// real SNMP v1/v2c/v3 over UDP through the engine in ../Engine.
//
// A query of type SWQTGET asks for every OID of the request; SWQTWALK takes one walk step: the
// response holds, for each requested OID, the next OID of the agent's MIB and its value, so a
// caller walks a table by querying again from the OID it got. Query returns true when the agent
// answered without error. The response always lists one OID per requested OID (empty values when
// there is no answer). ErrorNumber is the agent's SNMP error status, 2 (noSuchName) when a value is
// missing (noSuchObject, noSuchInstance, endOfMibView), ErrorTimeout when no answer came and
// ErrorFailure for any other failure (unknown host, SNMPv3 security report, undecodable answer); 0
// after Cancel.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Snmp.Engine;

namespace SNMPV7Lib
{
    /// <summary>Value types of an OID entry (the ASN.1 tags).</summary>
    public enum _VAL_TYPES
    {
        ASN_INTEGER = 0x02,
        ASN_OCTET_STR = 0x04,
    }

    public enum SWQueryTypeEnum
    {
        SWQTGET = 0,
        SWQTWALK = 1,
    }

    public enum SWAuthEnum
    {
        SW_AUTH_PROTOCOL_NONE = 0,
        SW_AUTH_PROTOCOL_HMACMD5 = 1,
        SW_AUTH_PROTOCOL_HMACSHA = 2,
    }

    public enum SWPrivEnum
    {
        SW_PRIV_PROTOCOL_NONE = 0,
        SW_PRIV_PROTOCOL_DES = 1,
        SW_PRIV_PROTOCOL_AES = 2,
    }

    /// <summary>One OID of a request or response with its value as text.</summary>
    public interface OID
    {
        string OID { get; set; }
        string Value { get; set; }
    }

    public class OIDClass : OID
    {
        public string OID { get; set; }
        public string Value { get; set; }
        public _VAL_TYPES ValueType { get; set; }
    }

    /// <summary>The OID list of a request or response (COM collection, zero-based).</summary>
    public interface OIDs
    {
        int Count { get; }
        OID get_Item(int index);
        void Add(string oid, string value, _VAL_TYPES valueType);
        void Clear();
    }

    public class OIDsClass : OIDs
    {
        private readonly List<OIDClass> _items = new List<OIDClass>();

        public int Count => _items.Count;

        public OID get_Item(int index) => _items[index];

        public void Add(string oid, string value, _VAL_TYPES valueType)
        {
            _items.Add(new OIDClass { OID = oid, Value = value ?? string.Empty, ValueType = valueType });
        }

        public void Clear() => _items.Clear();

        internal IEnumerable<OIDClass> Items => _items;
    }

    /// <summary>The SNMPv3 (USM) settings of a request, reached through SNMPRequest.SessionHandle.</summary>
    public interface IV3SessionHandle
    {
        string Username { get; set; }
        string ContextName { get; set; }
        string AuthPassword { get; set; }
        SWAuthEnum AuthType { get; set; }
        /// <summary>Kept with the handle; the engine derives the keys from the passwords.</summary>
        string AuthKey { get; set; }
        string PrivacyPassword { get; set; }
        SWPrivEnum PrivacyType { get; set; }
        /// <summary>Kept with the handle; the engine derives the keys from the passwords.</summary>
        string PrivacyKey { get; set; }
    }

    public class V3SessionHandleClass : IV3SessionHandle
    {
        public string Username { get; set; } = string.Empty;
        public string ContextName { get; set; } = string.Empty;
        public string AuthPassword { get; set; } = string.Empty;
        public SWAuthEnum AuthType { get; set; }
        public string AuthKey { get; set; } = string.Empty;
        public string PrivacyPassword { get; set; } = string.Empty;
        public SWPrivEnum PrivacyType { get; set; }
        public string PrivacyKey { get; set; } = string.Empty;

        internal V3SessionHandleClass Copy() => (V3SessionHandleClass)MemberwiseClone();
    }

    public interface SNMPRequest
    {
        /// <summary>1, 2 (v2c) or 3.</summary>
        int SNMPVersion { get; set; }
        string Community { get; set; }
        /// <summary>An IV3SessionHandle, used when SNMPVersion is 3.</summary>
        object SessionHandle { get; }
        /// <summary>The agent: "host", "a.b.c.d" or "host:port" (port 161 by default).</summary>
        string IPAddress { get; set; }
        /// <summary>Kept with the request; each query runs on its own worker either way.</summary>
        bool Multithreaded { get; set; }
        SWQueryTypeEnum QueryType { get; set; }
        OIDs OIDs { get; }
        /// <summary>A copy of the request, its OID list and session handle.</summary>
        SNMPRequest Clone { get; }
    }

    public class SNMPRequestClass : SNMPRequest
    {
        private readonly OIDsClass _oids = new OIDsClass();
        private V3SessionHandleClass _session = new V3SessionHandleClass();

        public int SNMPVersion { get; set; } = 1;
        public string Community { get; set; } = "public";
        public object SessionHandle => _session;
        public string IPAddress { get; set; }
        public bool Multithreaded { get; set; }
        public SWQueryTypeEnum QueryType { get; set; } = SWQueryTypeEnum.SWQTGET;
        public OIDs OIDs => _oids;

        public SNMPRequest Clone
        {
            get
            {
                var copy = new SNMPRequestClass
                {
                    SNMPVersion = SNMPVersion,
                    Community = Community,
                    IPAddress = IPAddress,
                    Multithreaded = Multithreaded,
                    QueryType = QueryType,
                    _session = _session.Copy(),
                };
                foreach (OIDClass oid in _oids.Items)
                {
                    copy._oids.Add(oid.OID, oid.Value, oid.ValueType);
                }
                return copy;
            }
        }
    }

    public interface SNMPResponse
    {
        OIDs OIDs { get; }
        int ErrorNumber { get; }
        string ErrorDescription { get; }
        string IPAddress { get; }
    }

    public class SNMPResponseClass : SNMPResponse
    {
        internal SNMPResponseClass(string ipAddress)
        {
            IPAddress = ipAddress;
        }

        public OIDs OIDs { get; } = new OIDsClass();
        public int ErrorNumber { get; internal set; }
        public string ErrorDescription { get; internal set; } = string.Empty;
        public string IPAddress { get; }
    }

    public interface SNMP
    {
        string RegString { get; set; }
        SNMPResponse Response { get; }
        bool Query(SNMPRequest request, bool asynchronous);
        void Cancel();
    }

    public class SNMPClass : SNMP
    {
        /// <summary>No answer from the agent.</summary>
        public const int ErrorTimeout = -1;
        /// <summary>Any other failure: unknown host, SNMPv3 report, undecodable answer.</summary>
        public const int ErrorFailure = -2;
        private const int NoSuchName = 2;

        private readonly object _lock = new object();
        private ManualResetEventSlim _cancel = new ManualResetEventSlim(false);

        /// <summary>The registration value the library expects; kept, not checked.</summary>
        public string RegString { get; set; }

        /// <summary>The answer to the last query.</summary>
        public SNMPResponse Response { get; private set; } = new SNMPResponseClass(string.Empty);

        /// <summary>
        /// Sends the request and waits for the answer (asynchronous queries are not offered by this
        /// stand-in). Cancel from another thread ends the wait: the query then returns false.
        /// </summary>
        public bool Query(SNMPRequest request, bool asynchronous)
        {
            if (asynchronous)
            {
                throw new NotSupportedException("Only synchronous queries are supported");
            }
            ManualResetEventSlim cancel;
            lock (_lock)
            {
                _cancel = new ManualResetEventSlim(false);
                cancel = _cancel;
            }

            var response = new SNMPResponseClass(request.IPAddress);
            var requested = Enumerable.Range(0, request.OIDs.Count).Select(i => Normalize(request.OIDs.get_Item(i).OID)).ToArray();
            var work = Task.Run(() => Send(request, requested));
            int done = WaitHandle.WaitAny(new[] { ((IAsyncResult)work).AsyncWaitHandle, cancel.WaitHandle });
            bool ok = false;
            if (done == 1)
            {
                response.ErrorDescription = "Cancelled";
                foreach (string oid in requested)
                {
                    response.OIDs.Add(oid, string.Empty, _VAL_TYPES.ASN_OCTET_STR);
                }
            }
            else
            {
                ok = Fill(response, requested, work);
            }
            Response = response;
            return ok;
        }

        /// <summary>Ends the wait of a running query.</summary>
        public void Cancel()
        {
            lock (_lock)
            {
                _cancel.Set();
            }
        }

        private static string Normalize(string oid) => Ber.NormalizeOid(oid).TrimEnd('.');

        private static Pdu Send(SNMPRequest request, string[] oids)
        {
            SnmpClient client = CreateClient(request);
            return request.QueryType == SWQueryTypeEnum.SWQTWALK ? client.GetNext(oids) : client.Get(oids);
        }

        private static SnmpClient CreateClient(SNMPRequest request)
        {
            var endPoint = SnmpClient.ParseEndPoint(request.IPAddress);
            switch (request.SNMPVersion)
            {
                case 1:
                    return new SnmpClient(endPoint, SnmpVersionCode.V1, request.Community);
                case 2:
                    return new SnmpClient(endPoint, SnmpVersionCode.V2c, request.Community);
                case 3:
                    var session = (IV3SessionHandle)request.SessionHandle;
                    var user = new UsmUser(session.Username, ToEngine(session.AuthType), session.AuthPassword,
                        ToEngine(session.PrivacyType), session.PrivacyPassword);
                    return new SnmpClient(endPoint, user) { ContextName = session.ContextName ?? string.Empty };
                default:
                    throw new ArgumentOutOfRangeException(nameof(request), "SNMP version " + request.SNMPVersion + " is not supported");
            }
        }

        private static AuthProtocol ToEngine(SWAuthEnum auth)
        {
            switch (auth)
            {
                case SWAuthEnum.SW_AUTH_PROTOCOL_HMACMD5: return AuthProtocol.MD5;
                case SWAuthEnum.SW_AUTH_PROTOCOL_HMACSHA: return AuthProtocol.SHA1;
                default: return AuthProtocol.None;
            }
        }

        private static PrivProtocol ToEngine(SWPrivEnum priv)
        {
            switch (priv)
            {
                case SWPrivEnum.SW_PRIV_PROTOCOL_DES: return PrivProtocol.DES;
                case SWPrivEnum.SW_PRIV_PROTOCOL_AES: return PrivProtocol.AES128;
                default: return PrivProtocol.None;
            }
        }

        /// <summary>Copies the answer (or the failure) of the finished query into the response.</summary>
        private static bool Fill(SNMPResponseClass response, string[] requested, Task<Pdu> work)
        {
            Exception failure = work.Exception?.GetBaseException();
            if (failure != null)
            {
                response.ErrorNumber = failure is SnmpTimeoutException ? ErrorTimeout : ErrorFailure;
                response.ErrorDescription = failure.Message;
                foreach (string oid in requested)
                {
                    response.OIDs.Add(oid, string.Empty, _VAL_TYPES.ASN_OCTET_STR);
                }
                return false;
            }

            Pdu pdu = work.Result;
            response.ErrorNumber = pdu.ErrorStatus;
            if (pdu.ErrorStatus != 0)
            {
                response.ErrorDescription = "SNMP error status " + pdu.ErrorStatus + " at index " + pdu.ErrorIndex;
            }
            for (int i = 0; i < requested.Length; i++)
            {
                VarBind vb = i < pdu.VarBinds.Count ? pdu.VarBinds[i] : null;
                if (vb == null || vb.IsException)
                {
                    response.OIDs.Add(vb?.Oid ?? requested[i], string.Empty, _VAL_TYPES.ASN_OCTET_STR);
                    if (response.ErrorNumber == 0)
                    {
                        response.ErrorNumber = NoSuchName;
                        response.ErrorDescription = (vb == null ? "No value" : vb.Type.ToString()) + " for " + requested[i];
                    }
                    continue;
                }
                var type = vb.Type == VarType.Integer ? _VAL_TYPES.ASN_INTEGER : _VAL_TYPES.ASN_OCTET_STR;
                response.OIDs.Add(vb.Oid, vb.ValueText ?? string.Empty, type);
            }
            return response.ErrorNumber == 0;
        }
    }
}
