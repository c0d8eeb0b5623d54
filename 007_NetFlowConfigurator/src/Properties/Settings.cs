/*
 * Keeps the user's recent devices and two recent collector lists in an XML file under the local
 * application data folder. Default creates a single instance on first use, loading the file if it
 * exists and falling back to empty lists when the file is missing or unreadable. The Add methods
 * keep each list most-recent-first with at most ten entries. Nothing reaches the disk until Save
 * rewrites the whole file.
 */
using System;
using System.Collections.Specialized;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace NetFlowConfigurator.Properties
{
    /// <summary>Class used to store and manage data related to the application's settings.</summary>
    public class Settings
    {
        /// <summary>
        /// The trailing backslash lets FILE be formed by appending the file name directly, giving
        /// "&lt;local app data&gt;\&lt;company&gt;\&lt;product&gt;\Settings.xml".
        /// </summary>
        public const string DIR_TEMPLATE = "{0}\\{1}\\{2}\\";
        public const string FILE_TEMPLATE = "{0}Settings.xml";

        /// <summary>
        /// Evaluated when the class is initialized, so Application.Instance.Info must already be
        /// available by then.
        /// </summary>
        public static readonly string DIR = string.Format(
            DIR_TEMPLATE,
            // Get the user's local application data folder, preferred option for user data on the local machine.
            Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
            Application.Instance.Info.CompanyName,
            Application.Instance.Info.ProductName);
        public static readonly string FILE = string.Format(FILE_TEMPLATE, DIR);

        private static Settings _this;
        private UserSettings _aModel;
        private XmlSerializer _xmlSD;

        private Settings() {
            _xmlSD = new XmlSerializer(typeof(UserSettings));
            if (File.Exists(FILE)) {
                using (FileStream fileStream = new FileStream(FILE, FileMode.Open)) {
                    try {
                        XmlReaderSettings readerSettings = new XmlReaderSettings();
                        // A DTD is refused and no external resources are resolved while reading
                        // the file.
                        readerSettings.DtdProcessing = DtdProcessing.Prohibit;
                        readerSettings.XmlResolver = null;
                        using (XmlReader reader = XmlReader.Create(fileStream, readerSettings)) {
                            // The as cast yields null for any other result, which leaves _aModel
                            // unset and leads to the empty defaults below.
                            UserSettings model = _xmlSD.Deserialize(reader) as UserSettings;
                            if (!Object.Equals(model, null)) {
                                _aModel = model;
                            }
                        }
                    }
                    catch (XmlException x) {
                        // Malformed XML surfaces as XmlException and content the serializer cannot
                        // map as InvalidOperationException; both are logged and the defaults used.
                        // Other errors, such as a failed open, propagate.
                        new ValteMex.Logging.Log(typeof(Settings)).Info(x);
                    }
                    catch (InvalidOperationException x) {
                        new ValteMex.Logging.Log(typeof(Settings)).Info(x);
                    }
                }
            }

            if (Object.Equals(_aModel, null)) {
                _aModel = new UserSettings();
            }
        }

        /// <summary>
        /// An explicit static constructor stops the runtime from initializing DIR and FILE before
        /// the type is first used.
        /// </summary>
        static Settings() {
        }

        /// <summary>
        /// The first access reads the file from disk; later accesses return the same instance.
        /// </summary>
        public static Settings Default {
            get {
                if (object.Equals(_this, null)) {
                    _this = new Settings();
                }

                return _this;
            }
        }

        /// <summary>Gets or sets the devices.</summary>
        /// <value>The devices.</value>
        public StringCollection Devices {
            get { return _aModel.Devices; }
            // The UserSettings setter ignores null, so assigning null keeps the current list.
            set { _aModel.Devices = value; }
        }

        /// <summary>Gets or sets the collectors1.</summary>
        /// <value>The collectors1.</value>
        public StringCollection Collectors1 {
            get { return _aModel.Collectors1; }
            set { _aModel.Collectors1 = value; }
        }

        /// <summary>Gets or sets the collectors2.</summary>
        /// <value>The collectors2.</value>
        public StringCollection Collectors2 {
            get { return _aModel.Collectors2; }
            set { _aModel.Collectors2 = value; }
        }

        /// <summary>Adds the new device into the devices list.</summary>
        /// <param name="value">The value.</param>
        public void AddDevice(string value) {
            if (object.Equals(_aModel.Devices, null)) {
                _aModel.Devices = new StringCollection();
            }

            AddTo(_aModel.Devices, value);
        }

        /// <summary>Adds the new collector into the collectors1 list.</summary>
        /// <param name="value">The value.</param>
        public void AddCollector1(string value) {
            if (object.Equals(_aModel.Collectors1, null)) {
                _aModel.Collectors1 = new StringCollection();
            }

            AddTo(_aModel.Collectors1, value);
        }

        /// <summary>Adds the new collector into the collectors2 list.</summary>
        /// <param name="value">The value.</param>
        public void AddCollector2(string value) {
            if (object.Equals(_aModel.Collectors2, null)) {
                _aModel.Collectors2 = new StringCollection();
            }

            AddTo(_aModel.Collectors2, value);
        }

        /// <summary>
        /// Keeps the list most-recent-first without duplicates, using the list's own equality
        /// comparison. For example, adding b to [a, b, c] gives [b, a, c], and adding a new value
        /// to a ten-entry list puts it first and drops the last entry. A null value is ignored.
        /// </summary>
        private void AddTo(System.Collections.IList collection, object value) {
            if (value == null) {
                return;
            }

            if (!collection.Contains(value)) {
                // Insert to the top.
                collection.Insert(0, value);

                // Move oldest values.
                if (collection.Count > 10) {
                    collection.RemoveAt(collection.Count - 1);
                }
            }
            else {
                // Otherwise, move to the top.
                collection.Remove(value);
                collection.Insert(0, value);
            }
        }

        /// <summary>Save this instance.</summary>
        public void Save() {
            // Must run before the file is opened, since FileStream does not create missing
            // folders.
            if (!Directory.Exists(DIR)) {
                Directory.CreateDirectory(DIR);
            }

            // Deleting first makes OpenOrCreate start from an empty file; otherwise a shorter
            // document would leave the old file's trailing bytes behind.
            if (File.Exists(FILE)) {
                File.Delete(FILE);
            }

            using (FileStream fileStream = new FileStream(FILE, FileMode.OpenOrCreate)) {
                _xmlSD.Serialize(fileStream, _aModel);
            }
        }

        /// <summary>The user custom settings.</summary>
        [Serializable]
        public class UserSettings
        {
            private StringCollection _devices;
            private StringCollection _collectors1;
            private StringCollection _collectors2;

            /// <summary>
            /// Starting with empty lists keeps the properties non-null even when the XML lacks an
            /// element.
            /// </summary>
            public UserSettings() {
                this._devices = new StringCollection();
                this._collectors1 = new StringCollection();
                this._collectors2 = new StringCollection();
            }
            /// <summary>
            /// Null is ignored, so the lists stay non-null whatever the serializer or callers
            /// assign.
            /// </summary>
            public StringCollection Devices {
                get { return _devices; }
                set {
                    if (!Object.Equals(value, null)) {
                        _devices = value;
                    }
                }
            }

            public StringCollection Collectors1 {
                get { return _collectors1; }
                set {
                    if (!Object.Equals(value, null)) {
                        _collectors1 = value;
                    }
                }
            }

            public StringCollection Collectors2 {
                get { return _collectors2; }
                set {
                    if (!Object.Equals(value, null)) {
                        _collectors2 = value;
                    }
                }
            }
        }
    }
}
