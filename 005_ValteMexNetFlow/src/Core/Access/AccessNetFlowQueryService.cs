/*
 * Answers NetFlow traffic questions by building Jet SQL, running it through the shared
 * AccessNetFlowDataStore and shaping the rows into DataTables and DataSets. Summary methods return
 * rows ranked by TotalBytes, trimmed to the limit and given a Traffic percentage column and
 * display captions. Stats methods first build such a summary and add it to a DataSet. They then
 * seed a DT-keyed Stats table with one column per summary key, run an aggregate query restricted
 * to those keys, and pivot its rows into that table; an empty summary returns the set with an
 * empty Stats table. Every query except the two date lookups carries the interface and direction
 * condition from the instance's filter properties.
 */
using System;
using System.Data.OleDb;
using ValteMex.Logging;
using System.Data;
using System.Data.Common;

namespace ValteMex.NetFlow.Core.Access
{
	/// <summary>
	/// Holds only a store reference and two filter values. Clone hands the same store object to the
	/// new instance and copies the filters.
	/// </summary>
	internal class AccessNetFlowQueryService : INetFlowQueryService
	{
		public AccessNetFlowQueryService(AccessNetFlowDataStore store)
		{
			// A null store is rejected up front because every query method calls through it.
			if(store==null)
				throw new ArgumentNullException("store");
			_store = store;
		}

		/// <summary>
		/// Read by GetInterfaceStatement each time a query string is built, so a change affects the
		/// next query and not tables already returned.
		/// </summary>
		public int InterfaceIndex
		{
			get { return _interfaceIndex; }
			set { _interfaceIndex = value; }
		}
		/// <summary>
		/// Combined with InterfaceIndex by DBFunctions.GetInterfaceStatement into the condition
		/// that every query carries except GetMinDate and GetMaxDate.
		/// </summary>
		public TrafficDirection TrafficDirection
		{
			get { return _trafficDirection; }
			set { _trafficDirection = value; }
		}

		public DateTime GetMinDate()
		{
			#region sql
			// TOP 1 with ascending order gives the earliest DT; ORDER BY 1 refers to the first
			// selected column.
			string queryString = "SELECT TOP 1 FlowStats.DT FROM FlowStats ORDER BY 1 ASC";
			#endregion

			// Keeps DateTime.MinValue if the reader callback is never invoked.
			DateTime retVal = DateTime.MinValue;
			_store.ExecuteQuery(queryString, (DbDataReader reader) =>
			{
				retVal = reader.GetDateTime(0);
				return true;
			});
			return retVal;
		}
		public DateTime GetMaxDate()
		{
			#region sql
			// Same lookup as GetMinDate but descending, giving the latest DT.
			string queryString = "SELECT TOP 1 FlowStats.DT FROM FlowStats ORDER BY 1 DESC";
			#endregion

			// Keeps DateTime.MaxValue if the callback never runs, mirroring GetMinDate.
			DateTime retVal = DateTime.MaxValue;
			_store.ExecuteQuery(queryString, (DbDataReader reader) =>
			{
				retVal = reader.GetDateTime(0);
				return true;
			});
			return retVal;
		}

		public DataTable GetApplications()
		{
			// Whole time range with limit 0, which the three-argument overload raises to
			// ApplicationMaxLimit.
			return GetApplications(DateTime.MinValue, DateTime.MaxValue);
		}
		public DataTable GetApplications(DateTime startTime, DateTime endTime)
		{
			return this.GetApplications(0, startTime, endTime);
		}
		public DataTable GetApplications(int limit, DateTime startTime, DateTime endTime)
		{

			//we will enforce a limit of 200 ports to save time
			if (limit <= 0 || limit > ApplicationMaxLimit)
				limit = ApplicationMaxLimit;

            #region sql
            // Source ports and destination ports are each grouped per port and protocol and cut to
            // TOP limit*2 before the UNION ALL. The outer query then sums both sides per port and
            // protocol and keeps TOP limit. With limit 50, each side returns at most 100 rows and
            // the result at most 50. Port 0 is excluded on both sides. A flow whose source and
            // destination ports are equal adds its bytes under that port from both sides. ORDER BY
            // 3 points at TotalBytes.
            string queryString = string.Format(@"SELECT {0} TopApplications.Application, TopApplications.Protocol, SUM(TopApplications.TotalBytes) AS TotalBytes, SUM(TopApplications.TotalPackets) AS TotalPackets
                                FROM
                                (
                                    SELECT {1} FlowStats.SourcePort AS Application, FlowStats.Protocol AS Protocol, SUM(FlowStats.TotalBytes) AS TotalBytes, SUM(FlowStats.TotalPackets) AS TotalPackets
                                    FROM FlowStats
                                    WHERE FlowStats.SourcePort > 0 AND {2} AND {3}
                                    GROUP BY FlowStats.SourcePort, FlowStats.Protocol
                                    ORDER BY 3 DESC
                                    UNION ALL
                                        SELECT {1} FlowStats.DestPort AS Application, FlowStats.Protocol AS Protocol, SUM(FlowStats.TotalBytes) AS TotalBytes, SUM(FlowStats.TotalPackets) AS TotalPackets
                                        FROM FlowStats
                                        WHERE FlowStats.DestPort > 0 AND {2} AND {3}
                                        GROUP BY FlowStats.DestPort, FlowStats.Protocol
                                        ORDER BY 3 DESC
                                )AS TopApplications
                                GROUP BY Application, Protocol
                                ORDER BY 3 DESC", DBFunctions.GetTOPStatement(limit), DBFunctions.GetTOPStatement(limit * 2), FormatDateForDB(startTime, endTime), GetInterfaceStatement());
            #endregion
            // Named SummaryTableName so CreateStatsTable can find it once GetApplicationStats adds
            // it to a DataSet.
            DataTable summary = new DataTable(SummaryTableName);
			_store.ExecuteQuery(queryString, summary);

			// Trims rows past the limit, then adds the Traffic percentage and captions.
			FixSummaryTable(limit, summary);
			return summary;
		}
		static private void FixSummaryTable(int limit, DataTable table)
		{
			using(_log.Block())
			{
				// Trims only for a positive limit. GetDomains passes -1 and GetProtocols can pass
				// 0, and both leave every row in place.
				if (limit > 0 && table.Rows.Count > limit)
				{
					int removeCount = table.Rows.Count - limit;
					for (int currRemCount = 0; currRemCount < removeCount; currRemCount++)
					{
						// Removing at index limit each time works because later rows shift down.
						// With 7 rows and limit 5, removeCount is 2 and index 5 is removed twice,
						// leaving rows 0 to 4.
						table.Rows.RemoveAt(limit);
					}
				}
				// Percentages are computed after trimming, so the Traffic column sums to 100 over
				// the rows returned, not over all traffic.
				FixSummaryTable(table);
			}
		}

		public DataTable GetApplicationStats()
		{
            #region sql
            // Jet crosstab: TRANSFORM gives the cell value, SELECT DT the row key, and PIVOT one
            // column per distinct port; IIF turns empty cells into 0. TOP ApplicationMaxLimit
            // counts (DT, port, protocol) groups ranked by bytes, not distinct ports. There is no
            // date filter, so rows span every stored DT.
            string queryString = string.Format(@"TRANSFORM IIF(IsNull(Sum(FlowStats2.TotalBytes)), 0, Sum(FlowStats2.TotalBytes)) AS TotalBytes
                    SELECT FlowStats2.DT
                    FROM 
                    (
                        SELECT TOP {1} AllApps.DT, AllApps.Application, SUM(AllApps.TotalBytes) AS TotalBytes
                        FROM 
                        (
                            SELECT FlowStats.DT, FlowStats.SourcePort AS Application, FlowStats.Protocol AS Protocol, SUM(FlowStats.TotalBytes) AS TotalBytes
                            FROM FlowStats
                            WHERE FlowStats.SourcePort > 0 AND {0}
                            GROUP BY FlowStats.DT, FlowStats.SourcePort, FlowStats.Protocol
                            ORDER BY 3 DESC
                            UNION ALL
                                SELECT FlowStats.DT, FlowStats.DestPort AS Application, FlowStats.Protocol AS Protocol, SUM(FlowStats.TotalBytes) AS TotalBytes
                                FROM FlowStats
                                WHERE FlowStats.DestPort > 0 AND {0}
                                GROUP BY FlowStats.DT, FlowStats.DestPort, FlowStats.Protocol
                                ORDER BY 3 DESC
                         )AllApps
                         GROUP BY AllApps.DT, AllApps.Application, AllApps.Protocol
                         ORDER BY 3 DESC
                    )AS FlowStats2
                    GROUP BY FlowStats2.DT
                    ORDER BY 1 DESC
                    PIVOT FlowStats2.Application;", GetInterfaceStatement(), ApplicationMaxLimit);
            #endregion
            DataTable table = new DataTable("Applications");
			_store.ExecuteQuery(queryString, table);
 
			return table;
		}

		public DataSet GetApplicationStats(int limit, DateTime startTime, DateTime endTime)
		{
			
			DataSet dataSet = new DataSet("ApplicationStats");
			
			// The summary must be in the set before CreateStatsTable runs, because that method
			// looks it up by name to seed one column per port.
			DataTable topApps = GetApplications(limit, startTime, endTime);
			dataSet.Tables.Add(topApps);

			DataTable statsTable = CreateStatsTable(dataSet, "Application");

			// With no ranked ports the IN list would be empty, so the aggregate query is skipped
			// and the set returns with an empty Stats table.
			if(topApps.Rows.Count==0)
				return dataSet;

            #region sql
            // Sums bytes per DT and port across protocols and both sides, without the port > 0
            // filter. The IN list built from the summary's Application values limits rows to the
            // ranked ports.
            string aggregateQuery = string.Format(@"SELECT FlowStats2.DT, Application, Sum(FlowStats2.TotalBytes) As TotalBytes
                        FROM 
                        (
                            SELECT DT, SourcePort AS Application, TotalBytes
                                FROM FlowStats
                                WHERE {0} AND {2}
                            UNION ALL 
                                SELECT DT, DestPort AS Application, TotalBytes
                                FROM FlowStats
                                WHERE {0} AND {2}
                        )AS FlowStats2
                    WHERE FlowStats2.Application IN
                    (
                        {1}
                    )
                    GROUP BY FlowStats2.DT, FlowStats2.Application", FormatDateForDB(startTime, endTime), DBFunctions.GetDelimmitted(topApps, "Application"), GetInterfaceStatement());
            #endregion
            IDataReader reader = _store.ExecuteQuery(aggregateQuery);

			// Pivot names columns by the string form of each port. When that matches the seeded
			// names, each (DT, port) total lands in the seeded long column.
			Pivot(statsTable, reader, "DT", "Application", "TotalBytes");

			return dataSet;
		}

		public DataTable GetApplicationStats(UInt16 port)
		{
            #region sql
            // The endpoint is the host on the side that uses the port: SourceIPSort when the port
            // is the source port, DestIPSort when it is the destination port. Joining
            // FlowCorrelation turns the sort value into IPAddress, which becomes the crosstab
            // column. There is no date filter.
            string queryString = string.Format(@"TRANSFORM IIF(IsNull(Sum(FlowStats2.TotalBytes)), 0, Sum(FlowStats2.TotalBytes)) AS TotalBytes
                        SELECT FlowStats2.DT
                        FROM
                        (
                            SELECT DT, TotalBytes, SourceIPSort AS Endpoint
                                FROM FlowStats  
                                WHERE SourcePort={0} AND {1}
                            UNION ALL 
                                SELECT DT, TotalBytes, DestIPSort AS Endpoint
                                FROM FlowStats  
                                WHERE DestPort={0} AND {1}
                        )AS FlowStats2
                        INNER JOIN FlowCorrelation ON FlowStats2.Endpoint=FlowCorrelation.IPAddressSort
                        GROUP BY FlowStats2.DT
                        PIVOT IPAddress;", port, GetInterfaceStatement());
            #endregion
            DataTable table = new DataTable("Application");
			_store.ExecuteQuery(queryString, table);

			// Turns underscores in the pivoted column names into dots, so a column named 10_1_2_3
			// becomes 10.1.2.3.
			FixIPAddressColumnCaptions(table);

			return table;
		}
		public DataSet GetApplicationStats(UInt16 port, int limit)
		{
			return GetApplicationStats(port, limit, DateTime.MinValue, DateTime.MaxValue);
		}
		public DataSet GetApplicationStats(UInt16 port, int limit, DateTime startTime, DateTime endTime)
		{
			
			DataSet dataSet = new DataSet("ApplicationStats");
			// Summary of the endpoints that used the port most, listed by IPAddress string.
			DataTable topEndpoints = GetTopEndpointsForApplication(port, limit, startTime, endTime);
			dataSet.Tables.Add(topEndpoints);

			DataTable statsTable = CreateStatsTable(dataSet, IPAddressColumnName);

			if (topEndpoints.Rows.Count == 0)
				return dataSet;

			// Each summary IPAddress string is paired with PacketHelper.GetAddressForDb, because
			// the IN list below is compared with the numeric Endpoint sort values, not with
			// address strings.
			ColumnEnumerator<string, double> enumerator = new ColumnEnumerator<string, double>(topEndpoints, IPAddressColumnName, new Converter<string, double>(PacketHelper.GetAddressForDb));
			
            #region sql
            // Bytes per DT and endpoint for the port, restricted to the ranked endpoints. Rows are
            // keyed by FlowCorrelation.IPAddress so the pivot names match the seeded IPAddress
            // columns.
            string aggregateQuery = string.Format(@"SELECT FlowStats2.DT, FlowCorrelation.IPAddress AS IPAddress, Sum(FlowStats2.TotalBytes) AS TotalBytes
                            FROM
                            (
                                SELECT DT, TotalBytes, SourceIPSort AS Endpoint
                                    FROM FlowStats  
                                    WHERE SourcePort={0} AND {2} AND {3}
                                UNION ALL 
                                    SELECT DT, TotalBytes, DestIPSort AS Endpoint
                                    FROM FlowStats  
                                    WHERE DestPort={0} AND {2} AND {3}
                            )AS FlowStats2
                            INNER JOIN FlowCorrelation ON FlowStats2.Endpoint=FlowCorrelation.IPAddressSort
                            WHERE Endpoint IN
                            (
                                {1}
                            )
                            GROUP BY FlowStats2.DT, FlowCorrelation.IPAddress", port,DBFunctions.GetDelimmitted(enumerator), FormatDateForDB(startTime, endTime), GetInterfaceStatement());
            #endregion
            IDataReader reader = _store.ExecuteQuery(aggregateQuery);

			Pivot(statsTable, reader, "DT", IPAddressColumnName, "TotalBytes");

			return dataSet;
		}

		public DataTable GetConversations(string address, int limit, DateTime startTime, DateTime endTime)
		{
			// A malformed address fails with ApplicationException before any SQL is built. A null
			// address raises ArgumentNullException from IPAddress.Parse, which is not caught.
			ValidateIPAddress(address);
			// Numeric form of the address, compared with SourceIPSort and DestIPSort in the query.
			double addressSort = PacketHelper.GetAddressForDb(address);

            #region sql
            // 'Source' rows come from flows sent to the given address, so the peer is the source;
            // 'Destination' rows are flows it sent. Each side keeps TOP limit*2 groups of peer,
            // ports and protocol. The join adds the peer's IPAddress and Hostname. TOP limit
            // applies both in the grouped query and in the outer SELECT * wrapper. ORDER BY 5, 6
            // and 7 each point at TotalBytes in their select list.
            string queryString = string.Format(@"Select {0} * FROM (
                                Select {0} FlowCorrelation.IPAddress AS IPAddress, FlowCorrelation.Hostname AS Hostname, SourcePort, DestPort, Protocol, Direction, SUM(S1.TotalBytes) AS TotalBytes, SUM(S1.TotalPackets) AS TotalPackets
                                FROM
                                (
                                    Select {1} Endpoint, SourcePort, DestPort, Protocol, 'Source' AS Direction, SUM(TopSrcEndpoints.TotalBytes) As TotalBytes, SUM(TopSrcEndpoints.TotalPackets) As TotalPackets
                                    FROM
                                    (
                                        SELECT FlowStats.SourceIPSort AS Endpoint, SourcePort, DestPort, Protocol, Sum(FlowStats.TotalBytes) AS TotalBytes, Sum(FlowStats.TotalPackets) AS TotalPackets
                                        FROM FlowStats
                                        WHERE {2} AND {3} AND DestIPSort = {4}
                                        GROUP BY SourceIPSort, SourcePort, DestPort, Protocol
                                        ORDER BY 5 DESC
                                    ) AS TopSrcEndpoints
                                    GROUP BY Endpoint, SourcePort, DestPort, Protocol
                                    ORDER BY 6 DESC
                                    UNION ALL
                                    Select {1} Endpoint, SourcePort, DestPort, Protocol, 'Destination' AS Direction, SUM(TopDestEndpoints.TotalBytes) As TotalBytes, SUM(TopDestEndpoints.TotalPackets) As TotalPackets
                                    FROM
                                    (
                                        SELECT FlowStats.DestIPSort AS Endpoint, SourcePort, DestPort, Protocol, Sum(FlowStats.TotalBytes) AS TotalBytes, Sum(FlowStats.TotalPackets) AS TotalPackets
                                        FROM FlowStats
                                        WHERE {2} AND {3} AND SourceIPSort = {4}
                                        GROUP BY DestIPSort, SourcePort, DestPort, Protocol
                                        ORDER BY 5 DESC
                                    ) AS TopDestEndpoints
                                    GROUP BY Endpoint, SourcePort, DestPort, Protocol
                                    ORDER BY 6 DESC
                                )S1
                                INNER JOIN FlowCorrelation on S1.Endpoint=FlowCorrelation.IPAddressSort
                                GROUP BY FlowCorrelation.IPAddress, SourcePort, DestPort, Protocol, Direction, FlowCorrelation.Hostname
                                ORDER BY 7 DESC)", DBFunctions.GetTOPStatement(limit), DBFunctions.GetTOPStatement(limit * 2), FormatDateForDB(startTime, endTime), GetInterfaceStatement(), addressSort);
            #endregion

            // Named SummaryTableName because FillConversationStatsTable later fetches it from the
            // DataSet by that name.
            DataTable summary = new DataTable(SummaryTableName);
			_store.ExecuteQuery(queryString, summary);
			FixSummaryTable(limit, summary);
			return summary;
		}
		public DataTable GetConversations(int limit, DateTime startTime, DateTime endTime)
		{
            #region sql
            // Each FlowStats row is joined twice to FlowCorrelation, as f1 for the source and f2
            // for the destination. Flows with either address missing from FlowCorrelation drop out
            // of the inner joins. DT is grouped on but not selected, so one conversation seen in
            // several periods yields several rows. ORDER BY 8 is TotalBytes.
            string queryString = string.Format(@"SELECT {0} f1.IPAddress AS SourceIPAddress, f1.Hostname AS SourceHostname, SourcePort, f2.IPAddress AS DestIPAddress, f2.Hostname AS DestHostname, DestPort, Protocol, SUM(FlowStats.TotalBytes) AS TotalBytes, SUM(FlowStats.TotalPackets) AS TotalPackets
                        FROM ((FlowStats AS FlowStats
                            INNER JOIN FlowCorrelation AS f1 ON FlowStats.SourceIPSort=f1.IPAddressSort)
                            INNER JOIN FlowCorrelation AS f2 ON FlowStats.DestIPSort=f2.IPAddressSort)
                        WHERE {1} AND {2}
                        GROUP BY DT, SourceIPSort, DestIPSort, SourcePort, DestPort, Protocol, f1.IPAddress, f2.IPAddress, f2.Hostname, f1.Hostname
                        ORDER BY 8 DESC", DBFunctions.GetTOPStatement(limit), GetInterfaceStatement(), FormatDateForDB(startTime, endTime));
            #endregion

            // Named Conversations; GetConversationStats renames it before adding it to its set.
            DataTable summary = new DataTable("Conversations");
			_store.ExecuteQuery(queryString, summary);

			FixSummaryTable(limit, summary);
			return summary;
		}
		public DataSet GetConversationStats(int limit, DateTime startTime, DateTime endTime)
		{
			DataSet dataSet = new DataSet("ConversationStats");
			// Created before the summary exists, so it has only the DT column; conversation
			// columns are added once the row count is known.
			DataTable statsTable = CreateStatsTable(dataSet);

			DataTable topConversations = GetConversations(limit, startTime, endTime);
			// Renamed to the Summary name used by the other stats sets.
			topConversations.TableName = SummaryTableName;
			dataSet.Tables.Add(topConversations);

			if (topConversations.Rows.Count == 0)
				return dataSet;

			// Adds columns 1 to n, one per summary row. Each row's column is found later by the
			// string of the ID assigned below.
			AddConversationColumns(statsTable, topConversations);

			int conversationIndex = 1;
			// Added after percentages and captions were set, so the ID column has no ColumnHelper
			// caption and no part in Traffic. SetOrdinal(0) moves it first and shifts the other
			// columns right.
			DataColumn conversationIdColumn = topConversations.Columns.Add(ConversationIDColumnName, typeof(int));
			conversationIdColumn.SetOrdinal(0);
			foreach (DataRow row in topConversations.Rows)
			{
				row[conversationIdColumn.Ordinal] = conversationIndex;
				// The summary holds address strings, so they are converted back to sort values to
				// query this conversation's detail.
				string address = row["SourceIPAddress"].ToString();
				double sourceIPSort = PacketHelper.GetAddressForDb(address);
				ushort sourcePort = Convert.ToUInt16(row["SourcePort"]);
				ushort destPort = Convert.ToUInt16(row["DestPort"]);
				byte protocol = Convert.ToByte(row["Protocol"]);
				address = row["DestIPAddress"].ToString();
				double destIPSort = PacketHelper.GetAddressForDb(address);
				
				// Destination values come first here, matching the helper's parameter list and not
				// GetConversationDetail's.
				FillConversationStatsTable(statsTable, destIPSort, destPort, protocol, sourceIPSort, sourcePort, conversationIndex, startTime, endTime);
				conversationIndex += 1;
			}
			return dataSet;
		}
		private DataTable GetConversationDetail(double sourceIPSort, double destIPSort, ushort sourcePort, ushort destPort, byte protocol, DateTime startTime, DateTime endTime)
		{
			DataTable statsTable = new DataTable();
            #region sql
            // Unlike the other queries, the addresses, ports, protocol and dates are passed as
            // OleDb parameters, and only the interface condition is spliced in as text. The result
            // has DT in column 0 and TotalBytes in column 1, which FillConversationStatsTable
            // reads by index.
            string commandText = string.Format(@"SELECT DT, SUM(FlowStats.TotalBytes) AS TotalBytes
                        FROM FLowStats
                        WHERE (SourceIPSort=? AND DestIPSort=?) AND SourcePort=? AND DestPort=? AND Protocol=? AND (DT>=? AND DT<=?) AND {0}
                        GROUP BY DT
                        ORDER BY 1 DESC", GetInterfaceStatement());
            #endregion

            using (OleDbCommand command = new OleDbCommand(commandText))
			{
				// OleDb binds '?' markers by position, not by name. These Add calls must stay in
				// marker order: source IP, destination IP, source port, destination port,
				// protocol, start, end.
				command.Parameters.Add("@SourceIP", OleDbType.Double).Value = sourceIPSort;
				command.Parameters.Add("@DestIP", OleDbType.Double).Value = destIPSort;
				command.Parameters.Add("@SourcePort", OleDbType.UnsignedSmallInt).Value = sourcePort;
				command.Parameters.Add("@DestPort", OleDbType.UnsignedSmallInt).Value = destPort;
				command.Parameters.Add("@Protocol", OleDbType.TinyInt).Value = protocol;
				command.Parameters.Add("@StartDate", OleDbType.Date).Value = startTime;
				command.Parameters.Add("@EndDate", OleDbType.Date).Value = endTime;
				_store.ExecuteQuery(command, statsTable);
			}
			return statsTable;
		}
		

		public DataSet GetConversationStats(string source, int limit)
		{
			return GetConversationStats(source, limit, DateTime.MinValue, DateTime.MaxValue);
		}
		public DataSet GetConversationStats(string ipAddress, int limit, DateTime startTime, DateTime endTime)
		{
			// Checked here as well as in GetConversations, so a bad address fails before the
			// DataSet is built.
			ValidateIPAddress(ipAddress);
			DataSet dataSet = new DataSet("ConversationStats");
			// Adds a Stats table with only DT; FillConversationStatsTable finds it by name and
			// adds the conversation columns.
			CreateStatsTable(dataSet);

			DataTable topConversations = GetConversations(ipAddress, limit, startTime, endTime);
			dataSet.Tables.Add(topConversations);
			if (topConversations.Rows.Count == 0)
				return dataSet;

			// Sort value of the queried address; each conversation pairs it with the peer from a
			// summary row.
			double ipSort = PacketHelper.GetAddressForDb(ipAddress);
			FillConversationStatsTable(dataSet, ipSort, startTime, endTime);

			return dataSet;
		}
		private void FillConversationStatsTable(DataSet dataSet, double ipSort, DateTime startTime, DateTime endTime)
		{
			// Both tables are fetched by name, so they must carry SummaryTableName and
			// StatsTableName.
			DataTable summary = dataSet.Tables[SummaryTableName];
			DataTable statsTable = dataSet.Tables[StatsTableName];
			// Same ID column setup as GetConversationStats: added after the percentages and placed
			// first.
			DataColumn conversationIdColumn = summary.Columns.Add(ConversationIDColumnName, typeof(int));
			conversationIdColumn.SetOrdinal(0);
			AddConversationColumns(statsTable, summary);

			int conversationIndex = 1;
			foreach (DataRow row in summary.Rows)
			{
				row[conversationIdColumn.Ordinal] = conversationIndex;
				// Peer address of this conversation, from the IPAddress column produced by
				// GetConversations(address, ...).
				string address = row[IPAddressColumnName].ToString();
				double endpointSort = PacketHelper.GetAddressForDb(address);
				string direction = (string)row["Direction"];
				ushort sourcePort = Convert.ToUInt16(row["SourcePort"]);
				ushort destPort = Convert.ToUInt16(row["DestPort"]);
				byte protocol = Convert.ToByte(row["Protocol"]);
				double sourceIPSort;
				double destIPSort;
				// 'Source' means the peer sent to the queried address, so the peer is the source.
				// Any other value, here 'Destination', makes the queried address the source.
				if (direction == "Source")
				{
					sourceIPSort = endpointSort;
					destIPSort = ipSort;
				}
				else
				{
					sourceIPSort = ipSort;
					destIPSort = endpointSort;
				}

				FillConversationStatsTable(statsTable, destIPSort, destPort, protocol, sourceIPSort, sourcePort, conversationIndex, startTime, endTime);
				conversationIndex += 1;
			}
		}
		/// <summary>
		/// Adds one long column per summary row, named "1".."n", which matches the conversation
		/// numbers given to the rows.
		/// </summary>
		private static void AddConversationColumns(DataTable statsTable, DataTable summaryTable)
		{
			for (int index = 0; index < summaryTable.Rows.Count; index++)
			{
				DataColumn column = statsTable.Columns.Add((index + 1).ToString(), typeof(long));
				// Rows added later that get no value for this conversation read DefaultValue in
				// this column.
				column.DefaultValue = DefaultValue;
			}
		}
		private void FillConversationStatsTable(DataTable statsTable, double destIPSort, UInt16 destPort, byte protocol, double sourceIPSort, UInt16 sourcePort, int conversationIndex, DateTime startTime, DateTime endTime)
		{
			// Per-DT byte totals for this one conversation within the time range.
			DataTable detailTable = GetConversationDetail(sourceIPSort, destIPSort, sourcePort, destPort, protocol, startTime, endTime);
			// Column named after the conversation number, as created by AddConversationColumns.
			// IndexOf returns -1 if no such name exists.
			int ordinal = statsTable.Columns.IndexOf(conversationIndex.ToString());

			foreach (DataRow row in detailTable.Rows)
			{
				DateTime date = (DateTime)row[0];
				object totalBytes = row[1];
				long totalBytesLong = Convert.ToInt64(totalBytes);

				// Find uses the DT primary key set by CreateStatsTable. All conversations share
				// one row per DT, each writing its own column.
				DataRow statsRow = statsTable.Rows.Find(date);
				if (statsRow == null)
					statsRow = statsTable.Rows.Add(date);
				statsRow[ordinal] = totalBytesLong;
			}
		}

		public DataTable GetDomains()
		{
			// Limit -1 reaches the trimming step as a non-positive value, so nothing is trimmed.
			return GetDomains(-1, DateTime.MinValue, DateTime.MaxValue);
		}
		public DataTable GetDomains(DateTime startTime, DateTime endTime)
		{
			return GetDomains(-1, startTime, endTime);
		}
		public DataTable GetDomains(int limit, DateTime startTime, DateTime endTime)
		{
            #region sql
            // Each flow's source address is joined to its domain on one side and its destination
            // address on the other, skipping empty names; the two sides are summed per domain. A
            // flow whose two addresses share a domain adds to that domain from both sides. Each
            // side keeps TOP limit*2, and the outer query keeps TOP limit.
            string queryString = string.Format(@"SELECT {0} DomainName, SUM(S1.TotalBytes) AS TotalBytes, SUM(S1.TotalPackets) AS TotalPackets
                                FROM
                                (
                                    SELECT {1} FlowCorrelation.DomainName AS DomainName, SUM(FlowStats.TotalBytes) AS TotalBytes, SUM(FlowStats.TotalPackets) AS TotalPackets
                                    FROM FlowStats  
                                    INNER JOIN FlowCorrelation on Flowstats.SourceIPSort = FlowCorrelation.IPAddressSort  
                                    WHERE {2} AND len(FlowCorrelation.DomainName) > 0 AND {3}
                                    GROUP BY FlowCorrelation.DomainName  
                                    ORDER BY 2 DESC
                                    UNION ALL 
                                        SELECT {1} FlowCorrelation.DomainName as DomainName, SUM(FlowStats.TotalBytes) AS TotalBytes, SUM(FlowStats.TotalPackets) AS TotalPackets
                                        FROM FlowStats  
                                        INNER JOIN FlowCorrelation on Flowstats.DestIPSort = FlowCorrelation.IPAddressSort  
                                        WHERE {2} AND len(FlowCorrelation.DomainName) > 0 AND {3}
                                        GROUP BY FlowCorrelation.DomainName 
                                        ORDER BY 2 DESC
                                ) AS S1
                                GROUP BY DomainName  
                                ORDER BY 2 DESC", DBFunctions.GetTOPStatement(limit), DBFunctions.GetTOPStatement(limit * 2), FormatDateForDB(startTime, endTime), GetInterfaceStatement());
            #endregion

            DataTable summary = new DataTable(SummaryTableName);
			_store.ExecuteQuery(queryString, summary);

			FixSummaryTable(limit, summary);
			return summary;
		}
		
		public DataTable GetDomainStats()
		{
			DataTable table = new DataTable("Domains");
            #region sql
            // Crosstab of bytes per DT, one column per non-empty domain name, across all stored DT
            // values with no ranking or date filter.
            string queryString = string.Format(@"TRANSFORM IIF(IsNull(Sum(FlowStats2.TotalBytes)), 0, Sum(FlowStats2.TotalBytes)) AS TotalBytes
                    SELECT FlowStats2.DT
                        FROM 
                        (
                            SELECT DT, DomainName, TotalBytes
                                FROM FlowStats
                                INNER JOIN FlowCorrelation on Flowstats.SourceIPSort=FlowCorrelation.IPAddressSort
                                WHERE len(FlowCorrelation.DomainName) > 0 AND {0}
                            UNION ALL 
                                SELECT DT, DomainName, TotalBytes
                                FROM FlowStats
                                INNER JOIN FlowCorrelation on Flowstats.DestIPSort=FlowCorrelation.IPAddressSort
                                WHERE len(FlowCorrelation.DomainName) > 0 AND {0}
                        )AS FlowStats2
                    GROUP BY FlowStats2.DT
                    PIVOT FlowStats2.DomainName;", GetInterfaceStatement());
            #endregion
            _store.ExecuteQuery(queryString, table);

			return table;
		}
		public DataSet GetDomainStats(int limit, DateTime startTime, DateTime endTime)
		{
			
			DataSet dataSet = new DataSet("DomainStats");
			// Summary from GetDomains, already named SummaryTableName.
			DataTable topDomains = GetDomains(limit, startTime, endTime);
			dataSet.Tables.Add(topDomains);

			DataTable statsTable = CreateStatsTable(dataSet, "DomainName");

			if (topDomains.Rows.Count == 0)
				return dataSet;
            #region sql
            // Restricted to the ranked domains. This GetDelimmitted call alone passes a quote
            // character, for the text DomainName values.
            string aggregateQuery = string.Format(@"SELECT FlowStats2.DT, FlowStats2.DomainName, SUM(FlowStats2.TotalBytes) AS TotalBytes
                        FROM 
                        (
                            SELECT DT, DomainName, TotalBytes
                                FROM FlowStats
                                INNER JOIN FlowCorrelation on Flowstats.SourceIPSort=FlowCorrelation.IPAddressSort
                                WHERE {0} AND len(FlowCorrelation.DomainName) > 0 AND {2}
                            UNION ALL 
                                SELECT DT, DomainName, TotalBytes
                                FROM FlowStats
                                INNER JOIN FlowCorrelation on Flowstats.DestIPSort=FlowCorrelation.IPAddressSort
                                WHERE {0} AND len(FlowCorrelation.DomainName) > 0 AND {2}
                        )AS FlowStats2
                    WHERE DomainName IN
                    (
                        {1}
                    )
                    GROUP BY FlowStats2.DT, FlowStats2.DomainName", FormatDateForDB(startTime, endTime), DBFunctions.GetDelimmitted(topDomains, "DomainName", "'"), GetInterfaceStatement());
            #endregion
            IDataReader reader = _store.ExecuteQuery(aggregateQuery);

			Pivot(statsTable, reader, "DT", "DomainName", "TotalBytes");

			return dataSet;
		}
		public DataTable GetDomainStats(string domain)
		{
			// Null or empty domain is rejected before SQL is built.
			if (string.IsNullOrEmpty(domain))
				throw new ArgumentException("domain");

			DataTable table = new DataTable("Endpoints");
            #region sql
            // Single quotes in the domain are doubled so they stay inside the '{0}' literal, so
            // a'b becomes a''b. Columns are per endpoint address across all stored DT values.
            string queryString = string.Format(@"TRANSFORM IIF(IsNull(Sum(FlowStats2.TotalBytes)), 0, Sum(FlowStats2.TotalBytes)) AS TotalBytes
                            SELECT FlowStats2.DT
                            FROM
                            (
                                SELECT DT, TotalBytes, FlowCorrelation.IPAddress AS IPAddress
                                    FROM FlowStats  
                                    INNER JOIN FlowCorrelation on Flowstats.SourceIPSort=FlowCorrelation.IPAddressSort
                                    WHERE DomainName='{0}' AND {1}
                                UNION ALL 
                                    SELECT DT, TotalBytes, FlowCorrelation.IPAddress AS IPAddress
                                    FROM FlowStats
                                    INNER JOIN FlowCorrelation on Flowstats.DestIPSort=FlowCorrelation.IPAddressSort
                                    WHERE DomainName='{0}' AND {1}
                            )AS FlowStats2
                            GROUP BY FlowStats2.DT
                            PIVOT IPAddress;", domain.Replace("'", "''"), GetInterfaceStatement());
            #endregion

            _store.ExecuteQuery(queryString, table);

			FixIPAddressColumnCaptions(table);
			return table;
		}
		public DataSet GetDomainStats(string domain, int limit)
		{
			return GetDomainStats(domain, limit, DateTime.MinValue, DateTime.MaxValue);
		}
		public DataSet GetDomainStats(string domain, int limit, DateTime startTime, DateTime endTime)
		{
			if (string.IsNullOrEmpty(domain))
				throw new ArgumentException("domain");

			
			DataSet dataSet = new DataSet("DomainStats");
			// Endpoints ranked within the domain, by IPAddress; this overload filters on
			// DomainName.
			DataTable topEndpoints = GetEndpoints(limit, domain, startTime, endTime);
			dataSet.Tables.Add(topEndpoints);

			DataTable statsTable = CreateStatsTable(dataSet, IPAddressColumnName);
			
			if (topEndpoints.Rows.Count == 0)
				return dataSet;

			ColumnEnumerator<string, double> enumerator = new ColumnEnumerator<string, double>(topEndpoints, IPAddressColumnName, new Converter<string, double>(PacketHelper.GetAddressForDb));
		
            #region sql
            // Filters only by the ranked endpoint sort values. The series therefore count each
            // listed endpoint's traffic in the range, whether it was source or destination.
            string aggregateQuery = string.Format(@"SELECT FlowStats2.DT, IPAddress, Sum(FlowStats2.TotalBytes) AS TotalBytes
                            FROM
                            (
                                SELECT DT, TotalBytes, SourceIPSort AS Endpoint
                                    FROM FlowStats  
                                    WHERE {0} AND {2}
                                UNION ALL 
                                    SELECT DT, TotalBytes, DestIPSort AS Endpoint
                                    FROM FlowStats
                                    WHERE {0} AND {2}
                            )AS FlowStats2
                            INNER JOIN FlowCorrelation ON FlowStats2.Endpoint=FlowCorrelation.IPAddressSort
                            WHERE FlowStats2.Endpoint IN( {1} )
                            GROUP BY FlowStats2.DT, IPAddress;", FormatDateForDB(startTime, endTime), DBFunctions.GetDelimmitted(enumerator), GetInterfaceStatement());
            #endregion
            IDataReader reader = _store.ExecuteQuery(aggregateQuery);

			Pivot(statsTable, reader, "DT", IPAddressColumnName, "TotalBytes");
			return dataSet;
		}
		

		public DataTable GetProtocols()
		{
			return GetProtocols(DateTime.MinValue, DateTime.MaxValue);
		}
		public DataTable GetProtocols(DateTime startTime, DateTime endTime)
		{
			// Limit 0 leaves the result untrimmed; unlike GetApplications, no clamp is applied
			// here.
			return GetProtocols(0, startTime, endTime);
		}
		public DataTable GetProtocols(int limit, DateTime startTime, DateTime endTime)
		{
            #region sql
            // Bytes and packets per protocol number in the range, largest total first.
            string queryString = string.Format(@"SELECT {0} Protocol, SUM(FlowStats.TotalBytes) AS TotalBytes, SUM(FlowStats.TotalPackets) AS TotalPackets
                                FROM FlowStats
                                WHERE {1} AND {2}
                                GROUP BY Protocol
                                ORDER BY 2 DESC", DBFunctions.GetTOPStatement(limit),FormatDateForDB(startTime,endTime),GetInterfaceStatement());
            #endregion
            DataTable summary = new DataTable(SummaryTableName);
			_store.ExecuteQuery(queryString, summary);

			FixSummaryTable(limit, summary);
			return summary;
		}
		
		public DataTable GetProtocolStats()
		{
			
			
            #region sql
            // Crosstab with one column per protocol number over all stored DT values.
            string queryString = string.Format(@"TRANSFORM IIF(IsNull(Sum(FlowStats.TotalBytes)), 0, Sum(FlowStats.TotalBytes)) AS TotalBytes
                    SELECT FlowStats.DT
                    FROM FlowStats
                    WHERE {0}
                    GROUP BY FlowStats.DT
                    PIVOT FlowStats.Protocol;", GetInterfaceStatement());
            #endregion

            DataTable table = new DataTable("Protocols");
			_store.ExecuteQuery(queryString, table);

			return table;
		}
		public DataSet GetProtocolStats(int limit, DateTime startTime, DateTime endTime)
		{
			DataSet dataSet = new DataSet("ProtocolStats");
			DataTable topProtocols = GetProtocols(limit, startTime, endTime);
			dataSet.Tables.Add(topProtocols);

			DataTable statsTable = CreateStatsTable(dataSet, "Protocol");

			if(topProtocols.Rows.Count==0)
				return dataSet;

            #region sql
            // Filters FlowStats.Protocol directly with the ranked protocol numbers. Pivot turns
            // each (DT, Protocol) row into a cell of that number's seeded column.
            string aggregateQuery = string.Format(@"SELECT FlowStats.DT, Protocol, Sum(FlowStats.TotalBytes) AS TotalBytes
                    FROM FlowStats
                    WHERE {0} AND {1} AND FlowStats.Protocol IN
                    (
                        {2}
                    )
                    GROUP BY FlowStats.DT, FlowStats.Protocol", FormatDateForDB(startTime, endTime), GetInterfaceStatement(), DBFunctions.GetDelimmitted(topProtocols, "Protocol"));
            #endregion
            IDataReader reader = _store.ExecuteQuery(aggregateQuery);

            Pivot(statsTable, reader, "DT", "Protocol", "TotalBytes");

			return dataSet;
		}
		public DataTable GetProtocolStats(byte protocol)
		{
            #region sql
            // Port crosstab within one protocol. Each flow adds its bytes under its source port
            // and again under its destination port. Port 0 is not filtered out here, unlike the
            // ranked queries.
            string queryString = string.Format(@"TRANSFORM IIF(IsNull(Sum(FlowStats2.TotalBytes)), 0, Sum(FlowStats2.TotalBytes)) AS TotalBytes
                    SELECT FlowStats2.DT
                        FROM 
                        (
                            SELECT DT, SourcePort AS Application, TotalBytes
                                FROM FlowStats
                                WHERE Protocol = {0} AND {1}
                            UNION ALL 
                                SELECT DT, DestPort AS Application, TotalBytes
                                FROM FlowStats
                                WHERE Protocol = {0} AND {1}
                        )AS FlowStats2
                    GROUP BY FlowStats2.DT
                    PIVOT FlowStats2.Application;", protocol,GetInterfaceStatement());
            #endregion

            DataTable table = new DataTable("Applications");
			_store.ExecuteQuery(queryString, table);
			
			return table;
		}
		public DataSet GetProtocolStats(byte protocol, int limit)
		{
			return GetProtocolStats(protocol, limit, DateTime.MinValue, DateTime.MaxValue);
		}
		public DataSet GetProtocolStats(byte protocol, int limit, DateTime startTime, DateTime endTime)
		{
			
			DataSet dataSet = new DataSet("ProtocolStats");
			// Ports ranked within the protocol; this summary has an Application column but no
			// Protocol column.
			DataTable topApps = GetApplicationsForProtocol(protocol, limit, startTime, endTime);
			dataSet.Tables.Add(topApps);

			DataTable statsTable = CreateStatsTable(dataSet, "Application");
			if (topApps.Rows.Count == 0)
				return dataSet;

            #region sql
            // Same two-sided port union as the summary, limited to the protocol and the ranked
            // ports.
            string aggregateQuery = string.Format(@"SELECT FlowStats2.DT, Application, Sum(FlowStats2.TotalBytes) AS TotalBytes
                        FROM 
                        (
                            SELECT DT, SourcePort AS Application, TotalBytes
                                FROM FlowStats
                                WHERE {0} AND Protocol = {2} AND {3}
                            UNION ALL 
                                SELECT DT, DestPort AS Application, TotalBytes
                                FROM FlowStats
                                WHERE {0} AND Protocol = {2} AND {3}
                        )AS FlowStats2
                    WHERE FlowStats2.Application IN
                    (
                        {1}
                    )
                    GROUP BY FlowStats2.DT, FlowStats2.Application", FormatDateForDB(startTime, endTime), DBFunctions.GetDelimmitted(topApps, "Application"), protocol, GetInterfaceStatement());
            #endregion

            
            IDataReader reader = _store.ExecuteQuery(aggregateQuery);

			Pivot(statsTable, reader, "DT", "Application", "TotalBytes");
			return dataSet;
		}
		
		public DataTable GetEndpoints()
		{
			return GetEndpoints(DateTime.MinValue, DateTime.MaxValue);
		}
		public DataTable GetEndpoints(DateTime startTime, DateTime endTime)
		{
			return GetEndpoints(0, startTime, endTime);
		}
		public DataTable GetEndpoints(int limit, DateTime startTime, DateTime endTime)
		{

            #region sql
            // Each address is ranked once as a source and once as a destination, TOP limit*2 per
            // side. The outer query joins FlowCorrelation for IPAddress and Hostname, adds the two
            // sides and keeps TOP limit. Addresses without a FlowCorrelation row are dropped by
            // the inner join. ORDER BY 3 is TotalBytes.
            string queryString = string.Format(@"SELECT {0} FlowCorrelation.IPAddress AS IPAddress, FlowCorrelation.Hostname AS Hostname, SUM(TotalBytes) AS TotalBytes, SUM(TotalPackets) AS TotalPackets
                                FROM
                                (
                                    Select {1} Endpoint, SUM(TopSrcEndpoints.TotalBytes) As TotalBytes, SUM(TopSrcEndpoints.TotalPackets) As TotalPackets
                                    FROM
                                    (
                                        SELECT FlowStats.SourceIPSort AS Endpoint, Sum(FlowStats.TotalBytes) AS TotalBytes, Sum(FlowStats.TotalPackets) AS TotalPackets
                                        FROM FlowStats
                                        WHERE {2} AND {3}
                                        GROUP BY FlowStats.SourceIPSort
                                        ORDER BY 2 DESC
                                    ) AS TopSrcEndpoints
                                    GROUP BY Endpoint
                                    ORDER BY 2 DESC
                                    UNION ALL
                                    Select {1} Endpoint, SUM(TopDestEndpoints.TotalBytes) As TotalBytes, SUM(TopDestEndpoints.TotalPackets) As TotalPackets
                                    FROM
                                    (
                                        SELECT FlowStats.DestIPSort AS Endpoint, Sum(FlowStats.TotalBytes) AS TotalBytes, Sum(FlowStats.TotalPackets) AS TotalPackets
                                        FROM FlowStats
                                        WHERE {2} AND {3}
                                        GROUP BY FlowStats.DestIPSort
                                        ORDER BY 2 DESC
                                    ) AS TopDestEndpoints
                                    GROUP BY Endpoint
                                    ORDER BY 2 DESC
                                )S1
                                INNER JOIN FlowCorrelation on S1.Endpoint=FlowCorrelation.IPAddressSort                                
                                GROUP BY Endpoint, FlowCorrelation.Hostname, FlowCorrelation.IPAddress
                                ORDER BY 3 DESC", DBFunctions.GetTOPStatement(limit), DBFunctions.GetTOPStatement(limit * 2), FormatDateForDB(startTime, endTime),GetInterfaceStatement());
            #endregion
            DataTable summary = new DataTable(SummaryTableName);
			_store.ExecuteQuery(queryString, summary);

			FixSummaryTable(limit, summary);
			return summary;
		}
		
		public DataTable GetEndpointStats()
		{
			
            #region sql
            // Crosstab of bytes per DT and address over all stored DT values; each flow counts for
            // both its source and its destination address.
            string queryString = string.Format(@"TRANSFORM IIF(IsNull(Sum(FlowStats2.TotalBytes)), 0, Sum(FlowStats2.TotalBytes)) AS TotalBytes
                    SELECT DT
                    FROM 
                    (
                        SELECT DT, SourceIPSort AS Endpoint, TotalBytes
                            FROM FlowStats
                            WHERE {0}
                        UNION ALL 
                            SELECT DT, DestIPSort AS Endpoint, TotalBytes
                            FROM FlowStats
                            WHERE {0}
                    ) AS FlowStats2
                    INNER JOIN FlowCorrelation ON FlowStats2.Endpoint=FlowCorrelation.IPAddressSort
                    GROUP BY FlowStats2.DT
                    PIVOT IPAddress;",GetInterfaceStatement());
            #endregion

            // Starts from the DT-keyed Stats table, so the result has DT as primary key.
            DataTable table = CreateStatsTable();
			_store.ExecuteQuery(queryString, table);

			FixIPAddressColumnCaptions(table);
			return table;
		}
		public DataSet GetEndpointStats(int limit, DateTime startTime, DateTime endTime)
		{
			
			DataSet dataSet = new DataSet("EndpointStats");

			DataTable topEndpoints = GetEndpoints(limit, startTime, endTime);

			dataSet.Tables.Add(topEndpoints);

			DataTable statsTable = CreateStatsTable(dataSet, IPAddressColumnName);

			if (topEndpoints.Rows.Count == 0)
				return dataSet;

			// Converted to sort values because the IN lists below compare SourceIPSort and
			// DestIPSort.
			ColumnEnumerator<string, double> enumerator = new ColumnEnumerator<string, double>(topEndpoints, IPAddressColumnName, new Converter<string, double>(PacketHelper.GetAddressForDb));
		
            #region sql
            // The IN filter is applied to each side before the union, so a flow between two ranked
            // endpoints counts for both.
            string aggregateQuery = string.Format(@"SELECT FlowStats2.DT, IPAddress, Sum(FlowStats2.TotalBytes) AS TotalBytes
                            FROM
                            (
                                SELECT DT, TotalBytes, SourceIPSort AS Endpoint
                                    FROM FlowStats  
                                    WHERE {1} AND {2} AND SourceIPSort IN ( {0} )
                                UNION ALL 
                                    SELECT DT, TotalBytes, DestIPSort AS Endpoint
                                    FROM FlowStats  
                                    WHERE {1} AND {2} AND DestIPSort IN ( {0} )
                            )AS FlowStats2
                            INNER JOIN FlowCorrelation ON FlowStats2.Endpoint=FlowCorrelation.IPAddressSort
                            GROUP BY FlowStats2.DT, IPAddress", DBFunctions.GetDelimmitted(enumerator), FormatDateForDB(startTime, endTime), GetInterfaceStatement());
            #endregion
            IDataReader reader = _store.ExecuteQuery(aggregateQuery);

			Pivot(statsTable, reader, "DT", IPAddressColumnName, "TotalBytes");

			return dataSet;
		}

		public DataTable GetEndpointStats(string ipAddress)
		{
			ValidateIPAddress(ipAddress);

            #region sql
            // Peers of the given address: source addresses of flows sent to it and destination
            // addresses of flows it sent. There is one column per peer across all stored DT
            // values.
            string queryString = string.Format(@"TRANSFORM IIF(IsNull(Sum(FlowStats2.TotalBytes)), 0, Sum(FlowStats2.TotalBytes)) AS TotalBytes
                            SELECT FlowStats2.DT
                            FROM
                            (
                                SELECT DT, TotalBytes, SourceIPSort AS Endpoint
                                    FROM FlowStats  
                                    WHERE DestIPSort={0} AND {1}
                                UNION ALL 
                                    SELECT DT, TotalBytes, DestIPSort AS Endpoint
                                    FROM FlowStats  
                                    WHERE SourceIPSort={0} AND {1}
                            )AS FlowStats2
                            INNER JOIN FlowCorrelation ON FlowStats2.Endpoint=FlowCorrelation.IPAddressSort
                            GROUP BY FlowStats2.DT
                            PIVOT IPAddress;", PacketHelper.GetAddressForDb(ipAddress), GetInterfaceStatement());
            #endregion

            DataTable table = CreateStatsTable();
			_store.ExecuteQuery(queryString, table);
			
			FixIPAddressColumnCaptions(table);
			return table;
		}
		
		public DataSet GetEndpointStats(string endpoint, int limit)
		{
			return GetEndpointStats(endpoint, limit, DateTime.MinValue, DateTime.MaxValue);
		}
		public DataSet GetEndpointStats(string ipAddress, int limit, DateTime startTime, DateTime endTime)
		{
			ValidateIPAddress(ipAddress);

			DataSet dataSet = new DataSet("EndpointStats");

			// Sort value used both to rank peers and to filter the aggregate query.
			double endpointSort = PacketHelper.GetAddressForDb(ipAddress);
			// Peers ranked by bytes exchanged with this address.
			DataTable topEndpoints = GetTopEndpointsForEndpoint(endpointSort, limit, startTime, endTime);
			dataSet.Tables.Add(topEndpoints);

			DataTable statsTable = CreateStatsTable(dataSet, IPAddressColumnName);

			if (topEndpoints.Rows.Count == 0)
				return dataSet;

			ColumnEnumerator<string, double> enumerator = new ColumnEnumerator<string, double>(topEndpoints, IPAddressColumnName, new Converter<string, double>(PacketHelper.GetAddressForDb));
           
            #region sql
            // Only flows between the given address and a ranked peer. Rows are keyed by the peer's
            // IPAddress so the pivot fills the seeded columns.
            string aggregateQuery = string.Format(@"SELECT FlowStats2.DT, IPAddress, Sum(FlowStats2.TotalBytes) AS TotalBytes
                FROM
                (
                    SELECT DT, TotalBytes, SourceIPSort AS Endpoint
                        FROM FlowStats
                        WHERE DestIPSort = {0} AND {1} AND {3} AND SourceIPSort IN ( {2} )
                    UNION ALL 
                        SELECT DT, TotalBytes, DestIPSort AS Endpoint
                        FROM FlowStats
                        WHERE SourceIPSort = {0} AND {1} AND {3} AND DestIPSort IN ( {2} )
                )AS FlowStats2
                INNER JOIN FlowCorrelation ON FlowStats2.Endpoint=FlowCorrelation.IPAddressSort
                GROUP BY FlowStats2.DT, IPAddress", endpointSort, FormatDateForDB(startTime, endTime), DBFunctions.GetDelimmitted(enumerator), GetInterfaceStatement());
            #endregion

            IDataReader reader = _store.ExecuteQuery(aggregateQuery);

			Pivot(statsTable, reader, "DT", IPAddressColumnName, "TotalBytes");

			return dataSet;
		}

		public DataTable GetEndpoints(int limit, string domainName, DateTime startTime, DateTime endTime)
		{
			// Null or empty domain is rejected; the name is spliced into the SQL with single
			// quotes doubled.
			if (string.IsNullOrEmpty(domainName))
				throw new ArgumentException("domainName");

            #region sql
            // Both sides group by address and Hostname and are cut to TOP limit*2 before the
            // union. ORDER BY 2 is TotalBytes in the inner selects and ORDER BY 3 in the outer
            // one.
            string queryString = string.Format(@"SELECT {0} S1.IPAddress AS IPAddress, S1.Hostname AS Hostname, SUM(S1.TotalBytes) As TotalBytes, SUM(S1.TotalPackets) As TotalPackets
                                FROM
                                (
                                    SELECT {1} IPAddress, SUM(TopSrcEndpoints.TotalBytes) As TotalBytes, SUM(TopSrcEndpoints.TotalPackets) As TotalPackets, TopSrcEndpoints.Hostname
                                    FROM
                                    (
                                        SELECT FlowCorrelation.IPAddress AS IPAddress, Sum(FlowStats.TotalBytes) AS TotalBytes, SUM(FlowStats.TotalPackets) As TotalPackets, FlowCorrelation.Hostname
                                        FROM FlowStats
                                        INNER JOIN FlowCorrelation on Flowstats.SourceIPSort=FlowCorrelation.IPAddressSort
                                        WHERE {2} AND DomainName='{3}' AND {4}
                                        GROUP BY FlowStats.SourceIPSort, FlowCorrelation.IPAddress, FlowCorrelation.Hostname
                                        ORDER BY 2 DESC
                                    ) AS TopSrcEndpoints
                                    GROUP BY IPAddress, TopSrcEndpoints.Hostname
                                    ORDER BY 2 DESC
                                    UNION ALL
                                    Select {1} IPAddress, SUM(TopDestEndpoints.TotalBytes) As TotalBytes, SUM(TopDestEndpoints.TotalPackets) As TotalPackets, TopDestEndpoints.Hostname
                                    FROM
                                    (
                                        SELECT FlowCorrelation.IPAddress AS IPAddress, Sum(FlowStats.TotalBytes) AS TotalBytes, SUM(FlowStats.TotalPackets) As TotalPackets, FlowCorrelation.Hostname
                                        FROM FlowStats
                                        INNER JOIN FlowCorrelation on Flowstats.DestIPSort=FlowCorrelation.IPAddressSort
                                        WHERE {2} AND DomainName='{3}' AND {4}
                                        GROUP BY FlowStats.DestIPSort, FlowCorrelation.IPAddress, FlowCorrelation.Hostname
                                        ORDER BY 2 DESC
                                    ) AS TopDestEndpoints
                                    GROUP BY IPAddress, TopDestEndpoints.Hostname
                                    ORDER BY 2 DESC
                                ) AS S1
                                GROUP BY IPAddress, Hostname
                                ORDER BY 3 DESC", DBFunctions.GetTOPStatement(limit), DBFunctions.GetTOPStatement(limit * 2), FormatDateForDB(startTime, endTime), domainName.Replace("'", "''"), GetInterfaceStatement());
            #endregion
            DataTable summary = new DataTable(SummaryTableName);
			_store.ExecuteQuery(queryString, summary);

			FixSummaryTable(limit, summary);
			return summary;
		}


		public INetFlowQueryService Clone()
		{
			// The new instance shares the same store object. Only the two filter values are
			// copied, so later filter changes on either instance do not reach the other.
			INetFlowQueryService clone = new AccessNetFlowQueryService(this._store);
			clone.InterfaceIndex = this._interfaceIndex;
			clone.TrafficDirection = this._trafficDirection;
			return clone;
		}

		private DataTable GetApplicationsForProtocol(byte protocol, int limit, DateTime startTime, DateTime endTime)
		{
            #region sql
            // Ranks ports within one protocol. Source and destination ports are aggregated
            // separately, each cut to TOP limit*2, then summed per port with TOP limit. Port 0 is
            // excluded. Unlike GetApplications, there is no Protocol column and no clamp on limit.
            string queryString = string.Format(@" Select {0} S1.Application, SUM(S1.TotalBytes) As TotalBytes, SUM(S1.TotalPackets) As TotalPackets
                                FROM
                                (
                                    Select {1} TopSourcePorts.SourcePort AS Application, SUM(TopSourcePorts.TotalBytes) As TotalBytes, SUM(TopSourcePorts.TotalPackets) As TotalPackets
                                    FROM
                                    (
                                        SELECT FlowStats.SourcePort, Sum(FlowStats.TotalBytes) AS TotalBytes, SUM(FlowStats.TotalPackets) As TotalPackets
                                        FROM FlowStats
                                        WHERE FlowStats.Protocol = {3} AND FlowStats.SourcePort > 0 AND {2} AND {4}
                                        GROUP BY FlowStats.SourcePort
                                        ORDER BY 2 DESC
                                    ) AS TopSourcePorts
                                    GROUP BY TopSourcePorts.SourcePort
                                    ORDER BY 2 DESC
                                    UNION ALL
                                    Select {1} TopDestPorts.DestPort AS Application, SUM(TopDestPorts.TotalBytes) As TotalBytes, SUM(TopDestPorts.TotalPackets) As TotalPackets
                                    FROM
                                    (
                                        SELECT FlowStats.DestPort, Sum(FlowStats.TotalBytes) AS TotalBytes, SUM(FlowStats.TotalPackets) As TotalPackets
                                        FROM FlowStats
                                        WHERE FlowStats.Protocol = {3} AND FlowStats.DestPort > 0 AND {2} AND {4}
                                        GROUP BY FlowStats.DestPort
                                        ORDER BY 2 DESC
                                    ) AS TopDestPorts
                                    GROUP BY TopDestPorts.DestPort
                                    ORDER BY 2 DESC
                                  ) AS S1
                                  GROUP BY Application
                                  ORDER BY 2 DESC", DBFunctions.GetTOPStatement(limit), DBFunctions.GetTOPStatement(limit * 2), FormatDateForDB(startTime, endTime), protocol, GetInterfaceStatement());
            #endregion
            DataTable summary = new DataTable(SummaryTableName);
			_store.ExecuteQuery(queryString, summary);

			FixSummaryTable(limit, summary);
			return summary;
		}
		public DataTable GetApplicationsForEndpoint(string address, int limit, DateTime startTime, DateTime endTime)
		{
			double endpointSort = PacketHelper.GetAddressForDb(address);

            #region sql
            // Ports used in any flow where the address is source or destination, split into
            // source-port and destination-port sides and summed per port.
            string queryString = string.Format(@"Select {0} S1.Application, SUM(S1.TotalBytes) AS TotalBytes, SUM(S1.TotalPackets) AS TotalPackets
                                FROM
                                (
                                    Select {1} TopSourcePorts.SourcePort AS Application, SUM(TopSourcePorts.TotalBytes) As TotalBytes, SUM(TopSourcePorts.TotalPackets) As TotalPackets
                                    FROM
                                    (
                                        SELECT FlowStats.SourcePort, Sum(FlowStats.TotalBytes) AS TotalBytes, SUM(FlowStats.TotalPackets) As TotalPackets
                                        FROM FlowStats
                                        WHERE FlowStats.SourcePort > 0 AND ((FlowStats.SourceIPSort = {3}) OR (FlowStats.DestIPSort = {3})) AND {2} AND {4}
                                        GROUP BY FlowStats.SourcePort
                                        ORDER BY 2 DESC
                                    ) AS TopSourcePorts
                                    GROUP BY TopSourcePorts.SourcePort
                                    ORDER BY 2 DESC
                                    UNION ALL
                                    Select {1} TopDestPorts.DestPort AS Application, SUM(TopDestPorts.TotalBytes) As TotalBytes, SUM(TopDestPorts.TotalPackets) As TotalPackets
                                    FROM
                                    (
                                        SELECT FlowStats.DestPort, Sum(FlowStats.TotalBytes) AS TotalBytes, SUM(FlowStats.TotalPackets) As TotalPackets
                                        FROM FlowStats
                                        WHERE (FlowStats.DestPort > 0) AND ((FlowStats.SourceIPSort = {3}) OR (FlowStats.DestIPSort = {3})) AND {2} AND {4}
                                        GROUP BY FlowStats.DestPort
                                        ORDER BY 2 DESC
                                    ) AS TopDestPorts
                                    GROUP BY TopDestPorts.DestPort
                                    ORDER BY 2 DESC
                                  ) AS S1
                                  GROUP BY Application
                                  ORDER BY 2 DESC", DBFunctions.GetTOPStatement(limit), DBFunctions.GetTOPStatement(limit * 2), FormatDateForDB(startTime, endTime), endpointSort, GetInterfaceStatement());
            #endregion
            DataTable summary = new DataTable(SummaryTableName);
			_store.ExecuteQuery(queryString, summary);

			FixSummaryTable(limit, summary);
			return summary;
		}
		
		private DataTable GetTopEndpointsForApplication(UInt16 port, int limit, DateTime startTime, DateTime endTime)
		{
            #region sql
            // Endpoints using the port: the source address when it is the source port, the
            // destination address when it is the destination port. Each side is cut to TOP
            // limit*2, joined to FlowCorrelation for IPAddress and Hostname, then summed and cut
            // to TOP limit.
            string queryString = string.Format(@"SELECT {0} FlowCorrelation.IPAddress AS IPAddress, FlowCorrelation.Hostname AS Hostname, SUM(S1.TotalBytes) AS TotalBytes, SUM(S1.TotalPackets) AS TotalPackets 
                                FROM
                                (
                                    Select {1} Endpoint, SUM(TopSrcEndpoints.TotalBytes) As TotalBytes, SUM(TopSrcEndpoints.TotalPackets) As TotalPackets
                                    FROM
                                    (
                                        SELECT FlowStats.SourceIPSort AS Endpoint, Sum(FlowStats.TotalBytes) AS TotalBytes, Sum(FlowStats.TotalPackets) AS TotalPackets
                                        FROM FlowStats
                                        WHERE FlowStats.SourcePort = {3} AND {2} AND {4}
                                        GROUP BY FlowStats.SourceIPSort
                                        ORDER BY 2 DESC
                                    ) AS TopSrcEndpoints
                                    GROUP BY Endpoint
                                    ORDER BY 2 DESC
                                    UNION ALL
                                    Select {1} Endpoint, SUM(TopDestEndpoints.TotalBytes) As TotalBytes, SUM(TopDestEndpoints.TotalPackets) As TotalPackets
                                    FROM
                                    (
                                        SELECT FlowStats.DestIPSort AS Endpoint, Sum(FlowStats.TotalBytes) AS TotalBytes, Sum(FlowStats.TotalPackets) AS TotalPackets
                                        FROM FlowStats
                                        WHERE FlowStats.DestPort = {3} AND {2} AND {4}
                                        GROUP BY FlowStats.DestIPSort
                                        ORDER BY 2 DESC
                                    ) AS TopDestEndpoints
                                    GROUP BY Endpoint
                                    ORDER BY 2 DESC
                                )AS S1
                                INNER JOIN FlowCorrelation on S1.Endpoint=FlowCorrelation.IPAddressSort
                                GROUP BY Endpoint, FlowCorrelation.IPAddress, FlowCorrelation.Hostname
                                ORDER BY 3 DESC", DBFunctions.GetTOPStatement(limit), DBFunctions.GetTOPStatement(limit * 2), FormatDateForDB(startTime, endTime), port, GetInterfaceStatement());
            #endregion

            DataTable summary = new DataTable(SummaryTableName);
			_store.ExecuteQuery(queryString, summary);

			FixSummaryTable(limit, summary);
			return summary;
		}
		
		private DataTable GetTopEndpointsForEndpoint(double endpointSort, int limit, DateTime startTime, DateTime endTime)
		{
            #region sql
            // Inner queries group per peer and DT; the middle queries sum those per peer across DT
            // before TOP limit*2. The outer query adds the two directions per Hostname and
            // IPAddress. ORDER BY 3 is TotalBytes in each select list.
            string queryString = string.Format(@"SELECT {0} S1.IPAddress AS IPAddress, S1.Hostname AS Hostname, SUM(S1.TotalBytes) AS TotalBytes, SUM(S1.TotalPackets) AS TotalPackets
                                FROM
                                (
                                    Select {1} Hostname, IPAddress, SUM(TopSrcEndpoints.TotalBytes) As TotalBytes, SUM(TopSrcEndpoints.TotalPackets) As TotalPackets
                                    FROM
                                    (
                                        SELECT FlowCorrelation.Hostname AS Hostname, FlowCorrelation.IPAddress AS IPAddress, Sum(FlowStats.TotalBytes) AS TotalBytes, Sum(FlowStats.TotalPackets) AS TotalPackets
                                        FROM FlowStats
                                        INNER JOIN FlowCorrelation on FlowStats.SourceIPSort=FlowCorrelation.IPAddressSort
                                        WHERE FlowStats.DestIPSort = {3} AND {2} AND {4}
                                        GROUP BY FlowStats.SourceIPSort, FlowStats.DT, FlowCorrelation.Hostname, FlowCorrelation.IPAddress
                                        ORDER BY 3 DESC
                                    ) AS TopSrcEndpoints
                                    GROUP BY Hostname, IPAddress
                                    ORDER BY 3 DESC
                                    UNION ALL
                                    Select {1} Hostname, IPAddress, SUM(TopDestEndpoints.TotalBytes) As TotalBytes, SUM(TopDestEndpoints.TotalPackets) As TotalPackets
                                    FROM
                                    (
                                        SELECT FlowCorrelation.Hostname AS Hostname, FlowCorrelation.IPAddress AS IPAddress, Sum(FlowStats.TotalBytes) AS TotalBytes, Sum(FlowStats.TotalPackets) AS TotalPackets
                                        FROM FlowStats
                                        INNER JOIN FlowCorrelation on FlowStats.DestIPSort=FlowCorrelation.IPAddressSort
                                        WHERE FlowStats.SourceIpSort = {3} AND {2} AND {4}
                                        GROUP BY FlowStats.DestIPSort, FlowStats.DT, FlowCorrelation.Hostname, FlowCorrelation.IPAddress
                                        ORDER BY 3 DESC
                                    ) AS TopDestEndpoints
                                    GROUP BY Hostname, IPAddress
                                    ORDER BY 3 DESC
                                ) AS S1
                                GROUP BY Hostname, IPAddress
                                ORDER BY 3 DESC", DBFunctions.GetTOPStatement(limit), DBFunctions.GetTOPStatement(limit * 2), FormatDateForDB(startTime, endTime), endpointSort, GetInterfaceStatement());
            #endregion

            DataTable summary = new DataTable(SummaryTableName);
			_store.ExecuteQuery(queryString, summary);

			FixSummaryTable(limit, summary);
			return summary;
		}


		private string GetInterfaceStatement()
		{
			// Built fresh on each call from the current filter fields, so the condition reflects
			// InterfaceIndex and TrafficDirection at query time.
			return DBFunctions.GetInterfaceStatement(this._trafficDirection, this._interfaceIndex);
		}
		private static void ValidateIPAddress(string address)
		{
			try
			{
				// Only the format check matters and the parsed value is discarded. FormatException
				// is wrapped; any other exception passes through.
				System.Net.IPAddress.Parse(address);
			}
			catch (FormatException ex)
			{
				throw new ApplicationException("Invalid IP address", ex);
			}
		}
		private static void FixIPAddressColumnCaptions(DataTable table)
		{
			foreach (DataColumn column in table.Columns)
			{
				// Every column is renamed, including DT, which has no underscore and stays the
				// same.
				column.ColumnName = column.ColumnName.Replace('_', '.');
			}
		}
		private static string FormatDateForDB(DateTime startTime, DateTime endTime)
		{
			// Both bounds are inclusive, so a sample at exactly endTime is counted; literal
			// formatting is left to DBFunctions.FormatDateForDB.
			return string.Format("(DT>={0} AND DT<={1})", DBFunctions.FormatDateForDB(startTime), DBFunctions.FormatDateForDB(endTime));
		}
		private static void FixSummaryTable(DataTable table)
		{
			// Traffic is added first so the caption loop below also visits it.
			ComputePercentageColumn(table);
			string displayName;
			foreach (DataColumn column in table.Columns)
			{
				// Only names ColumnHelper.GetDisplayName recognises get a new caption; the others
				// keep the column name.
				if (ColumnHelper.GetDisplayName(column.ColumnName, out displayName))
					column.Caption = displayName;
			}
		}
		private static void ComputePercentageColumn(DataTable table)
		{
			int rowCount = table.Rows.Count;
			// Empty tables, or tables without TotalBytes, are left without a Traffic column.
			if (rowCount == 0)
				return;

			int totalBytesIndex = table.Columns.IndexOf("TotalBytes");
			if (totalBytesIndex < 0)
				return;

			DataColumn trafficColumn = table.Columns.Add("Traffic", typeof(double));

			double totalOverallTraffic = 0;
			// First pass sums TotalBytes over all rows.
			for (int index = 0; index < rowCount; index++)
			{
				double value = Convert.ToDouble(table.Rows[index][totalBytesIndex]);
				totalOverallTraffic += value;
			}

			// BeginLoadData suspends notifications, index upkeep and constraint checks while the
			// Traffic cells are written; EndLoadData restores them.
			table.BeginLoadData();
			// Scale factor, so each row's share is value * 100 / total. Rows of 300 and 100 bytes
			// give 400 in all, a factor of 0.25, and Traffic values of 75 and 25.
			double onePercent = 100.0 / totalOverallTraffic;
			for (int index = 0; index < rowCount; index++)
			{
				double value = Convert.ToDouble(table.Rows[index][totalBytesIndex]);
				double percentage = value * onePercent;
				DataRow currRow = table.Rows[index];
				currRow[trafficColumn] = percentage;
			}

			table.EndLoadData();
			// Marks all rows unchanged, so the trimmed and percentage-filled table reports no
			// pending edits.
			table.AcceptChanges();
		}
        public static DataTable Pivot(IDataReader dataValues, string keyColumn, string pivotNameColumn, string pivotValueColumn)
		{
			DataTable dt = new DataTable();

			// The new table starts with no columns, so the key cell assignment in the overload
			// below needs a column named keyColumn.
			Pivot(dt, dataValues, keyColumn, pivotNameColumn, pivotValueColumn);

			return dt;

		}
		public static void Pivot(DataTable fillTable, IDataReader dataValues, string keyColumn, string pivotNameColumn, string pivotValueColumn)
		{
			DataRow dr = null;
			// Sentinel compared with each key's string form; the first row starts a new DataRow
			// unless its key prints as this text.
			string keyValueOld = "//dummy//";
			int ordinalPivotValue, ordinalPivotName, ordinalKey;
			// Keeps the null dr from being added before the first row is built.
			bool isFirst = true;
			ordinalPivotValue = dataValues.GetOrdinal(pivotValueColumn);
			ordinalPivotName = dataValues.GetOrdinal(pivotNameColumn);
			ordinalKey = dataValues.GetOrdinal(keyColumn);

			while (dataValues.Read())
			{
				// A new output row starts whenever the key differs from the previous row's key, so
				// rows sharing a key must arrive together. A key seen again after another key
				// yields a second row with that DT, which the Stats table's primary key rejects on
				// add.
				if (dataValues[ordinalKey].ToString() != keyValueOld)
				{
					if (!isFirst)
						fillTable.Rows.Add(dr);

					dr = fillTable.NewRow();
					isFirst = false;

					keyValueOld = dataValues[ordinalKey].ToString();
					// Written by keyColumn name, so fillTable must have a column of that name,
					// which is DT for the Stats tables.
					dr[keyColumn] = dataValues[ordinalKey];
				}
				string pivotColumnName = dataValues[ordinalPivotName].ToString();
				// Columns are created on demand for names not in the seeded summary list, typed
				// after the value column of the reader, not after the long columns added upfront.
				if (!fillTable.Columns.Contains(pivotColumnName))
				{
					DataColumn column = fillTable.Columns.Add(pivotColumnName, dataValues.GetFieldType(ordinalPivotValue));
					column.DefaultValue = DefaultValue;
				}
				// A later reader row with the same key and pivot name overwrites the earlier value
				// in that cell.
				dr[pivotColumnName] = dataValues[ordinalPivotValue];
			}
			// The last pending row is added after the loop, since the in-loop add only happens
			// when the next key starts.
			fillTable.Rows.Add(dr);
			// Closed here once every row has been read, so callers hand the reader over and do not
			// reuse it.
			dataValues.Close();
		}
		/// <summary>
		/// Adds one long column per summary value in the key column, in summary order, each
		/// defaulting to DefaultValue. The summary must already be in the set, or the lookup
		/// returns null and this throws.
		/// </summary>
		private static DataTable CreateStatsTable(DataSet dataSet, string keyColumn)
		{
			DataTable statsTable = CreateStatsTable();
			DataTable summaryTable = dataSet.Tables[SummaryTableName];
			// If the summary lacks the key column, the Stats table keeps only DT and Pivot creates
			// columns as names appear.
			if (summaryTable.Columns.Contains(keyColumn))
			{
				
				int keyColumnIndex = summaryTable.Columns.IndexOf(keyColumn);
				foreach (DataRow row in summaryTable.Rows)
				{
					// Names come from the value's string form, so a Protocol value of 6 gives
					// column 6. A value repeated in the summary repeats a name, which
					// DataColumnCollection.Add rejects with DuplicateNameException.
					DataColumn dataColumn = statsTable.Columns.Add(row[keyColumnIndex].ToString(), typeof(long));
					dataColumn.DefaultValue = DefaultValue;
				}
			}
			// Added to the set after seeding, so the set holds both tables under their fixed
			// names.
			dataSet.Tables.Add(statsTable);
			return statsTable;
		}
		private static DataTable CreateStatsTable(DataSet dataSet)
		{
			DataTable statsTable = CreateStatsTable();
			dataSet.Tables.Add(statsTable);
			return statsTable;
		}
		private static DataTable CreateStatsTable()
		{
			DataTable statsTable = new DataTable(StatsTableName);
			// DT as primary key lets Rows.Find locate a period's row and rejects a second row for
			// the same DT.
			DataColumn dtCol = statsTable.Columns.Add("DT", typeof(DateTime));
			statsTable.PrimaryKey = new DataColumn[] { dtCol };
			dtCol.Unique = true;
			// Only the default view is sorted newest first; Rows stay in insertion order.
			statsTable.DefaultView.Sort = "DT DESC";
			return statsTable;
		}
        /// <summary>
        /// Default for every seeded and on-demand stats column, so cells no query fills read this
        /// value rather than null.
        /// </summary>
        private const int DefaultValue = 1;
		/// <summary>
		/// Cap on GetApplications' limit and the TOP in the parameterless GetApplicationStats.
		/// </summary>
		private const int ApplicationMaxLimit = 200;
		private const string IPAddressColumnName = "IPAddress";
		/// <summary>
		/// CreateStatsTable and FillConversationStatsTable look tables up by these fixed names, so
		/// producers must use them.
		/// </summary>
		private const string StatsTableName = "Stats";
		private const string SummaryTableName = "Summary";
		/// <summary>
		/// Name of the ID column inserted at ordinal 0 of conversation summaries.
		/// </summary>
		private const string ConversationIDColumnName = "Conversation";
		/// <summary>
		/// Filter state copied by Clone and read by GetInterfaceStatement.
		/// </summary>
		private TrafficDirection _trafficDirection;
		private int _interfaceIndex;
		/// <summary>
		/// Set once in the constructor; every query goes through it.
		/// </summary>
		private AccessNetFlowDataStore _store;
		
		/// <summary>
		/// Static, so all instances share it; used for the scope around trimming and percentage
		/// work.
		/// </summary>
		private static Log _log = new Log();
	}
}
