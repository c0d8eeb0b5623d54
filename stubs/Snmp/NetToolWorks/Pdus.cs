// Stands in for: the NetToolWorks.Snmp library (used by 007): its PDU and variable types
// (PduBase, CommonPduBase, GetPdu, GetNextPdu, SetPdu, ResponsePdu, SnmpVariable, SnmpType),
// mapped onto the stand-in SNMP engine (Snmp.Engine).
using System.Collections.Generic;
using Snmp.Engine;

namespace NetToolWorks.Snmp
{
    /// <summary>SNMP value types, in the order of the configurator's MibObjectType (cast between them).</summary>
    public enum SnmpType
    {
        Null,
        Integer,
        OctetString,
        ObjectIdentifier,
        IPAddress,
        Counter32,
        Gauge32,
        TimeTicks,
        Opaque,
        NSAP,
        Counter64,
        UnsignedInteger,
        NoSuchObject,
        NoSuchInstance,
        EndOfMibView
    }

    /// <summary>
    /// One variable. Value after a request: Integer int, OctetString/Opaque/NSAP text (hex when not
    /// printable), ObjectIdentifier string, IPAddress IPAddress, Counter32/Gauge32/TimeTicks/Unsigned
    /// uint, Counter64 ulong; null for Null and the noSuch/endOfMibView exceptions.
    /// </summary>
    public class SnmpVariable
    {
        public SnmpVariable(string oid) : this(oid, null, SnmpType.Null) { }

        public SnmpVariable(string oid, object value, SnmpType type)
        {
            ObjectIdentifier = oid;
            Value = value;
            Type = type;
        }

        public string ObjectIdentifier { get; set; }
        public object Value { get; set; }
        public SnmpType Type { get; set; }

        internal VarBind ToVarBind() => new VarBind(ObjectIdentifier, ToVarType(Type), Value);

        internal static SnmpVariable FromVarBind(VarBind vb)
        {
            var value = vb.Value;
            if (value is byte[])
                value = vb.ValueText;
            return new SnmpVariable(vb.Oid, value, FromVarType(vb.Type));
        }

        private static readonly Dictionary<SnmpType, VarType> Map = new Dictionary<SnmpType, VarType>
        {
            { SnmpType.Null, VarType.Null },
            { SnmpType.Integer, VarType.Integer },
            { SnmpType.OctetString, VarType.OctetString },
            { SnmpType.ObjectIdentifier, VarType.ObjectIdentifier },
            { SnmpType.IPAddress, VarType.IpAddress },
            { SnmpType.Counter32, VarType.Counter32 },
            { SnmpType.Gauge32, VarType.Gauge32 },
            { SnmpType.TimeTicks, VarType.TimeTicks },
            { SnmpType.Opaque, VarType.Opaque },
            { SnmpType.NSAP, VarType.NsapAddress },
            { SnmpType.Counter64, VarType.Counter64 },
            { SnmpType.UnsignedInteger, VarType.Gauge32 },
            { SnmpType.NoSuchObject, VarType.NoSuchObject },
            { SnmpType.NoSuchInstance, VarType.NoSuchInstance },
            { SnmpType.EndOfMibView, VarType.EndOfMibView }
        };

        private static VarType ToVarType(SnmpType type) => Map[type];

        private static SnmpType FromVarType(VarType type)
        {
            if (type == VarType.UInteger32)
                return SnmpType.UnsignedInteger;
            foreach (var pair in Map)
                if (pair.Value == type)
                    return pair.Key;
            return SnmpType.Null;
        }
    }

    public abstract class PduBase
    {
        internal abstract Pdu ToPdu();
    }

    /// <summary>A request or response PDU with its variables.</summary>
    public abstract class CommonPduBase : PduBase
    {
        public int RequestID { get; set; }
        /// <summary>The agent's error status (0 = noError, 1..18 as in RFC 3416).</summary>
        public int ErrorStatus { get; set; }
        public int ErrorIndex { get; set; }
        public List<SnmpVariable> Variables { get; } = new List<SnmpVariable>();

        internal abstract PduType PduType { get; }

        internal override Pdu ToPdu()
        {
            var pdu = new Pdu(PduType) { RequestId = RequestID, ErrorStatus = ErrorStatus, ErrorIndex = ErrorIndex };
            foreach (var variable in Variables)
                pdu.VarBinds.Add(variable.ToVarBind());
            return pdu;
        }

        internal static ResponsePdu FromPdu(Pdu pdu)
        {
            var result = new ResponsePdu { RequestID = pdu.RequestId, ErrorStatus = pdu.ErrorStatus, ErrorIndex = pdu.ErrorIndex };
            foreach (var vb in pdu.VarBinds)
                result.Variables.Add(SnmpVariable.FromVarBind(vb));
            return result;
        }
    }

    public class GetPdu : CommonPduBase
    {
        internal override PduType PduType => PduType.Get;
    }

    public class GetNextPdu : CommonPduBase
    {
        internal override PduType PduType => PduType.GetNext;
    }

    public class SetPdu : CommonPduBase
    {
        internal override PduType PduType => PduType.Set;
    }

    /// <summary>The agent's answer, as returned in the PDU of the protocol that SnmpQuery.Transaction returns.</summary>
    public class ResponsePdu : CommonPduBase
    {
        internal override PduType PduType => PduType.Response;
    }
}
