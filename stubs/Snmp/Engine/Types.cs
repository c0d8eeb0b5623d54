// Stands in for: the SNMP protocol engine that the SNMP libraries NetToolWorks.Snmp (007) and
// SNMPV7Lib (006) carry inside them. Value types, variable bindings, PDUs and errors of a small
// engine doing real SNMP (v1, v2c, v3 USM) over UDP.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Net;
using System.Text;

namespace Snmp.Engine
{
    /// <summary>SNMP value types by their BER tag.</summary>
    public enum VarType : byte
    {
        Integer = 0x02,
        OctetString = 0x04,
        Null = 0x05,
        ObjectIdentifier = 0x06,
        IpAddress = 0x40,
        Counter32 = 0x41,
        Gauge32 = 0x42,
        TimeTicks = 0x43,
        Opaque = 0x44,
        NsapAddress = 0x45,
        Counter64 = 0x46,
        UInteger32 = 0x47,
        NoSuchObject = 0x80,
        NoSuchInstance = 0x81,
        EndOfMibView = 0x82
    }

    /// <summary>PDU types by their BER tag.</summary>
    public enum PduType : byte
    {
        Get = 0xA0,
        GetNext = 0xA1,
        Response = 0xA2,
        Set = 0xA3,
        GetBulk = 0xA5,
        Inform = 0xA6,
        TrapV2 = 0xA7,
        Report = 0xA8
    }

    /// <summary>Wire value of msgVersion.</summary>
    public enum SnmpVersionCode
    {
        V1 = 0,
        V2c = 1,
        V3 = 3
    }

    /// <summary>
    /// One variable binding. Value by type: Integer int; OctetString, Opaque, NsapAddress byte[];
    /// ObjectIdentifier string; IpAddress IPAddress; Counter32, Gauge32, TimeTicks, UInteger32 uint;
    /// Counter64 ulong; Null and the three exceptions null.
    /// </summary>
    public sealed class VarBind
    {
        public VarBind(string oid) : this(oid, VarType.Null, null) { }

        /// <summary>Converts value to the CLR type of the SNMP type (a string for an OctetString
        /// is taken as UTF-8, a string for an IpAddress is parsed).</summary>
        public VarBind(string oid, VarType type, object value)
        {
            Oid = Ber.NormalizeOid(oid);
            Type = type;
            Value = Normalize(type, value);
        }

        public string Oid { get; }
        public VarType Type { get; }
        public object Value { get; }

        /// <summary>True for noSuchObject, noSuchInstance and endOfMibView.</summary>
        public bool IsException => (byte)Type >= 0x80;

        /// <summary>The value as text: an octet string as text when printable, else as hex
        /// bytes ("00 1A 2B"); null for Null and the exceptions.</summary>
        public string ValueText
        {
            get
            {
                if (Value == null)
                    return null;
                var bytes = Value as byte[];
                if (bytes != null)
                    return Type == VarType.OctetString ? OctetsToText(bytes) : ToHex(bytes);
                return Convert.ToString(Value, CultureInfo.InvariantCulture);
            }
        }

        public override string ToString() => Oid + " = " + Type + ": " + (ValueText ?? "");

        public static string OctetsToText(byte[] bytes)
        {
            int length = bytes.Length;
            while (length > 0 && bytes[length - 1] == 0)
                length--;
            try
            {
                var text = new UTF8Encoding(false, true).GetString(bytes, 0, length);
                foreach (var c in text)
                    if (char.IsControl(c) && c != '\r' && c != '\n' && c != '\t')
                        return ToHex(bytes);
                return text;
            }
            catch (ArgumentException)
            {
                return ToHex(bytes);
            }
        }

        public static string ToHex(byte[] bytes)
        {
            var sb = new StringBuilder();
            foreach (var b in bytes)
                sb.Append(sb.Length == 0 ? "" : " ").Append(b.ToString("X2"));
            return sb.ToString();
        }

        private static object Normalize(VarType type, object value)
        {
            var ci = CultureInfo.InvariantCulture;
            switch (type)
            {
                case VarType.Integer:
                    return Convert.ToInt32(value, ci);
                case VarType.OctetString:
                case VarType.Opaque:
                case VarType.NsapAddress:
                    if (value == null)
                        return new byte[0];
                    return value as byte[] ?? Encoding.UTF8.GetBytes(Convert.ToString(value, ci));
                case VarType.ObjectIdentifier:
                    return Ber.NormalizeOid(Convert.ToString(value, ci));
                case VarType.IpAddress:
                    var address = value as IPAddress ?? IPAddress.Parse(Convert.ToString(value, ci));
                    if (address.GetAddressBytes().Length != 4)
                        throw new ArgumentException("IpAddress must be IPv4");
                    return address;
                case VarType.Counter32:
                case VarType.Gauge32:
                case VarType.TimeTicks:
                case VarType.UInteger32:
                    return Convert.ToUInt32(value, ci);
                case VarType.Counter64:
                    return Convert.ToUInt64(value, ci);
                default:
                    return null;
            }
        }
    }

    /// <summary>
    /// A PDU. For GetBulk, ErrorStatus carries non-repeaters and ErrorIndex max-repetitions.
    /// </summary>
    public sealed class Pdu
    {
        public Pdu(PduType type, params VarBind[] varBinds)
        {
            Type = type;
            VarBinds = new List<VarBind>(varBinds ?? new VarBind[0]);
        }

        public PduType Type { get; set; }
        public int RequestId { get; set; }
        public int ErrorStatus { get; set; }
        public int ErrorIndex { get; set; }
        public List<VarBind> VarBinds { get; }

        private static readonly string[] ErrorNames =
        {
            "noError", "tooBig", "noSuchName", "badValue", "readOnly", "genErr", "noAccess", "wrongType",
            "wrongLength", "wrongEncoding", "wrongValue", "noCreation", "inconsistentValue",
            "resourceUnavailable", "commitFailed", "undoFailed", "authorizationError", "notWritable",
            "inconsistentName"
        };

        /// <summary>The RFC 3416 name of an error status, e.g. 2 "noSuchName".</summary>
        public static string ErrorStatusName(int status) =>
            status >= 0 && status < ErrorNames.Length ? ErrorNames[status] : "error " + status;
    }

    /// <summary>Any failure of the engine: no answer, a message that can't be decoded, a USM report.</summary>
    public class SnmpEngineException : Exception
    {
        public SnmpEngineException(string message) : base(message) { }
        public SnmpEngineException(string message, Exception inner) : base(message, inner) { }
    }

    /// <summary>No answer within the timeout, after all retries.</summary>
    public class SnmpTimeoutException : SnmpEngineException
    {
        public SnmpTimeoutException(string message) : base(message) { }
    }

    /// <summary>The agent answered with a Report PDU (unknown user, wrong digest, decryption error...).</summary>
    public class SnmpReportException : SnmpEngineException
    {
        public SnmpReportException(string oid, string name)
            : base("SNMPv3 report from agent: " + name + " (" + oid + ")")
        {
            Oid = oid;
        }

        public string Oid { get; }
    }
}
