// Stands in for System.Data.OleDb.OleDbException: the error the Jet provider reports. The
// stand-in raises it for every SQLite error, a missing database file and SQL it cannot translate.
using System.Data.Common;

namespace System.Data.OleDb
{
    [Serializable]
    public sealed class OleDbException : DbException
    {
        internal OleDbException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
