// Stands in for: the SNMP transport and message processing inside the SNMP libraries
// NetToolWorks.Snmp (007) and SNMPV7Lib (006): SNMPv1/v2c community messages and SNMPv3 USM
// messages (engine discovery, time sync, authentication, privacy) over UDP, with Get, GetNext,
// GetBulk, Set and walk.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Snmp.Engine
{
    /// <summary>The authoritative engine of an SNMPv3 agent, as found by discovery.</summary>
    public sealed class EngineInfo
    {
        private readonly Stopwatch _since = Stopwatch.StartNew();

        public EngineInfo(byte[] engineId, int boots, int time)
        {
            EngineId = engineId ?? new byte[0];
            Boots = boots;
            Time = time;
        }

        public byte[] EngineId { get; }
        public int Boots { get; }
        /// <summary>Engine time when this was learnt.</summary>
        public int Time { get; }
        /// <summary>Engine time now (learnt time plus the seconds since).</summary>
        public int CurrentTime => Time + (int)_since.Elapsed.TotalSeconds;
    }

    /// <summary>
    /// One agent, one set of credentials. v1/v2c: new SnmpClient(endPoint, version, community);
    /// v3: new SnmpClient(endPoint, user) (discovery runs on first use, or set Engine).
    /// Send and the shortcuts return the response PDU (a non-zero ErrorStatus is the agent's answer,
    /// not an exception); no answer throws SnmpTimeoutException, a USM report SnmpReportException,
    /// an undecodable answer SnmpEngineException.
    /// </summary>
    public sealed class SnmpClient
    {
        public const int DefaultPort = 161;

        private static int _nextId = new Random().Next(1, int.MaxValue / 2);

        public SnmpClient(IPEndPoint endPoint, SnmpVersionCode version, string community)
        {
            if (version == SnmpVersionCode.V3)
                throw new ArgumentException("Use the UsmUser constructor for SNMPv3", nameof(version));
            EndPoint = endPoint;
            Version = version;
            Community = community ?? "";
        }

        public SnmpClient(IPEndPoint endPoint, UsmUser user)
        {
            EndPoint = endPoint;
            Version = SnmpVersionCode.V3;
            User = user ?? throw new ArgumentNullException(nameof(user));
        }

        public IPEndPoint EndPoint { get; }
        public SnmpVersionCode Version { get; }
        public string Community { get; }
        public UsmUser User { get; }

        /// <summary>Milliseconds to wait for each attempt.</summary>
        public int Timeout { get; set; } = 3000;
        /// <summary>Further attempts after the first one times out.</summary>
        public int Retries { get; set; } = 1;
        /// <summary>v3 context name (default empty).</summary>
        public string ContextName { get; set; } = "";
        /// <summary>v3 context engine ID (default: the authoritative engine ID).</summary>
        public byte[] ContextEngineId { get; set; }
        /// <summary>v3 authoritative engine (set by Discover, or given to skip discovery).</summary>
        public EngineInfo Engine { get; set; }

        public static int NextId() => Interlocked.Increment(ref _nextId) & int.MaxValue;

        /// <summary>"host", "a.b.c.d", "host:port", "[v6]:port" or a bare IPv6 address; IPv4 preferred on DNS.</summary>
        public static IPEndPoint ParseEndPoint(string address, int defaultPort = DefaultPort)
        {
            if (string.IsNullOrWhiteSpace(address))
                throw new SnmpEngineException("No agent address given");
            address = address.Trim();
            var port = defaultPort;
            if (IPAddress.TryParse(address, out var literal) && !address.StartsWith("["))
                return new IPEndPoint(literal, port);
            var host = address;
            if (address.StartsWith("["))
            {
                var close = address.IndexOf(']');
                host = address.Substring(1, close - 1);
                if (close + 1 < address.Length && address[close + 1] == ':')
                    port = int.Parse(address.Substring(close + 2));
            }
            else if (address.Count(c => c == ':') == 1)
            {
                var colon = address.IndexOf(':');
                host = address.Substring(0, colon);
                port = int.Parse(address.Substring(colon + 1));
            }
            if (IPAddress.TryParse(host, out literal))
                return new IPEndPoint(literal, port);
            try
            {
                var addresses = Dns.GetHostAddresses(host);
                var chosen = addresses.FirstOrDefault(a => a.AddressFamily == AddressFamily.InterNetwork) ?? addresses.FirstOrDefault();
                if (chosen == null)
                    throw new SnmpEngineException("Unable to resolve " + host);
                return new IPEndPoint(chosen, port);
            }
            catch (SocketException e)
            {
                throw new SnmpEngineException("Unable to resolve " + host, e);
            }
        }

        public Pdu Get(params string[] oids) => Send(new Pdu(PduType.Get, oids.Select(o => new VarBind(o)).ToArray()));

        public Pdu GetNext(params string[] oids) => Send(new Pdu(PduType.GetNext, oids.Select(o => new VarBind(o)).ToArray()));

        public Pdu GetBulk(int nonRepeaters, int maxRepetitions, params string[] oids)
        {
            if (Version == SnmpVersionCode.V1)
                throw new NotSupportedException("GetBulk needs SNMPv2c or v3");
            return Send(new Pdu(PduType.GetBulk, oids.Select(o => new VarBind(o)).ToArray())
            {
                ErrorStatus = nonRepeaters,
                ErrorIndex = maxRepetitions
            });
        }

        public Pdu Set(params VarBind[] varBinds) => Send(new Pdu(PduType.Set, varBinds));

        /// <summary>
        /// GetNext from root while the answers stay under root. Ends at the end of the subtree,
        /// at endOfMibView, or at v1 noSuchName; any other error status throws.
        /// </summary>
        public IList<VarBind> Walk(string root)
        {
            root = Ber.NormalizeOid(root);
            var result = new List<VarBind>();
            var oid = root;
            while (true)
            {
                var response = GetNext(oid);
                if (response.ErrorStatus == 2 && Version == SnmpVersionCode.V1)
                    break;
                if (response.ErrorStatus != 0)
                    throw new SnmpEngineException("Walk of " + root + " failed with error status " + response.ErrorStatus);
                if (response.VarBinds.Count == 0)
                    break;
                var vb = response.VarBinds[0];
                if (vb.IsException || !Ber.IsUnder(root, vb.Oid))
                    break;
                if (Ber.CompareOids(vb.Oid, oid) <= 0)
                    throw new SnmpEngineException("Agent returned OIDs out of order at " + vb.Oid);
                result.Add(vb);
                oid = vb.Oid;
            }
            return result;
        }

        /// <summary>Sends a request PDU (a zero RequestId gets a fresh one) and returns the response PDU.</summary>
        public Pdu Send(Pdu request)
        {
            if (request.RequestId == 0)
                request.RequestId = NextId();
            if (Version != SnmpVersionCode.V3)
                return Exchange(() => EncodeCommunity(request), DecodeCommunity, request.RequestId, out _);

            if (Engine == null)
                Discover();
            for (var resync = 0; ; resync++)
            {
                var msgId = NextId();
                var reply = Exchange(() => EncodeV3(request, msgId, false), DecodeV3, msgId, out var header);
                if (reply.Type != PduType.Report)
                    return reply;
                var oid = reply.VarBinds.Count > 0 ? reply.VarBinds[0].Oid : "";
                var name = ReportName(oid);
                // Out of the time window or a changed engine: learn the engine's values and send again.
                if (resync < 2 && (name == "usmStatsNotInTimeWindows" || name == "usmStatsUnknownEngineIDs") && header.EngineId.Length > 0)
                {
                    Engine = new EngineInfo(header.EngineId, header.Boots, header.Time);
                    continue;
                }
                throw new SnmpReportException(oid, name);
            }
        }

        /// <summary>SNMPv3 engine discovery (RFC 3414 4): learns the agent's engine ID, boots and time.</summary>
        public EngineInfo Discover()
        {
            if (Version != SnmpVersionCode.V3)
                throw new InvalidOperationException("Discovery is SNMPv3 only");
            var msgId = NextId();
            var probe = new Pdu(PduType.Get) { RequestId = NextId() };
            Exchange(() => EncodeV3(probe, msgId, true), DecodeV3, msgId, out var header);
            if (header.EngineId.Length == 0)
                throw new SnmpEngineException("SNMPv3 discovery returned no engine ID");
            Engine = new EngineInfo(header.EngineId, header.Boots, header.Time);
            return Engine;
        }

        public static string ReportName(string oid)
        {
            switch (oid)
            {
                case "1.3.6.1.6.3.15.1.1.1.0": return "usmStatsUnsupportedSecLevels";
                case "1.3.6.1.6.3.15.1.1.2.0": return "usmStatsNotInTimeWindows";
                case "1.3.6.1.6.3.15.1.1.3.0": return "usmStatsUnknownUserNames";
                case "1.3.6.1.6.3.15.1.1.4.0": return "usmStatsUnknownEngineIDs";
                case "1.3.6.1.6.3.15.1.1.5.0": return "usmStatsWrongDigests";
                case "1.3.6.1.6.3.15.1.1.6.0": return "usmStatsDecryptionErrors";
                case "1.3.6.1.6.3.11.2.1.1.0": return "snmpUnknownSecurityModels";
                case "1.3.6.1.6.3.11.2.1.2.0": return "snmpInvalidMsgs";
                case "1.3.6.1.6.3.11.2.1.3.0": return "snmpUnknownPDUHandlers";
                case "1.3.6.1.6.3.12.1.4.0": return "snmpUnavailableContexts";
                case "1.3.6.1.6.3.12.1.5.0": return "snmpUnknownContexts";
                default: return "report";
            }
        }

        // ---- transport -------------------------------------------------------------------------

        private delegate Pdu Decoder(byte[] data, out int id, out V3Header header);

        private Pdu Exchange(Func<byte[]> encode, Decoder decode, int id, out V3Header header)
        {
            SnmpEngineException last = null;
            for (var attempt = 0; attempt <= Math.Max(0, Retries); attempt++)
            {
                var message = encode();
                using (var socket = new Socket(EndPoint.AddressFamily, SocketType.Dgram, ProtocolType.Udp))
                {
                    try
                    {
                        socket.Connect(EndPoint);
                        socket.Send(message);
                    }
                    catch (SocketException e)
                    {
                        throw new SnmpEngineException($"Cannot send to {EndPoint}: {e.Message}", e);
                    }
                    var deadline = Stopwatch.StartNew();
                    var buffer = new byte[65535];
                    while (true)
                    {
                        var remaining = Timeout - (int)deadline.ElapsedMilliseconds;
                        if (remaining <= 0)
                        {
                            last = new SnmpTimeoutException($"No response from {EndPoint} within {Timeout} ms");
                            break;
                        }
                        socket.ReceiveTimeout = remaining;
                        int received;
                        try
                        {
                            received = socket.Receive(buffer);
                        }
                        catch (SocketException e) when (e.SocketErrorCode == SocketError.TimedOut || e.SocketErrorCode == SocketError.WouldBlock)
                        {
                            last = new SnmpTimeoutException($"No response from {EndPoint} within {Timeout} ms");
                            break;
                        }
                        catch (SocketException e)
                        {
                            // ICMP port unreachable and the like: nothing answers there.
                            last = new SnmpTimeoutException($"No SNMP agent at {EndPoint}: {e.Message}");
                            Thread.Sleep(Math.Min(remaining, 100));
                            break;
                        }
                        var data = new byte[received];
                        Buffer.BlockCopy(buffer, 0, data, 0, received);
                        Pdu pdu;
                        int replyId;
                        try
                        {
                            pdu = decode(data, out replyId, out header);
                        }
                        catch (SnmpEngineException e)
                        {
                            last = e;
                            continue;
                        }
                        if (replyId == id)
                            return pdu;
                    }
                }
            }
            throw last ?? new SnmpTimeoutException($"No response from {EndPoint}");
        }

        // ---- v1/v2c ----------------------------------------------------------------------------

        private byte[] EncodeCommunity(Pdu pdu) =>
            Ber.Tlv(Ber.Sequence, Ber.Concat(
                Ber.Integer((int)Version),
                Ber.Octets(Encoding.UTF8.GetBytes(Community)),
                Ber.EncodePdu(pdu)));

        private Pdu DecodeCommunity(byte[] data, out int id, out V3Header header)
        {
            header = null;
            var message = new BerReader(data).ReadConstructed(Ber.Sequence);
            if (message.ReadInteger() != (int)Version)
                throw new SnmpEngineException("Response has another SNMP version");
            message.ReadOctets();
            var pdu = message.ReadPdu();
            id = pdu.RequestId;
            return pdu;
        }

        // ---- v3 --------------------------------------------------------------------------------

        private sealed class V3Header
        {
            public byte[] EngineId;
            public int Boots;
            public int Time;
        }

        private byte[] EncodeV3(Pdu pdu, int msgId, bool discovery)
        {
            var auth = discovery ? AuthProtocol.None : User.Auth;
            var priv = discovery ? PrivProtocol.None : User.Priv;
            var engineId = discovery ? new byte[0] : Engine.EngineId;
            var boots = discovery ? 0 : Engine.Boots;
            var time = discovery ? 0 : Engine.CurrentTime;
            var reportable = pdu.Type != PduType.Response && pdu.Type != PduType.TrapV2 && pdu.Type != PduType.Report;
            var flags = (byte)((auth != AuthProtocol.None ? 1 : 0) | (priv != PrivProtocol.None ? 2 : 0) | (reportable ? 4 : 0));

            var scoped = Ber.Tlv(Ber.Sequence, Ber.Concat(
                Ber.Octets(discovery ? new byte[0] : ContextEngineId ?? engineId),
                Ber.Octets(Encoding.UTF8.GetBytes(discovery ? "" : ContextName ?? "")),
                Ber.EncodePdu(pdu)));
            var privParams = new byte[0];
            if (priv != PrivProtocol.None)
            {
                var privKey = Usm.LocalizedKey(auth, User.PrivPassword, engineId);
                scoped = Ber.Octets(Usm.Encrypt(priv, privKey, boots, time, scoped, out privParams));
            }

            var before = Ber.Concat(
                Ber.Octets(engineId),
                Ber.Integer(boots),
                Ber.Integer(time),
                Ber.Octets(Encoding.UTF8.GetBytes(discovery ? "" : User.Name)));
            var authField = Ber.Octets(new byte[auth != AuthProtocol.None ? Usm.AuthParamLength : 0]);
            var securityContent = Ber.Concat(before, authField, Ber.Octets(privParams));
            var security = Ber.Tlv(Ber.Sequence, securityContent);

            var version = Ber.Integer(3);
            var global = Ber.Tlv(Ber.Sequence, Ber.Concat(
                Ber.Integer(msgId),
                Ber.Integer(65507),
                Ber.Octets(new[] { flags }),
                Ber.Integer(3)));
            var content = Ber.Concat(version, global, Ber.Octets(security), scoped);
            var message = Ber.Tlv(Ber.Sequence, content);

            if (auth != AuthProtocol.None)
            {
                var offset = Ber.Header(Ber.Sequence, content.Length).Length + version.Length + global.Length
                             + Ber.Header((byte)VarType.OctetString, security.Length).Length
                             + Ber.Header(Ber.Sequence, securityContent.Length).Length + before.Length + 2;
                var key = Usm.LocalizedKey(auth, User.AuthPassword, engineId);
                var mac = Usm.Authenticate(auth, key, message);
                Buffer.BlockCopy(mac, 0, message, offset, mac.Length);
            }
            return message;
        }

        private Pdu DecodeV3(byte[] data, out int id, out V3Header header)
        {
            var message = new BerReader(data).ReadConstructed(Ber.Sequence);
            if (message.ReadInteger() != 3)
                throw new SnmpEngineException("Response is not SNMPv3");
            var global = message.ReadConstructed(Ber.Sequence);
            id = (int)global.ReadInteger();
            global.ReadInteger();
            var flagBytes = global.ReadOctets();
            var flags = flagBytes.Length > 0 ? flagBytes[0] : 0;
            if (global.ReadInteger() != 3)
                throw new SnmpEngineException("Response uses another security model");

            if (message.Read(out var securityOffset, out var securityLength) != (byte)VarType.OctetString)
                throw new SnmpEngineException("Malformed SNMP message: no security parameters");
            var security = new BerReader(data, securityOffset, securityLength).ReadConstructed(Ber.Sequence);
            header = new V3Header
            {
                EngineId = security.ReadOctets(),
                Boots = (int)security.ReadInteger(),
                Time = (int)security.ReadInteger()
            };
            security.ReadOctets();
            var authParams = security.ReadOctets(out var authOffset);
            var privParams = security.ReadOctets();

            if ((flags & 1) != 0)
            {
                if (User.Auth == AuthProtocol.None || authParams.Length != Usm.AuthParamLength)
                    throw new SnmpEngineException("Response authentication cannot be checked");
                var copy = (byte[])data.Clone();
                Array.Clear(copy, authOffset, Usm.AuthParamLength);
                var key = Usm.LocalizedKey(User.Auth, User.AuthPassword, header.EngineId);
                if (!Usm.Authenticate(User.Auth, key, copy).SequenceEqual(authParams))
                    throw new SnmpEngineException("Response failed authentication");
            }

            BerReader scoped;
            if ((flags & 2) != 0)
            {
                if (User.Priv == PrivProtocol.None)
                    throw new SnmpEngineException("Encrypted response but no privacy protocol");
                var key = Usm.LocalizedKey(User.Auth, User.PrivPassword, header.EngineId);
                var plain = Usm.Decrypt(User.Priv, key, header.Boots, header.Time, privParams, message.ReadOctets());
                scoped = new BerReader(plain).ReadConstructed(Ber.Sequence);
            }
            else
                scoped = message.ReadConstructed(Ber.Sequence);
            scoped.ReadOctets();
            scoped.ReadOctets();
            return scoped.ReadPdu();
        }
    }
}
