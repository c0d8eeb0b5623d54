using System;
using System.Collections;
using System.ComponentModel;

namespace NetFlowConfigurator.Data
{
    /// <summary>Class used for store and manage SNMP credentials.</summary>
    /// <seealso cref="NetFlowConfigurator.Data.ISnmpCredentials" />
    public class Snmp3Credentials : ISnmpCredentials
    {
        /// <summary>
        /// A field is listed in errorContainer while its last validated value was rejected. IsValid
        /// is true only when no field is listed.
        /// </summary>
        private string userName;

        private string context;

        private AuthenticationMethod authenticationMethod;

        private string authenticationPassword;

        private EncryptionMethod encryptionMethod;

        private string encryptionPassword;

        private IDictionary errorContainer;

        /// <summary>Constructor</summary>
        public Snmp3Credentials()
            : this(string.Empty, string.Empty, AuthenticationMethod.None, string.Empty, EncryptionMethod.None, string.Empty) {
        }

        /// <summary>Constructor</summary>
        /// <param name="userName">The SNMP V3 user name.</param>
        /// <param name="context">The SNMP V3 context.</param>
        /// <param name="authenticationMethod">The SNMP V3 authentication method.</param>
        /// <param name="authenticationPassword">The authentication password.</param>
        /// <param name="encryptionMethod">The SNMP V3 encryption method.</param>
        /// <param name="encryptionPassword">The SNMP V3 encryption password.</param>
        public Snmp3Credentials(string userName, string context,
            AuthenticationMethod authenticationMethod,
            string authenticationPassword,
            EncryptionMethod encryptionMethod, string encryptionPassword) {
            // This must exist before the assignments below, because every validating setter writes
            // to it.
            errorContainer = new Hashtable(4);
            // Validation failures are swallowed, and each field is assigned on its own. For
            // example, an empty user name does not keep the later fields from being set.
            // AuthenticationMethod and EncryptionMethod are set before their passwords because the
            // password checks read them.
            try {
                UserName = userName;
            } catch {
            }
            Context = context;
            AuthenticationMethod = authenticationMethod;
            try {
                AuthenticationPassword = authenticationPassword;
            } catch {
            }
            EncryptionMethod = encryptionMethod;
            try {
                EncryptionPassword = encryptionPassword;
            } catch {
            }
        }

        #region ISnmpCredentials Members

        /// <summary>Notifies when field value state has changed.</summary>
        public event EventHandler ErrorStateChanged;

        /// <summary>Gets SNMP version.</summary>
        /// <value>The version.</value>
        public SNMPVersion Version {
            get { return SNMPVersion.SNMPv3; }
        }

        /// <summary>Gets or sets the SNMP V3 user name.</summary>
        /// <value>The name of the user.</value>
        public string UserName {
            // Getters validate too, so reading an empty user name throws WarningException and
            // records the error.
            get {
                OnUserNameValidate(userName);
                return userName;
            }
            // When a value is rejected, the old value stays and the exception propagates to the
            // caller.
            set {
                OnUserNameValidate(value);
                userName = value;
            }
        }

        /// <summary>Gets or sets the SNMP V3 context.</summary>
        /// <value>The context.</value>
        public string Context {
            get { return context; }
            set { context = value; }
        }

        /// <summary>Gets or sets the SNMP V3 authentication method.</summary>
        /// <value>The authentication method.</value>
        public AuthenticationMethod AuthenticationMethod {
            // Changing the method does not revalidate the password. The error state catches up on
            // the next read or write of AuthenticationPassword.
            get { return authenticationMethod; }
            set { authenticationMethod = value; }
        }

        /// <summary>Gets or sets the SNMP V3 authentication password.</summary>
        /// <value>The authentication password.</value>
        public string AuthenticationPassword {
            get {
                OnAuthenticationPasswordValidate(authenticationPassword);
                return authenticationPassword;
            }
            set {
                OnAuthenticationPasswordValidate(value);
                authenticationPassword = value;
            }
        }

        /// <summary>Gets or sets the SNMP V3 encryption method.</summary>
        /// <value>The encryption method.</value>
        public EncryptionMethod EncryptionMethod {
            get { return encryptionMethod; }
            set { encryptionMethod = value; }
        }

        /// <summary>Gets or sets the SNMP V3 encryption password.</summary>
        /// <value>The encryption password.</value>
        public string EncryptionPassword {
            get {
                OnEncryptionPasswordValidate(encryptionPassword);
                return encryptionPassword;
            }
            set {
                OnEncryptionPasswordValidate(value);
                encryptionPassword = value;
            }
        }

        /// <summary>Gets the is valid.</summary>
        /// <value>The is valid.</value>
        public bool IsValid {
            get { return (errorContainer.Count == 0); }
        }
        #endregion

        /// <summary>
        /// SetError returns null when clearing, so it must only be thrown with non-empty text. An
        /// empty resource string would make this throw a NullReferenceException.
        /// </summary>
        protected void OnUserNameValidate(string value) {
            if (string.IsNullOrEmpty(value)) {
                throw SetError("UserName", Properties.Resources.EmptyUserName);
            }

            SetError("UserName", null);
        }

        protected void OnAuthenticationPasswordValidate(string value) {
            if (AuthenticationMethod != AuthenticationMethod.None && string.IsNullOrEmpty(value)) {
                throw SetError("AuthenticationPassword", Properties.Resources.EmptyAuthenticationPassword);
            }

            SetError("AuthenticationPassword", null);
        }
        protected void OnEncryptionPasswordValidate(string value) {
            if (EncryptionMethod != EncryptionMethod.None && string.IsNullOrEmpty(value)) {
                throw SetError("EncryptionPassword", Properties.Resources.EmptyEncryptionPassword);
            }

            SetError("EncryptionPassword", null);
        }

        protected void OnErrorStateChanged(EventArgs e) {
            if (ErrorStateChanged != null) {
                ErrorStateChanged(this, e);
            }
        }

        /// <summary>
        /// Records the message and returns the exception for the caller to throw. ErrorStateChanged
        /// is raised on every recorded error, but on clearing only when the field had an error.
        /// </summary>
        private Exception SetError(string field, string errorText) {
            if (!string.IsNullOrEmpty(errorText)) {
                errorContainer[field] = errorText;
                OnErrorStateChanged(EventArgs.Empty);
                return new WarningException(errorText);
            }

            if (errorContainer.Contains(field)) {
                errorContainer.Remove(field);
                OnErrorStateChanged(EventArgs.Empty);
            }

            return null;
        }
    }
}
