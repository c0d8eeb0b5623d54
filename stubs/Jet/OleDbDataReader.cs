// Stands in for System.Data.OleDb.OleDbDataReader: reads the rows of one result (JetResult) that
// the command has already taken from SQLite. With CommandBehavior.CloseConnection, Close also
// closes the connection.
using System.Collections;
using System.Data.Common;
using System.Globalization;

namespace System.Data.OleDb
{
    public sealed class OleDbDataReader : DbDataReader
    {
        private readonly JetResult _result;
        private readonly OleDbConnection _closeOnClose;
        private int _position = -1;
        private bool _closed;

        internal OleDbDataReader(JetResult result, OleDbConnection closeOnClose)
        {
            _result = result;
            _closeOnClose = closeOnClose;
        }

        public override int Depth
        {
            get { return 0; }
        }

        public override int FieldCount
        {
            get { return _result.Names.Count; }
        }

        public override bool HasRows
        {
            get { return _result.Rows.Count > 0; }
        }

        public override bool IsClosed
        {
            get { return _closed; }
        }

        public override int RecordsAffected
        {
            get { return _result.RecordsAffected; }
        }

        public override object this[int ordinal]
        {
            get { return GetValue(ordinal); }
        }

        public override object this[string name]
        {
            get { return GetValue(GetOrdinal(name)); }
        }

        public override void Close()
        {
            _closed = true;
            if (_closeOnClose != null)
                _closeOnClose.Close();
        }

        public override bool NextResult()
        {
            _position = _result.Rows.Count;
            return false;
        }

        public override bool Read()
        {
            if (_closed)
                throw new InvalidOperationException("Invalid attempt to call Read when reader is closed.");
            if (_position < _result.Rows.Count)
                _position++;
            return _position < _result.Rows.Count;
        }

        public override string GetName(int ordinal)
        {
            return _result.Names[ordinal];
        }

        public override int GetOrdinal(string name)
        {
            int index = _result.Names.FindIndex(n => string.Equals(n, name, StringComparison.OrdinalIgnoreCase));
            if (index < 0)
                throw new IndexOutOfRangeException(name);
            return index;
        }

        public override Type GetFieldType(int ordinal)
        {
            return _result.Types[ordinal];
        }

        public override string GetDataTypeName(int ordinal)
        {
            // Gives the .NET type name, such as Int64, where the provider gives an OLE DB type
            // name such as DBTYPE_I4.
            return GetFieldType(ordinal).Name;
        }

        public override object GetValue(int ordinal)
        {
            if (_position < 0 || _position >= _result.Rows.Count)
                throw new InvalidOperationException("No data exists for the row/column.");
            return _result.Rows[_position][ordinal];
        }

        public override int GetValues(object[] values)
        {
            int count = Math.Min(values.Length, FieldCount);
            for (int i = 0; i < count; i++)
                values[i] = GetValue(i);
            return count;
        }

        public override bool IsDBNull(int ordinal)
        {
            return GetValue(ordinal) == DBNull.Value;
        }

        public override bool GetBoolean(int ordinal)
        {
            // This and the other typed getters convert with Convert, so GetInt32 on a column
            // holding the text 12 gives 12, while the provider's getters convert nothing and throw
            // InvalidCastException when the value is not of that type.
            return Convert.ToBoolean(GetValue(ordinal), CultureInfo.InvariantCulture);
        }

        public override byte GetByte(int ordinal)
        {
            return Convert.ToByte(GetValue(ordinal), CultureInfo.InvariantCulture);
        }

        public override long GetBytes(int ordinal, long dataOffset, byte[] buffer, int bufferOffset, int length)
        {
            byte[] data = (byte[])GetValue(ordinal);
            if (buffer == null)
                return data.Length;
            int count = (int)Math.Max(0, Math.Min(length, data.Length - dataOffset));
            Array.Copy(data, dataOffset, buffer, bufferOffset, count);
            return count;
        }

        public override char GetChar(int ordinal)
        {
            return GetString(ordinal)[0];
        }

        public override long GetChars(int ordinal, long dataOffset, char[] buffer, int bufferOffset, int length)
        {
            string data = GetString(ordinal);
            if (buffer == null)
                return data.Length;
            int count = (int)Math.Max(0, Math.Min(length, data.Length - dataOffset));
            data.CopyTo((int)dataOffset, buffer, bufferOffset, count);
            return count;
        }

        public override DateTime GetDateTime(int ordinal)
        {
            return Convert.ToDateTime(GetValue(ordinal), CultureInfo.InvariantCulture);
        }

        public override decimal GetDecimal(int ordinal)
        {
            return Convert.ToDecimal(GetValue(ordinal), CultureInfo.InvariantCulture);
        }

        public override double GetDouble(int ordinal)
        {
            return Convert.ToDouble(GetValue(ordinal), CultureInfo.InvariantCulture);
        }

        public override float GetFloat(int ordinal)
        {
            return Convert.ToSingle(GetValue(ordinal), CultureInfo.InvariantCulture);
        }

        public override Guid GetGuid(int ordinal)
        {
            return new Guid(GetString(ordinal));
        }

        public override short GetInt16(int ordinal)
        {
            return Convert.ToInt16(GetValue(ordinal), CultureInfo.InvariantCulture);
        }

        public override int GetInt32(int ordinal)
        {
            return Convert.ToInt32(GetValue(ordinal), CultureInfo.InvariantCulture);
        }

        public override long GetInt64(int ordinal)
        {
            return Convert.ToInt64(GetValue(ordinal), CultureInfo.InvariantCulture);
        }

        public override string GetString(int ordinal)
        {
            return Convert.ToString(GetValue(ordinal), CultureInfo.InvariantCulture);
        }

        public override IEnumerator GetEnumerator()
        {
            return new DbEnumerator(this);
        }

        public override DataTable GetSchemaTable()
        {
            // Holds only these six columns, with ColumnSize always -1, AllowDBNull always true and
            // IsKey always false, while the provider's schema table has many more columns filled
            // from the data source.
            DataTable schema = new DataTable("SchemaTable");
            schema.Columns.Add("ColumnName", typeof(string));
            schema.Columns.Add("ColumnOrdinal", typeof(int));
            schema.Columns.Add("ColumnSize", typeof(int));
            schema.Columns.Add("DataType", typeof(Type));
            schema.Columns.Add("AllowDBNull", typeof(bool));
            schema.Columns.Add("IsKey", typeof(bool));
            for (int i = 0; i < FieldCount; i++)
                schema.Rows.Add(GetName(i), i, -1, GetFieldType(i), true, false);
            return schema;
        }
    }
}
