/*
 * Models one interface as an index, a name and two direction flags, ingress and egress.
 * Construction snapshots the initial state into origin, and Modified, Enabled and Disabled compare
 * the current flags against that snapshot to report what changed. Setting Index, Name, Ingress or
 * Egress raises Changed; setting State does not.
 */
using System;
using System.Xml.Serialization;
using ValteMex.Logging;

namespace NetFlowConfigurator.Data
{
    /// <summary>
    /// Provides information about a network interface
    /// on the network device
    /// </summary>
    public class NetworkInterface
    {
        #region Constructors
        public NetworkInterface(int index, string name, NetworkInterfaceDirection direction)
        {
            this.index = index;
            this.name = name;
            this.State = direction;
            // Init must run after the fields are set, since the snapshot copies whatever they hold
            // at this point.
            Init(); 
        }

        public NetworkInterface()
            : this(-1, String.Empty, NetworkInterfaceDirection.None)
        { }

        public NetworkInterface(int index, string name)
            : this(index, name, NetworkInterfaceDirection.None)
        { }

        #endregion

        #region Events

        public event EventHandler Changed;

        #endregion

        #region Properties
        [XmlIgnore]
        public int Index
        {
            get { return index; }
            set 
            {
                index = value;
                OnChanged(EventArgs.Empty);
            }
        }

        public string Name
        {
            get { return name; }
            set 
            {
                name = value;
                OnChanged(EventArgs.Empty);
            }
        }

        public bool Ingress
        {
            get { return ingress; }
            set 
            {
                ingress = value;
                OnChanged(EventArgs.Empty);
            }
        }

        public bool Egress
        {
            get { return egress; }
            set 
            {
                egress = value;
                OnChanged(EventArgs.Empty);
            }
        }

        [XmlIgnore]
        public NetworkInterfaceDirection State
        {
            get
            {
                if (ingress && egress)
                    return NetworkInterfaceDirection.Both;
                if (ingress)
                    return NetworkInterfaceDirection.IngressOnly;
                if (egress)
                    return NetworkInterfaceDirection.EgressOnly;

                return NetworkInterfaceDirection.None;
            }
            // Any value other than the three named ones, None included, clears both flags.
            set
            {
                switch (value)
                {
                    case NetworkInterfaceDirection.Both:
                        ingress = egress = true;
                        break;
                    case NetworkInterfaceDirection.IngressOnly:
                        ingress = true;
                        egress = false;
                        break;
                    case NetworkInterfaceDirection.EgressOnly:
                        ingress = false;
                        egress = true;
                        break;
                    default:
                        ingress = egress = false;
                        break;
                }
            }
        }

        public NetworkInterfaceDirection OriginState
        {
            get { return origin.State; }
        }

        public NetworkInterfaceDirection Disabled
        {
            get
            {
                // Reports directions switched off since construction: with both on originally,
                // turning only ingress off gives IngressOnly, and turning both off gives Both.
                if (origin.ingress && !ingress &&
                    origin.egress && !egress)
                    return NetworkInterfaceDirection.Both;
                if (origin.ingress && !ingress)
                    return NetworkInterfaceDirection.IngressOnly;
                if (origin.egress && !egress)
                    return NetworkInterfaceDirection.EgressOnly;

                return NetworkInterfaceDirection.None;
            }
        }

        public NetworkInterfaceDirection Enabled
        {
            get
            {
                // Mirror of Disabled for directions switched on: with both off originally, turning
                // only egress on gives EgressOnly.
                if (!origin.ingress && ingress &&
                    !origin.egress && egress)
                    return NetworkInterfaceDirection.Both;
                if (!origin.ingress && ingress)
                    return NetworkInterfaceDirection.IngressOnly;
                if (!origin.egress && egress)
                    return NetworkInterfaceDirection.EgressOnly;

                return NetworkInterfaceDirection.None;
            }
        }

        public bool Modified
        {
            // Compares against origin through Equals, so only index and direction count; renaming
            // an interface does not make it Modified.
            get { return !Equals(origin); }
        }
        #endregion

        #region Methods
        public bool Equals(NetworkInterface obj)
        {
            // Equality is decided by the hash codes below, so the name is ignored.
            return GetHashCode() == obj.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            if (obj is NetworkInterface)
                return Equals((NetworkInterface)obj);

            // Arguments that are not interfaces fall back to reference equality.
            return base.Equals(obj);
        }

        public override int GetHashCode()
        {
            // Combines index and direction by XOR; the name takes no part.
            return index.GetHashCode() ^ State.GetHashCode();
        }

        public override string ToString()
        {
            if (!String.IsNullOrEmpty(name))
                return String.Format("{0}\r\n\t\t index:{1}  ingress:{2}   egress:{3}",
                        name, index, ingress, egress);

            return base.ToString();
        } 
        #endregion

        #region Virtual Event Handlers
        protected virtual void OnChanged(EventArgs e)
        {
            if (Changed != null)
                Changed(this, e);
        } 
        #endregion

        #region Private Methods
        private void Init()
        {
            // MemberwiseClone copies the fields while origin is still null, so the snapshot holds
            // no snapshot of its own.
            origin = (NetworkInterface)MemberwiseClone();
        } 
        #endregion

        #region Fields
        private NetworkInterface origin;
        private int index;
        private string name;
        private bool ingress;
        private bool egress;
        #endregion
    }
}
