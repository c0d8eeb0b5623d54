/*
 * Holds a fixed set of SNMP object identifiers, each paired with the value type expected for it,
 * as shared read-only fields that other code passes to GET and WALK requests. The entries are
 * grouped by the kind of request used for them, as the group comments mark. Being static readonly,
 * each instance is created once when the class is first used, and every caller shares the same
 * objects.
 */
namespace NetFlowConfigurator.Data
{
    public static class MibObjects
    {
        //GET
        public static readonly MibObject SysDescr = new MibObject("1.3.6.1.2.1.1.1.0", MibObjectType.Integer);
        /// <summary>
        /// Scalar values read with a plain GET end in .0, the SNMP instance suffix for a single
        /// value.
        /// </summary>
        public static readonly MibObject InterfacesNumber = new MibObject("1.3.6.1.2.1.2.1.0", MibObjectType.Integer);
        public static readonly MibObject SysName = new MibObject("1.3.6.1.2.1.1.5.0", MibObjectType.OctetString);
        public static readonly MibObject SysObjectID = new MibObject("1.3.6.1.2.1.1.2.0", MibObjectType.OctetString);

        //WALK
        public static readonly MibObject InterfaceIndex = new MibObject("1.3.6.1.2.1.2.2.1.1", MibObjectType.Integer);
        /// <summary>
        /// Walk entries are column prefixes with no instance suffix, so a WALK returns one value
        /// per table row beneath them, for example one description per interface index.
        /// </summary>
        public static readonly MibObject InterfaceDesc = new MibObject("1.3.6.1.2.1.2.2.1.2", MibObjectType.OctetString);
        public static readonly MibObject NfInterfaceDirection = new MibObject("1.3.6.1.4.1.9.9.387.1.1.1.1.1", MibObjectType.Integer);

        //GET & WALK
        public static readonly MibObject NetFlowExportVersion = new MibObject("1.3.6.1.4.1.9.9.387.1.2.1.1.1.1", MibObjectType.Counter32);
        /// <summary>
        /// These entries end in a row index such as .1 rather than .0, which picks one table row,
        /// so the same identifier can serve a GET or start a walk.
        /// </summary>
        public static readonly MibObject CollectorPort = new MibObject("1.3.6.1.4.1.9.9.387.1.2.3.1.3.1", MibObjectType.Counter32);
        public static readonly MibObject CacheEnable = new MibObject("1.3.6.1.4.1.9.9.387.1.1.2.1.2.0", MibObjectType.Integer);
        public static readonly MibObject CollectorAddress = new MibObject("1.3.6.1.4.1.9.9.387.1.2.3.1.2.1", MibObjectType.IPAddress);


        //GET
        public static readonly MibObject CollectorTable = new MibObject("1.3.6.1.4.1.9.9.387.1.2.3.1", MibObjectType.Counter32);
        public static readonly MibObject CollectorItem = new MibObject("1.3.6.1.4.1.9.9.387.1.2.3.1.4.0.1.4", MibObjectType.Integer);
        public static readonly MibObject MaxCollectors = new MibObject("1.3.6.1.4.1.9.9.387.1.2.2.0", MibObjectType.UnsignedInteger);
        public static readonly MibObject ExportTable = new MibObject("1.3.6.1.4.1.9.9.387.1.2.1", MibObjectType.Integer);
        public static readonly MibObject ExportVersion = new MibObject("1.3.6.1.4.1.9.9.387.1.2.1.1.1.0", MibObjectType.Gauge32);
        public static readonly MibObject CnfElPeerAS = new MibObject("1.3.6.1.4.1.9.9.387.1.2.1.1.2.0", MibObjectType.Integer);
        public static readonly MibObject CnfEIOriginAS = new MibObject("1.3.6.1.4.1.9.9.387.1.2.1.1.3.0", MibObjectType.Integer);
        public static readonly MibObject CnfEIBgpNextHop = new MibObject("1.3.6.1.4.1.9.9.387.1.2.1.1.4.0", MibObjectType.Integer);
    }
}
