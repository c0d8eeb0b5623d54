/*
 * Holds one address's name-resolution record (numeric key, dotted text, host, country, group and
 * cache dates) as it passes between resolution code and the FlowCorrelation writers. The numeric
 * key stores each octet as a three-digit group, which DoubleToIPAddress turns back into dotted
 * text. FullHostname is derived from Hostname and the dotted address.
 */
using System;
using System.Net.Sockets;
using System.Net;

namespace ValteMex.NetFlow.Processing
{
	public sealed class DNSObject
	{
		private double m_IPAddressSort = 0;
		private string m_IPAddress;
		private string m_Hostname;
		private string m_Country;
		private string m_CountryCode;
		private int m_IPAddressGroupID = 0;
		private DateTime m_CacheExpiration = new DateTime(0);
		private DateTime m_CacheDelete = new DateTime(0);
		private DNSFunction m_FuncID;
		private string m_Domain;
		private string m_FullHostname;

		/// <summary>
		/// Construct new object and update record properties
		/// to make it ready to insert or 
		/// update on next nameresolve update
		/// </summary>
		/// <param name="myIPAddress"></param>
		internal DNSObject(double myIPAddress, TimeSpan cacheExpirationDaysNotResolved, TimeSpan cacheDeleteDays)
		{
			if (myIPAddress == 0) {
				throw new ArgumentException("You must use a non-zero IPAddressSort value when creating a ValteMex Flow Correlation Service Thread!", "myIPAddress");
			}

			m_IPAddressSort = myIPAddress;
			m_IPAddress = DoubleToIPAddress(myIPAddress);
			// Hostname has to be non-null before GetFullHostname runs below, because that method
			// reads its Length.
			m_Hostname = String.Empty;
			m_Country = String.Empty;
			m_CountryCode = String.Empty;
            m_CacheExpiration = DateTime.Now.Add(cacheExpirationDaysNotResolved);
            m_CacheDelete = DateTime.Now.Add(cacheDeleteDays);
			m_Domain = String.Empty;
			GetFullHostname();
		}

		internal string Hostname
		{
			get { return m_Hostname; }
			// Setting Hostname recomputes FullHostname, and a null value throws
			// NullReferenceException there; setting IPAddress does not recompute it.
			set { m_Hostname = value; GetFullHostname();}
		}

		internal string IPAddress
		{
			get { return m_IPAddress; }
			set { m_IPAddress = value; }
		}
		internal double IPAddressSort
		{
			get { return m_IPAddressSort; }
			set { m_IPAddressSort = value; }
		}
		internal int IPAddressGroupID
		{
			get { return m_IPAddressGroupID; }
			set { m_IPAddressGroupID = value; }
		}
		internal string Country
		{
			get { return m_Country; }
			set { m_Country = value; }
		}
		internal string CountryCode
		{
			get { return m_CountryCode; }
			set { m_CountryCode = value; }
		}
		internal DateTime CacheExpiration
		{
			get { return m_CacheExpiration; }
			set { m_CacheExpiration = value; }
		}
		internal DateTime CacheDelete
		{
			get { return m_CacheDelete; }
			set { m_CacheDelete = value; }
		}
		internal DNSFunction FuncID
		{
			get { return m_FuncID; }
			set { m_FuncID = value; }
		}
		internal string Domain
		{
			get { return m_Domain; }
			set { m_Domain = value; }
		}
		internal string FullHostname
		{
			get { return m_FullHostname; }
			set { m_FullHostname = value; }
		}

		/// <summary>
		/// Converts IP address to long
		/// </summary>
		/// <param name="ipAddressToConvert"></param>
		/// <returns></returns>
		private static long IPAddressToLong(IPAddress ipAddressToConvert)
		{
			if (ipAddressToConvert.AddressFamily == AddressFamily.InterNetwork)
			{
				byte[] ipByte = ipAddressToConvert.GetAddressBytes();
				return Convert.ToInt32(ipByte[0]) * 16777216 + Convert.ToInt32(ipByte[1]) * 65536 + Convert.ToInt32(ipByte[2]) * 256 + Convert.ToInt32(ipByte[3]);
			}
			else
				return 0;
		}

		/// <summary>
		/// Converts double to IP address
		/// </summary>
		/// <param name="ipAddress"></param>
		/// <returns></returns>
		static internal string DoubleToIPAddress(double ipAddress)
		{
			const int MAX_BUFFER_SIZE = 3;

			int i = MAX_BUFFER_SIZE;
			long l = Convert.ToInt64(ipAddress / 1000);
			string s = (ipAddress % 1000).ToString();
			long l2;

			while (i > 0)
			{
				l2 = l % 1000;

				s = l2 + "." + s;
				l = l / 1000;

				i--;
			}

			return s;
		}

		/// <summary>
		/// Sets FullHostname
		/// call get property to get the real value
		/// </summary>
		internal void GetFullHostname()
		{
			if (m_Hostname.Length > 0)
				m_FullHostname = Hostname + " (" + m_IPAddress + ")";
			else
				m_FullHostname = m_IPAddress;
		}

	}
}
