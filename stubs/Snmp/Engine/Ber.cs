// Stands in for: the BER (ASN.1 Basic Encoding Rules) codec inside the SNMP libraries
// NetToolWorks.Snmp (007) and SNMPV7Lib (006): encodes and decodes SNMP values, variable
// bindings and PDUs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;

namespace Snmp.Engine
{
    /// <summary>BER encoding of SNMP values and PDUs.</summary>
    public static class Ber
    {
        public const byte Sequence = 0x30;

        public static string NormalizeOid(string oid)
        {
            if (oid == null)
                throw new ArgumentNullException(nameof(oid));
            return oid.Trim().TrimStart('.');
        }

        /// <summary>Compares two dotted OIDs arc by arc.</summary>
        public static int CompareOids(string a, string b)
        {
            var x = NormalizeOid(a).Split('.');
            var y = NormalizeOid(b).Split('.');
            for (var i = 0; i < Math.Min(x.Length, y.Length); i++)
            {
                var c = ulong.Parse(x[i]).CompareTo(ulong.Parse(y[i]));
                if (c != 0)
                    return c;
            }
            return x.Length.CompareTo(y.Length);
        }

        /// <summary>True when oid lies strictly inside the subtree root.</summary>
        public static bool IsUnder(string root, string oid) =>
            NormalizeOid(oid).StartsWith(NormalizeOid(root) + ".", StringComparison.Ordinal);

        public static byte[] Tlv(byte tag, byte[] content)
        {
            var header = Header(tag, content.Length);
            var result = new byte[header.Length + content.Length];
            Buffer.BlockCopy(header, 0, result, 0, header.Length);
            Buffer.BlockCopy(content, 0, result, header.Length, content.Length);
            return result;
        }

        public static byte[] Header(byte tag, int length)
        {
            if (length < 0x80)
                return new[] { tag, (byte)length };
            var bytes = new List<byte>();
            for (var l = length; l > 0; l >>= 8)
                bytes.Insert(0, (byte)(l & 0xFF));
            bytes.Insert(0, (byte)(0x80 | bytes.Count));
            bytes.Insert(0, tag);
            return bytes.ToArray();
        }

        public static byte[] Concat(params byte[][] parts)
        {
            var result = new byte[parts.Sum(p => p.Length)];
            var offset = 0;
            foreach (var part in parts)
            {
                Buffer.BlockCopy(part, 0, result, offset, part.Length);
                offset += part.Length;
            }
            return result;
        }

        public static byte[] Integer(long value) => Tlv((byte)VarType.Integer, SignedContent(value));

        public static byte[] Octets(byte[] value) => Tlv((byte)VarType.OctetString, value ?? new byte[0]);

        public static byte[] SignedContent(long value)
        {
            var bytes = new List<byte>();
            do
            {
                bytes.Insert(0, (byte)(value & 0xFF));
                value >>= 8;
            } while (!((value == 0 && (bytes[0] & 0x80) == 0) || (value == -1 && (bytes[0] & 0x80) != 0)));
            return bytes.ToArray();
        }

        public static byte[] UnsignedContent(ulong value)
        {
            var bytes = new List<byte>();
            do
            {
                bytes.Insert(0, (byte)(value & 0xFF));
                value >>= 8;
            } while (value != 0);
            if ((bytes[0] & 0x80) != 0)
                bytes.Insert(0, 0);
            return bytes.ToArray();
        }

        public static byte[] OidContent(string oid)
        {
            var arcs = NormalizeOid(oid).Split('.').Select(uint.Parse).ToArray();
            if (arcs.Length < 2)
                throw new FormatException("OID needs at least two arcs: " + oid);
            var ms = new MemoryStream();
            WriteArc(ms, arcs[0] * 40 + arcs[1]);
            for (var i = 2; i < arcs.Length; i++)
                WriteArc(ms, arcs[i]);
            return ms.ToArray();
        }

        private static void WriteArc(Stream s, uint arc)
        {
            var bytes = new List<byte> { (byte)(arc & 0x7F) };
            for (arc >>= 7; arc > 0; arc >>= 7)
                bytes.Insert(0, (byte)(0x80 | (arc & 0x7F)));
            foreach (var b in bytes)
                s.WriteByte(b);
        }

        public static byte[] EncodeValue(VarType type, object value)
        {
            switch (type)
            {
                case VarType.Integer:
                    return Tlv((byte)type, SignedContent((int)value));
                case VarType.OctetString:
                case VarType.Opaque:
                case VarType.NsapAddress:
                    return Tlv((byte)type, (byte[])value);
                case VarType.ObjectIdentifier:
                    return Tlv((byte)type, OidContent((string)value));
                case VarType.IpAddress:
                    return Tlv((byte)type, ((IPAddress)value).GetAddressBytes());
                case VarType.Counter32:
                case VarType.Gauge32:
                case VarType.TimeTicks:
                case VarType.UInteger32:
                    return Tlv((byte)type, UnsignedContent((uint)value));
                case VarType.Counter64:
                    return Tlv((byte)type, UnsignedContent((ulong)value));
                default:
                    return Tlv((byte)type, new byte[0]);
            }
        }

        public static byte[] EncodeVarBind(VarBind vb) =>
            Tlv(Sequence, Concat(Tlv((byte)VarType.ObjectIdentifier, OidContent(vb.Oid)), EncodeValue(vb.Type, vb.Value)));

        public static byte[] EncodePdu(Pdu pdu) =>
            Tlv((byte)pdu.Type, Concat(
                Integer(pdu.RequestId),
                Integer(pdu.ErrorStatus),
                Integer(pdu.ErrorIndex),
                Tlv(Sequence, Concat(pdu.VarBinds.Select(EncodeVarBind).ToArray()))));
    }

    /// <summary>Reads BER elements from a byte range; each read advances past the element.</summary>
    public sealed class BerReader
    {
        private readonly byte[] _buffer;
        private int _position;
        private readonly int _end;

        public BerReader(byte[] buffer) : this(buffer, 0, buffer.Length) { }

        public BerReader(byte[] buffer, int offset, int length)
        {
            _buffer = buffer;
            _position = offset;
            _end = offset + length;
            if (_end > buffer.Length)
                throw Error("length beyond the end of the message");
        }

        public byte[] Buffer => _buffer;
        public bool AtEnd => _position >= _end;

        /// <summary>Reads one element header; content is at contentOffset, and the reader moves past the content.</summary>
        public byte Read(out int contentOffset, out int length)
        {
            if (_position + 2 > _end)
                throw Error("truncated element");
            var tag = _buffer[_position++];
            int first = _buffer[_position++];
            if (first < 0x80)
                length = first;
            else
            {
                var count = first & 0x7F;
                if (count == 0 || count > 4 || _position + count > _end)
                    throw Error("bad length");
                length = 0;
                for (var i = 0; i < count; i++)
                    length = (length << 8) | _buffer[_position++];
            }
            if (length < 0 || _position + length > _end)
                throw Error("element beyond the end of its container");
            contentOffset = _position;
            _position += length;
            return tag;
        }

        public byte PeekTag()
        {
            if (AtEnd)
                throw Error("no more elements");
            return _buffer[_position];
        }

        public BerReader ReadConstructed(byte expectedTag)
        {
            var tag = Read(out var offset, out var length);
            if (tag != expectedTag)
                throw Error($"expected tag 0x{expectedTag:X2}, got 0x{tag:X2}");
            return new BerReader(_buffer, offset, length);
        }

        public long ReadInteger()
        {
            var tag = Read(out var offset, out var length);
            if (tag != (byte)VarType.Integer)
                throw Error($"expected INTEGER, got 0x{tag:X2}");
            return Signed(offset, length);
        }

        public byte[] ReadOctets() => ReadOctets(out _);

        public byte[] ReadOctets(out int contentOffset)
        {
            var tag = Read(out contentOffset, out var length);
            if (tag != (byte)VarType.OctetString)
                throw Error($"expected OCTET STRING, got 0x{tag:X2}");
            return Slice(contentOffset, length);
        }

        public VarBind ReadVarBind()
        {
            var seq = ReadConstructed(Ber.Sequence);
            var oidTag = seq.Read(out var oidOffset, out var oidLength);
            if (oidTag != (byte)VarType.ObjectIdentifier)
                throw Error("variable binding without an OID");
            var oid = seq.Oid(oidOffset, oidLength);
            var tag = seq.Read(out var offset, out var length);
            var type = (VarType)tag;
            object value;
            switch (type)
            {
                case VarType.Integer:
                    value = (int)seq.Signed(offset, length);
                    break;
                case VarType.OctetString:
                case VarType.Opaque:
                case VarType.NsapAddress:
                    value = Slice(offset, length);
                    break;
                case VarType.ObjectIdentifier:
                    value = seq.Oid(offset, length);
                    break;
                case VarType.IpAddress:
                    value = new IPAddress(Slice(offset, length));
                    break;
                case VarType.Counter32:
                case VarType.Gauge32:
                case VarType.TimeTicks:
                case VarType.UInteger32:
                    value = (uint)seq.Unsigned(offset, length);
                    break;
                case VarType.Counter64:
                    value = seq.Unsigned(offset, length);
                    break;
                case VarType.Null:
                case VarType.NoSuchObject:
                case VarType.NoSuchInstance:
                case VarType.EndOfMibView:
                    value = null;
                    break;
                default:
                    throw Error($"unknown value type 0x{tag:X2}");
            }
            return new VarBind(oid, type, value);
        }

        public Pdu ReadPdu()
        {
            var tag = PeekTag();
            if (tag < 0xA0 || tag > 0xA8 || tag == 0xA4)
                throw Error($"unsupported PDU type 0x{tag:X2}");
            var body = ReadConstructed(tag);
            var pdu = new Pdu((PduType)tag)
            {
                RequestId = (int)body.ReadInteger(),
                ErrorStatus = (int)body.ReadInteger(),
                ErrorIndex = (int)body.ReadInteger()
            };
            var list = body.ReadConstructed(Ber.Sequence);
            while (!list.AtEnd)
                pdu.VarBinds.Add(list.ReadVarBind());
            return pdu;
        }

        private byte[] Slice(int offset, int length)
        {
            var result = new byte[length];
            System.Buffer.BlockCopy(_buffer, offset, result, 0, length);
            return result;
        }

        private long Signed(int offset, int length)
        {
            if (length < 1 || length > 8)
                throw Error("bad INTEGER length");
            long value = (sbyte)_buffer[offset];
            for (var i = 1; i < length; i++)
                value = (value << 8) | _buffer[offset + i];
            return value;
        }

        private ulong Unsigned(int offset, int length)
        {
            if (length < 1 || length > 9)
                throw Error("bad unsigned length");
            ulong value = 0;
            for (var i = 0; i < length; i++)
                value = (value << 8) | _buffer[offset + i];
            return value;
        }

        private string Oid(int offset, int length)
        {
            var arcs = new List<ulong>();
            ulong arc = 0;
            for (var i = 0; i < length; i++)
            {
                var b = _buffer[offset + i];
                arc = (arc << 7) | (uint)(b & 0x7F);
                if ((b & 0x80) == 0)
                {
                    if (arcs.Count == 0)
                    {
                        var first = Math.Min(arc / 40, 2);
                        arcs.Add(first);
                        arcs.Add(arc - first * 40);
                    }
                    else
                        arcs.Add(arc);
                    arc = 0;
                }
            }
            var sb = new StringBuilder();
            foreach (var a in arcs)
                sb.Append(sb.Length == 0 ? "" : ".").Append(a);
            return sb.ToString();
        }

        private static SnmpEngineException Error(string message) =>
            new SnmpEngineException("Malformed SNMP message: " + message);
    }
}
