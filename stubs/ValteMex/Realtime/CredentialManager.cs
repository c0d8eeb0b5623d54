// Stand-in for ValteMex.CredentialSetManager: the maker's shared store of SNMP credentials.
// Community strings (SNMP v1/v2c) and named SNMP v3 credential sets are kept in an XML file in the
// user's application-data folder, together with the set last chosen for each device; the user
// edits them in small dialogs (CredentialDialogs.cs). A new store starts with the SNMP default
// community "public".
using System;
using System.Data;
using System.IO;
using System.Linq;

namespace ValteMex.CredentialSetManager
{
    public class CredentialManager
    {
        public string Title { get; set; }

        /// <summary>Text shown above the device box of the credentials dialog.</summary>
        public string DeviceDescription { get; set; }

        /// <summary>
        /// Asks for a device and its credentials. Returns null on cancel; otherwise
        /// {host, community} for v1/v2c and {host, credential set name, user name} for v3.
        /// </summary>
        public string[] ShowSNMPCredentials()
        {
            using (var dialog = new SnmpCredentialsDialog(CredentialStore.Load(), Title, DeviceDescription, null, null, 2, false))
            {
                return dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK ? dialog.ShortResult : null;
            }
        }

        /// <summary>
        /// Shows the credentials of a known device for change. version is 1, 2 or 3; the set name
        /// is the community (v1/v2c) or the v3 set. Returns null on cancel; otherwise
        /// {host, community} for v1/v2c and, for v3, the ten fields host, set name, user, context,
        /// authentication password, type and key, privacy password, type and key.
        /// </summary>
        public string[] ShowModifiableSNMPCredentials(string ip, string credSetName, int version)
        {
            using (var dialog = new SnmpCredentialsDialog(CredentialStore.Load(), Title, DeviceDescription, ip, credSetName, version, true))
            {
                return dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK ? dialog.FullResult : null;
            }
        }

        /// <summary>Lets the user add, change and remove the stored community strings and v3 sets.</summary>
        public void ShowCredentialsManager()
        {
            using (var dialog = new CredentialsManagerDialog(CredentialStore.Load(), Title))
            {
                dialog.ShowDialog();
            }
        }

        /// <summary>
        /// The eight private fields of a v3 set: user, context, authentication password, type and
        /// key, privacy password, type and key. Null when no set has that name.
        /// </summary>
        public string[] GetSNMP3PrivateData(string credSetName)
        {
            DataRow row = CredentialStore.Load().FindSet(credSetName);
            if (row == null)
            {
                return null;
            }
            return CredentialStore.V3Fields.Select(column => row[column] as string ?? string.Empty).ToArray();
        }

        /// <summary>
        /// Every stored credential, in the tables "SNMP2" (column CommunityString) and "SNMP3"
        /// (CredentialSetName and the v3 fields); in each table the ones last chosen for this
        /// device come first.
        /// </summary>
        public DataSet FindCredentialsByIP(string ip)
        {
            return CredentialStore.Load().FindByHost(ip);
        }
    }

    /// <summary>The credentials file: one DataSet read and written as XML.</summary>
    internal sealed class CredentialStore
    {
        internal const string CommunityTable = "SNMP2";
        internal const string V3Table = "SNMP3";
        internal const string DeviceTable = "Devices";
        internal const string CommunityColumn = "CommunityString";
        internal const string SetNameColumn = "CredentialSetName";
        internal const string HostColumn = "Host";
        internal const string VersionColumn = "Version";

        /// <summary>The v3 fields in the order GetSNMP3PrivateData returns them.</summary>
        internal static readonly string[] V3Fields =
        {
            "UserName", "ContextName", "AuthenticationPassword", "AuthenticationType", "AuthenticationKey",
            "PrivatePassword", "PrivateType", "PrivateKey"
        };

        internal const string NoAuthentication = "NoAuthentication";
        internal const string DefaultCommunity = "public";

        private static readonly object __fileLock = new object();

        public static string FilePath =>
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "ValteMex", "SNMPCredentials.xml");

        public DataSet Data { get; }

        private CredentialStore(DataSet data)
        {
            Data = data;
        }

        public DataTable Communities => Data.Tables[CommunityTable];
        public DataTable Sets => Data.Tables[V3Table];
        public DataTable Devices => Data.Tables[DeviceTable];

        private static DataSet CreateSchema()
        {
            var data = new DataSet("Credentials");
            var communities = data.Tables.Add(CommunityTable);
            communities.Columns.Add(CommunityColumn, typeof(string));
            communities.PrimaryKey = new[] { communities.Columns[CommunityColumn] };

            var sets = data.Tables.Add(V3Table);
            sets.Columns.Add(SetNameColumn, typeof(string));
            foreach (string field in V3Fields)
            {
                sets.Columns.Add(field, typeof(string));
            }
            sets.PrimaryKey = new[] { sets.Columns[SetNameColumn] };

            var devices = data.Tables.Add(DeviceTable);
            devices.Columns.Add(HostColumn, typeof(string));
            devices.Columns.Add(VersionColumn, typeof(int));
            devices.Columns.Add(SetNameColumn, typeof(string));
            devices.PrimaryKey = new[] { devices.Columns[HostColumn] };
            return data;
        }

        public static CredentialStore Load()
        {
            DataSet data = CreateSchema();
            lock (__fileLock)
            {
                if (File.Exists(FilePath))
                {
                    data.ReadXml(FilePath, XmlReadMode.IgnoreSchema);
                }
                else
                {
                    data.Tables[CommunityTable].Rows.Add(DefaultCommunity);
                }
            }
            data.AcceptChanges();
            return new CredentialStore(data);
        }

        public void Save()
        {
            lock (__fileLock)
            {
                Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
                string temp = FilePath + ".tmp";
                Data.WriteXml(temp, XmlWriteMode.IgnoreSchema);
                if (File.Exists(FilePath))
                {
                    File.Delete(FilePath);
                }
                File.Move(temp, FilePath);
            }
            Data.AcceptChanges();
        }

        public DataRow FindSet(string name) => name == null ? null : Sets.Rows.Find(name);

        public void AddCommunity(string community)
        {
            if (Communities.Rows.Find(community) == null)
            {
                Communities.Rows.Add(community);
            }
        }

        /// <summary>Adds the set or replaces the fields of the set of that name.</summary>
        public void PutSet(string name, string[] fields)
        {
            DataRow row = FindSet(name);
            if (row == null)
            {
                row = Sets.NewRow();
                row[SetNameColumn] = name;
                Sets.Rows.Add(row);
            }
            for (int i = 0; i < V3Fields.Length; i++)
            {
                row[V3Fields[i]] = fields[i] ?? string.Empty;
            }
        }

        /// <summary>Remembers the credential chosen for a device.</summary>
        public void AssignDevice(string host, int version, string setName)
        {
            DataRow row = Devices.Rows.Find(host);
            if (row == null)
            {
                Devices.Rows.Add(host, version, setName);
            }
            else
            {
                row[VersionColumn] = version;
                row[SetNameColumn] = setName;
            }
        }

        public DataSet FindByHost(string host)
        {
            DataRow device = host == null ? null : Devices.Rows.Find(host);
            string chosen = device?[SetNameColumn] as string;
            bool chosenIsV3 = device != null && (int)device[VersionColumn] == 3;

            var result = new DataSet("Credentials");
            result.Tables.Add(Ordered(Communities, CommunityColumn, chosenIsV3 ? null : chosen));
            result.Tables.Add(Ordered(Sets, SetNameColumn, chosenIsV3 ? chosen : null));
            return result;
        }

        private static DataTable Ordered(DataTable table, string keyColumn, string first)
        {
            DataTable copy = table.Clone();
            copy.PrimaryKey = null;
            foreach (DataRow row in table.Rows.Cast<DataRow>().OrderBy(r => (string)r[keyColumn] == first ? 0 : 1))
            {
                copy.ImportRow(row);
            }
            return copy;
        }
    }
}
