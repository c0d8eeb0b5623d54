/*
 * Reads and writes the FlowCorrelation table of an Access database through OLE DB, handing every
 * command to AccessNetFlowDataStore to run. Rows arrive one at a time from a DNSObject
 * (InsertHost, UpdateHost) or in bulk from a typed FlowCorrelationDataTable (InsertHosts), and
 * those three writers share one static lock. ExistingIPAddresses and TryHostExists let callers
 * skip addresses already stored or queued. CheckExpired queues stale rows into
 * NetFlowAddressToResolve and DeleteExpired removes old ones, but each returns at once unless its
 * flag is true.
 */
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Text;

using ValteMex.Logging;
using ValteMex.NetFlow.Core.NetFlowProcessing;
using ValteMex.NetFlow.Processing;

namespace ValteMex.NetFlow.Core.Access
{
	internal class AccessFlowCorrelationDAL : IFlowCorrelationDAL
	{
		private readonly AccessNetFlowDataStore _dataStore;
		/// <summary>
		/// These flags gate DeleteExpired and CheckExpired respectively; they start false, and
		/// while false those methods return without building a command.
		/// </summary>
		private bool purgingEnabled;
		private bool expirationEnabled;

		public AccessFlowCorrelationDAL(AccessNetFlowDataStore dataStore)
		{
			if (dataStore == null)
				throw new ArgumentNullException("dataStore");
			_dataStore = dataStore;
		}

		public void DeleteExpired(TimeSpan deleteThreshold)
		{
			if (!purgingEnabled)
				return;

			//delete from DB expired data
			string query = @"DELETE FROM FlowCorrelation
								   WHERE CacheDelete < ?";
			using (OleDbCommand command = new OleDbCommand(query)) {
				// Duration() drops the sign, so 30 days and -30 days both give a cutoff of now
				// minus 30 days; rows whose CacheDelete is strictly earlier are removed.
				command.Parameters.Add("@DeleteThreshold", OleDbType.Date).Value = DateTime.Now.Add(-deleteThreshold.Duration());
				command.CommandTimeout = Settings.DBTimeOut;
				this._dataStore.ExecuteNonQuery(command);
			}
		}

		public void CheckExpired(TimeSpan checkThreshold)
		{
			if (!expirationEnabled)
				return;
			
			//get all expired
			string query = @"INSERT INTO NetFlowAddressToResolve (IPAddress, Reason) SELECT IPAddressSort, 0 FROM FlowCorrelation WHERE CacheExpiration <= ?";
			// Copies the key of each row whose CacheExpiration is at or before now minus the
			// threshold into NetFlowAddressToResolve with Reason 0; the FlowCorrelation row itself
			// is kept.
			using (OleDbCommand command = new OleDbCommand(query)) {
				command.Parameters.Add("@CheckThreshold", OleDbType.Date).Value = DateTime.Now.Add(-checkThreshold.Duration());
				this._dataStore.ExecuteNonQuery(command);
			}
		}

		/// <summary>
		/// Static, so every instance shares this lock and InsertHost, InsertHosts and UpdateHost
		/// never run at the same time.
		/// </summary>
		private static object SyncObject = new object();
		private static readonly Log _log = new Log();

		/// <summary>
		/// For backward compatibility, allow for DNS service 
		/// to add information directly into the databasse
		/// </summary>
		/// <param name="dnsobj"></param>
		public void InsertHost(DNSObject dnsobj)
		{
			lock (SyncObject)
			{
				using (_log.Block())
				{
					//insert into DB only if all went well
					string query = @"INSERT INTO FlowCorrelation 
                (IPAddressSort, IPAddress, Hostname, Country, CountryCode, IPAddressGroupID, CacheExpiration, CacheDelete, DomainName, FullHostname)
                VALUES (?, ?, ?, ?, ?, ?, ?, ?, ?, ?)";
					// OLE DB binds parameters to the '?' marks by position and ignores their
					// names, so the Add calls below must follow the INSERT column list, where
					// DomainName comes before FullHostname.
					using (OleDbCommand command = new OleDbCommand(query))
					{
						command.CommandTimeout = Settings.DBTimeOut;
						command.Parameters.Add("@IPAddressSort", OleDbType.Double).Value = dnsobj.IPAddressSort;
						command.Parameters.Add("@IPAddress", OleDbType.VarChar).Value = dnsobj.IPAddress;
						command.Parameters.Add("@Hostname", OleDbType.VarChar).Value = dnsobj.Hostname;
						command.Parameters.Add("@Country", OleDbType.VarChar).Value = dnsobj.Country;
						command.Parameters.Add("@CountryCode", OleDbType.Char).Value = dnsobj.CountryCode;
						command.Parameters.Add("@IPAddressGroupID", OleDbType.Integer).Value = dnsobj.IPAddressGroupID;
						command.Parameters.Add("@CacheExpiration", OleDbType.Date).Value = dnsobj.CacheExpiration;
						command.Parameters.Add("@CacheDelete", OleDbType.Date).Value = dnsobj.CacheDelete;
						command.Parameters.Add("@Domain", OleDbType.VarChar).Value = dnsobj.Domain;
						command.Parameters.Add("@FullHostname", OleDbType.VarChar).Value = dnsobj.FullHostname;
						_dataStore.ExecuteNonQuery(command);
						_log.Debug(@"InsertHost INSERTED 
	 IPAddress=" + dnsobj.IPAddress + " Hostname=" + dnsobj.Hostname + " Domain=" + dnsobj.Domain + @"
	 [Code]Country=[" + dnsobj.CountryCode + "]" + dnsobj.Country + " FullHostname=" + dnsobj.FullHostname + @"
	 IPAddressGroupID=" + dnsobj.IPAddressGroupID + " Expiration=" + dnsobj.CacheExpiration + " Delete=" + dnsobj.CacheDelete);
					}
				}
			}
		}

		/// <summary>
		/// Only an InsertCommand is given to the adapter, so only rows in the Added state have a
		/// command to run.
		/// </summary>
		public void InsertHosts(NetFlowDS.FlowCorrelationDataTable hosts)
		{ lock (SyncObject) {
			using (_log.Block()) {
				using (OleDbConnection connection = this._dataStore.GetNewConnection()) {
					using (OleDbCommand command = GetInsertCommand()) {
						using (OleDbDataAdapter adapter = new OleDbDataAdapter()) {
							command.Connection = connection;
							adapter.InsertCommand = command;
							adapter.Update(hosts);
						}
					}
				}
			}
		}
		}

		private static OleDbCommand GetInsertCommand()
		{
			string query = @"INSERT INTO FlowCorrelation 
                (IPAddressSort, IPAddress, Hostname, Country, CountryCode, IPAddressGroupID, CacheExpiration, CacheDelete, FullHostname, DomainName)
                VALUES(?,?,?,?,?,?,?,?,?,?)";
			// None stops the adapter from writing any values back into the row after each insert.
			OleDbCommand result = new OleDbCommand(query) {
				CommandTimeout = Settings.DBTimeOut,
				UpdatedRowSource = System.Data.UpdateRowSource.None,
				Parameters = {
					{ "@IPAddressSort", OleDbType.Double, 0, "IPAddressSort" },
					{ "@IPAddress", OleDbType.VarChar, 0, "IPAddress" },
					{ "@Hostname", OleDbType.VarChar, 0, "Hostname" },
					{ "@Country", OleDbType.VarChar, 0, "Country" },
					{ "@CountryCode", OleDbType.VarChar, 0, "CountryCode" },
					{ "@IPAddressGroupID", OleDbType.Integer, 0, "IPAddressGroupID" },
					{ "@CacheExpiration", OleDbType.Date, 0, "CacheExpiration" },
					{ "@CacheDelete", OleDbType.Date, 0, "CacheDelete" }, 
					{ "@FullHostname", OleDbType.VarChar, 0, "FullHostname" },
					{ "@DomainName", OleDbType.VarChar, 0, "Domain" }
				}
			};
			return result;
		}

		/// <summary>
		/// A Check request returns true with an empty hostName and no query. Otherwise exists turns
		/// true only once the callback reads a row, and hostName takes the Hostname the callback
		/// read; with no match it stays empty and false is returned.
		/// </summary>
		bool IFlowCorrelationDAL.TryHostExists(DNSObject dnsObject, out string hostName)
		{
			hostName = string.Empty;
			bool exists = false;

			if (dnsObject.FuncID == DNSFunction.Check)
				return true;

			string query = @"SELECT Hostname 
                            FROM FlowCorrelation 
                            WHERE IPAddressSort=?";
			using (OleDbCommand command = new OleDbCommand(query))
			{
				command.Parameters.Add("@IPAddressSort", OleDbType.Double).Value = dnsObject.IPAddressSort;
				command.CommandTimeout = Settings.DBTimeOut;
				string result = string.Empty;
				this._dataStore.ExecuteQuery(command, reader =>
					{
						result = reader.GetString(0);
						exists = true;
						return true;
					});

				hostName = result;
			}
			return exists;
		}

		/// <summary>
		/// Returns the given addresses that are already in FlowCorrelation or queued in
		/// NetFlowAddressToResolve, in ascending order. UNION ALL keeps duplicates, so an address
		/// in both tables appears twice. An empty collection returns early, before an empty 'IN ()'
		/// could be built.
		/// </summary>
		public List<double> ExistingIPAddresses(System.Collections.Generic.ICollection<double> allIPAddress)
		{
			if (allIPAddress.Count == 0)
				return new List<double>();
			StringBuilder allAddresses = new StringBuilder();
			// Join all addresses together for query
			bool needsSeparator = false;
			// Values are written into the SQL text, not bound: { 5, 12 } becomes '5,12', and that
			// same text fills both IN clauses through {0}.
			foreach (double ip in allIPAddress)
			{
				if (needsSeparator)
					allAddresses.Append(",");
				allAddresses.Append(ip);
				needsSeparator = true;
			}

			string selectAllInOne = string.Format(
								  @"SELECT IPAddressSort 
                      FROM FlowCorrelation 
                      WHERE IPAddressSort IN ({0}) 
                      UNION ALL 
                        SELECT IPAddress 
                        FROM NetFlowAddressToResolve 
                        WHERE IPAddress IN ({0}) 
                        ORDER BY IPAddressSort ASC", allAddresses);
			List<double> existingIPAddresses = new List<double>();
			this._dataStore.ExecuteQuery(selectAllInOne, reader =>
				{
					existingIPAddresses.Add(reader.GetDouble(0));
					return true;
				});
			return existingIPAddresses;
		}

		/// <summary>
		/// For backward compatibility, allow for DNS service 
		/// to add information directly into the database
		/// </summary>
		/// <param name="dnsObject"></param>
		public void UpdateHost(DNSObject dnsObject)
		{
			// Only Hostname, the two cache dates, DomainName and FullHostname change; Country,
			// CountryCode and IPAddressGroupID stay as stored even though the debug message prints
			// them.
			lock (SyncObject)
			{
				using (_log.Block())
				{
					//insert into DB only if all went well
					string query = @"UPDATE FlowCorrelation 
                                       SET  Hostname = ?,
                                            CacheExpiration = ?,
                                            CacheDelete = ?,
                                            DomainName = ?,
                                            FullHostname = ?
                                       WHERE IPAddressSort = ?";
					using (OleDbCommand command = new OleDbCommand(query))
					{
						command.Parameters.Add("@Hostname", OleDbType.VarChar).Value = dnsObject.Hostname;
						command.Parameters.Add("@CacheExpiration", OleDbType.Date).Value = dnsObject.CacheExpiration;
						command.Parameters.Add("@CacheDelete", OleDbType.Date).Value = dnsObject.CacheDelete;
						command.Parameters.Add("@DomainName", OleDbType.VarChar).Value = dnsObject.Domain;
						command.Parameters.Add("@FullHostname", OleDbType.VarChar).Value = dnsObject.FullHostname;
						// Added last because its '?' sits in the WHERE clause, after the five SET
						// values.
						command.Parameters.Add("@IPAddressSort", OleDbType.Double).Value = dnsObject.IPAddressSort;
						_dataStore.ExecuteNonQuery(command);

						if (_log.IsDebugEnabled)
							_log.DebugFormat(@"UpdateFlowCorrelation UPDATED IPAddress={0} Hostname={1} Domain={2}[Code]Country=[{3}]{4} FullHostname={5}IPAddressGroupID={6} Expiration={7} Delete={8}",
								dnsObject.IPAddress,
								dnsObject.Hostname,
								dnsObject.Domain,
								dnsObject.CountryCode,
								dnsObject.Country,
								dnsObject.FullHostname,
								dnsObject.IPAddressGroupID,
								dnsObject.CacheExpiration,
								dnsObject.CacheDelete);
					}
				}
			}
		}
	}
}
