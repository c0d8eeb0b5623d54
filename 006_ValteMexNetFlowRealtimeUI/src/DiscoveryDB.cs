using System;
using System.Data.OleDb;
using System.Drawing;
using System.IO;
using ValteMex.Common;

namespace ValteMex.NetFlowRealtime.UI
{
	/// <summary>
	/// Reads vendor names and icons from the discovery database file. Each lookup opens and closes
	/// its own connection.
	/// </summary>
	public class DiscoveryDB : DisposableBase
	{
		private readonly string _connectionString;
		private readonly string _discoveryDbPath;

		public string Location
		{
			get
			{
				return _discoveryDbPath;
			}
		}

		public static string DefaultLocation
		{
			get
			{
				return Path.Combine(DirectoryHelper.ExeLocation, "SWDiscovery.cfg");
			}
		}

		public DiscoveryDB(string discoveryDbPath)
		{
			// An empty path or a missing file throws here, before any connection string is built.
			if (string.IsNullOrEmpty(discoveryDbPath))
			{
				throw new ArgumentException("Invalid path", "discoveryDbPath");
			}

			if (!File.Exists(discoveryDbPath))
			{
				throw new FileNotFoundException("Can not find file: " + discoveryDbPath);
			}

			_discoveryDbPath = discoveryDbPath;
			_connectionString = string.Format("Provider=Microsoft.JET.OLEDB.4.0; data source=\"{0}\"; Persist Security Info=True; Jet OLEDB:Database Password=<discovery-db-password>",
				discoveryDbPath);
		}

		public string LookupMachineType(string sysObjectID)
		{
			// The key always ends with a dot: "1.3.6" and "1.3.6." both query "1.3.6.".
			sysObjectID = CheckEndsWithDot(sysObjectID);
			string type = string.Empty;
			string query = "Select TOP 1 [Vendor] from Vendors Where ObjectID = ?";

			using (var connection = new OleDbConnection(_connectionString))
			{
				connection.Open();
				using (var command = new OleDbCommand(query, connection))
				{
					command.CommandTimeout = 20;
					command.Parameters.AddWithValue("@ObjectID", sysObjectID);
					using (var reader = command.ExecuteReader())
					{
						// TOP 1 limits this to at most one row. No match returns an empty string.
						while (reader.Read())
						{
							type = reader[0].ToString();
						}
					}
				}
			}

			return type;
		}
		
		private Image GetBitamp(string objectID)
		{
			objectID = CheckEndsWithDot(objectID);

			string query = "Select TOP 1 [Small Icon] from Vendors Where ObjectID = ?";
			using (var connection = new OleDbConnection(_connectionString))
			{
			    connection.Open();
				using (var command = new OleDbCommand(query, connection))
				{
					command.Parameters.AddWithValue("@ObjectID", objectID);
					using (var reader = command.ExecuteReader())
					{
						// Returns the icon of the first row. No matching row returns null.
						while (reader.Read())
						{
							return GetImage(reader);
						}
					}
				}
			}

			return null;
		}

		private static string CheckEndsWithDot(string objectID)
		{
			// A null ID throws here, so callers must pass a non-null value.
			if (!objectID.EndsWith("."))
			{
				objectID += ".";
			}
			return objectID;
		}

		/// <summary>
		/// based on the code snippet from http://www.codeproject.com/KB/GDI-plus/CsTransparentImage.aspx
		/// </summary>
		/// <param name="reader">data reader to get image from.</param>
		/// <returns>image representing vendor</returns>
		private static Image GetImage(OleDbDataReader reader)
		{
			Image image = null;
			// Calling GetBytes with a null buffer returns the field length, which sizes the
			// buffer.
			byte[] buffer = new byte[reader.GetBytes(0, 0, null, 0, Int32.MaxValue)];
			//because of a bug in MC Access converting ICO->GIF also attaches a 8 bit offset to the start of the array
			//this block of code strips that off an converts it back into viewable icon
			long retval = reader.GetBytes(0, 0, buffer, 0, buffer.Length);
			// An empty field returns null instead of reaching Image.FromStream.
			if (retval > 0)
			{
				int offset = 0;
				// The 8-byte prefix is stripped only if the buffer is longer than 8 bytes, not
				// exactly 12, and starts with the marker. The length test also keeps
				// IsMalformedICO's four-byte read in range.
				if ((buffer.Length > 8) && (buffer.Length != 12) && IsMalformedICO(buffer))
				{
					offset = 8;
				}

				// The stream is left open because Image.FromStream needs it for the image's lifetime.
				var stream = new MemoryStream(buffer, offset, buffer.Length - offset);
				image = Image.FromStream(stream);
			}

			return image;
		}

		/// <summary>
		/// Get unknown vendor icon
		/// </summary>
		/// <returns>unknown vendor icon</returns>
		public Image GetUnknownVendorIcon()
		{
			// The unknown-vendor icon is the row stored under this OID prefix.
			var oid = "1.3.6.1.4.1.";
			return GetBitamp(oid);
		}

		/// <summary>
		/// Gets device vendor icon from discovery database. if no vendor with requested oidfound - return generic SNMP Device icon
		/// </summary>
		/// <param name="sysObjectID">devices' oid string</param>
		/// <returns>an image representing the desired vendor type. unknown vendor if failed to find it in disocvery or sysoid was not available from device</returns>
		public Image LookupVendorIcon(string sysObjectID)
		{
			// A null or empty OID throws here instead of failing inside CheckEndsWithDot.
			if (string.IsNullOrEmpty(sysObjectID))
			{
				throw new ArgumentException("Invalid oid");
			}

			return GetBitamp(sysObjectID);
		}

		/// <summary>
		/// True only when the first four bytes match the marker. The caller ensures the buffer has
		/// more than eight bytes.
		/// </summary>
		private static bool IsMalformedICO(byte[] buffer)
		{
			//first four bytes of byte array read "lt" followed by NULL
			byte[] marker = { (byte)0x6c, (byte)0x74, (byte)0x00, (byte)0x00 };
			bool retval = true;
			for (int i = 0; i < marker.Length; ++i)
			{
				if (marker[i] != buffer[i])
				{
					retval = false;
					break;
				}
			}

		    return retval;
		}
	}
}
