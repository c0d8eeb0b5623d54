// Stands in for: the NetToolWorks.Snmp library (used by 007): its protocol descriptions
// (SnmpProtocolBase, SnmpVersion2C, SnmpVersion3 with its user table, SnmpVersion3Discovery)
// and the v3 enums, mapped onto the stand-in SNMP engine (Snmp.Engine).
using System;
using System.Collections.Generic;
using System.Net;
using Snmp.Engine;

namespace NetToolWorks.Snmp
{
    public enum SnmpAuthenticationAlgorithm
    {
        MD5,
        SHA1
    }

    public enum SnmpEncryptionAlgorithm
    {
        DES,
        AES
    }

    /// <summary>SNMPv3 msgFlags bits (RFC 3412): Auth and Priv choose the security level.</summary>
    [Flags]
    public enum SnmpMessageFlags
    {
        None = 0,
        Auth = 1,
        Priv = 2,
        Report = 4
    }

    /// <summary>Error code constants.</summary>
    public static class SNMP
    {
        /// <summary>A local failure (no agent, discovery failed), outside the agent's 0..18 error statuses.</summary>
        public const int UnexpectedError = -1;
    }

    public class SnmpException : Exception
    {
        public SnmpException(string message) : base(message) { }
        public SnmpException(string message, Exception inner) : base(message, inner) { }
    }

    /// <summary>A protocol version with its credentials and the PDU to send (or the one received).</summary>
    public abstract class SnmpProtocolBase
    {
        public PduBase PDU { get; set; }

        internal abstract SnmpClient CreateClient(IPEndPoint endPoint);

        /// <summary>Called after an exchange so the protocol can keep what the engine learnt.</summary>
        internal virtual void Update(SnmpClient client) { }

        internal SnmpProtocolBase CloneWith(PduBase pdu)
        {
            var copy = (SnmpProtocolBase)MemberwiseClone();
            copy.PDU = pdu;
            return copy;
        }
    }

    public class SnmpVersion2C : SnmpProtocolBase
    {
        public string Community { get; set; } = "public";

        internal override SnmpClient CreateClient(IPEndPoint endPoint) =>
            new SnmpClient(endPoint, SnmpVersionCode.V2c, Community);
    }

    /// <summary>Users known to an SNMPv3 protocol, by name, with their passwords.</summary>
    public class SnmpUserTable
    {
        private readonly Dictionary<string, string[]> _users = new Dictionary<string, string[]>();

        public void Add(string userName, string authenticationPassword, string privacyPassword)
        {
            _users[userName ?? ""] = new[] { authenticationPassword, privacyPassword };
        }

        internal string[] Find(string userName) =>
            _users.TryGetValue(userName ?? "", out var passwords) ? passwords : new string[] { null, null };
    }

    /// <summary>
    /// SNMPv3 with USM. MessageFlags choose the security level: Auth signs with
    /// AuthenticationAlgorithm, Auth|Priv also encrypts with EncryptionAlgorithm; the passwords come
    /// from UserTable for UserName. The engine values come from SnmpVersion3Discovery.
    /// </summary>
    public class SnmpVersion3 : SnmpProtocolBase
    {
        public SnmpAuthenticationAlgorithm AuthenticationAlgorithm { get; set; }
        public SnmpEncryptionAlgorithm EncryptionAlgorithm { get; set; }
        public SnmpMessageFlags MessageFlags { get; set; }
        public SnmpUserTable UserTable { get; private set; } = new SnmpUserTable();
        public string UserName { get; set; }
        public byte[] AuthoritativeEngineID { get; set; }
        public int AuthoritativeEngineBoots { get; set; }
        public int AuthoritativeEngineTime { get; set; }
        public byte[] ContextEngineID { get; set; }

        internal override SnmpClient CreateClient(IPEndPoint endPoint)
        {
            var passwords = UserTable.Find(UserName);
            var auth = (MessageFlags & SnmpMessageFlags.Auth) == 0 ? AuthProtocol.None
                : AuthenticationAlgorithm == SnmpAuthenticationAlgorithm.MD5 ? AuthProtocol.MD5 : AuthProtocol.SHA1;
            var priv = (MessageFlags & SnmpMessageFlags.Priv) == 0 ? PrivProtocol.None
                : EncryptionAlgorithm == SnmpEncryptionAlgorithm.DES ? PrivProtocol.DES : PrivProtocol.AES128;
            var client = new SnmpClient(endPoint, new UsmUser(UserName, auth, passwords[0], priv, passwords[1]))
            {
                ContextEngineId = ContextEngineID
            };
            if (AuthoritativeEngineID != null && AuthoritativeEngineID.Length > 0)
                client.Engine = new EngineInfo(AuthoritativeEngineID, AuthoritativeEngineBoots, AuthoritativeEngineTime);
            return client;
        }

        internal override void Update(SnmpClient client)
        {
            if (client.Engine == null)
                return;
            AuthoritativeEngineID = client.Engine.EngineId;
            AuthoritativeEngineBoots = client.Engine.Boots;
            AuthoritativeEngineTime = client.Engine.CurrentTime;
        }
    }

    /// <summary>SNMPv3 engine discovery against an agent.</summary>
    public class SnmpVersion3Discovery
    {
        /// <summary>Milliseconds to wait for the agent.</summary>
        public int Timeout { get; set; } = 5000;

        /// <summary>Returns an SnmpVersion3 holding the agent's engine ID, boots and time; throws SnmpException on failure.</summary>
        public SnmpVersion3 Discover(string address, string userName)
        {
            try
            {
                var client = new SnmpClient(SnmpQuery.ToEndPoint(address), new UsmUser(userName)) { Timeout = Timeout, Retries = 0 };
                var engine = client.Discover();
                return new SnmpVersion3
                {
                    UserName = userName,
                    AuthoritativeEngineID = engine.EngineId,
                    AuthoritativeEngineBoots = engine.Boots,
                    AuthoritativeEngineTime = engine.Time,
                    ContextEngineID = engine.EngineId
                };
            }
            catch (SnmpEngineException e)
            {
                throw new SnmpException("SNMPv3 discovery failed: " + e.Message, e);
            }
        }
    }
}
