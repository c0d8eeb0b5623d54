/*
 * Holds one SNMP MIB entry as an OID string, a MibObjectType and an optional string value, all
 * freely settable; the copy constructor and Clone build a separate instance carrying the same
 * three values.
 */
using System;

using ValteMex.Logging;

namespace NetFlowConfigurator.Data
{
    public class MibObject
    {
        #region Constructors
        /// <summary>
        /// objValue may be null; the two-argument constructor chains here with a null value.
        /// </summary>
        public MibObject(string oid, MibObjectType type, string objValue)
        {
            this.oid = oid;
            this.objValue = objValue;
            this.type = type;
        }

        public MibObject(string oid, MibObjectType type)
            : this(oid, type, null)
        { }

        public MibObject(MibObject obj)
            : this(obj.OID, obj.Type, obj.Value)
        { }

        #endregion

        #region Methods
        /// <summary>
        /// Goes through the copy constructor, so the clone's properties can be reassigned without
        /// touching this object.
        /// </summary>
        public MibObject Clone()
        {
            return new MibObject(this);
        } 

        #endregion

        #region Properties
        public string OID
        {
            get { return oid; }
            set { oid = value; }
        }

        public string Value
        {
            get { return objValue; }
            set { objValue = value; }
        }

        public MibObjectType Type
        {
            get { return type; }
            set { type = value; }
        }
        #endregion

        #region Fields
        private string oid;
        private string objValue;
        private MibObjectType type;
        #endregion
    }
}
