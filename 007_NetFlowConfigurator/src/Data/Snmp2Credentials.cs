/*
 * Holds an SNMPv2 community string and validates it on every read and every write. An empty or
 * null value records an error text, raises ErrorStateChanged and throws WarningException; a
 * non-empty value clears any earlier error, raising the event once. IsValid is true only while no
 * error text is recorded.
 */
using System;

using NetFlowConfigurator.Properties;

namespace NetFlowConfigurator.Data
{
    public class Snmp2Credentials : ISnmpCredentials
    {
        private string communityString;
        private string errorText;

        public Snmp2Credentials()
            : this(string.Empty)
        {
        }

        public Snmp2Credentials(string communityString)
        {
            // The validation exception is swallowed so construction always succeeds; with an empty
            // string the field stays null and IsValid is false.
            try
            {
                CommunityString = communityString;
            }
            catch
            {
            }
        }

        #region ISnmpCredentials Members

        public string CommunityString
        {
            // Reading also validates, so the getter throws while the stored value is empty.
            get
            {
                OnCommunityStringValidate(communityString);
                return communityString;
            }
            set
            {
                OnCommunityStringValidate(value);
                communityString = value;
            }
        }
        
        public event EventHandler ErrorStateChanged;

        public bool IsValid
        {
            get { return string.IsNullOrEmpty(errorText); }
        }
        
        public SNMPVersion Version
        {
            get { return SNMPVersion.SNMPv2; }
        }
        
        #endregion

        protected void OnCommunityStringValidate(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                errorText = Resources.EmptyCommunityString;
                OnErrorStateChanged(EventArgs.Empty);
                throw new WarningException(errorText);
            }

            // The event fires only on the change back to valid, not on every valid assignment.
            if (errorText != null)
            {
                errorText = null;
                OnErrorStateChanged(EventArgs.Empty);
            }
        }

        protected void OnErrorStateChanged(EventArgs e)
        {
            if (ErrorStateChanged != null)
                ErrorStateChanged(this, e);
        }
    }
}
