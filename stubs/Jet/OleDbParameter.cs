// Stands in for System.Data.OleDb.OleDbParameter and OleDbParameterCollection. As with the Jet
// provider, parameters are bound by position (the name is not matched to the SQL); the value is
// converted to the OleDbType the way the provider would (an Integer out of range throws
// OverflowException, a VarChar is cut to its Size, a Date is stored as 'yyyy-MM-dd HH:mm:ss').
using System.Collections;
using System.Collections.Generic;
using System.Data.Common;
using System.Globalization;

namespace System.Data.OleDb
{
    public sealed class OleDbParameter : DbParameter
    {
        private OleDbType _oleDbType = OleDbType.VarWChar;
        private bool _typeSet;
        private object _value;

        public OleDbParameter()
        {
            Direction = ParameterDirection.Input;
            SourceVersion = DataRowVersion.Current;
        }

        public OleDbParameter(string name, OleDbType dataType, int size, string srcColumn)
            : this()
        {
            ParameterName = name;
            OleDbType = dataType;
            Size = size;
            SourceColumn = srcColumn;
        }

        public OleDbType OleDbType
        {
            get { return _typeSet ? _oleDbType : InferType(_value); }
            set
            {
                _oleDbType = value;
                _typeSet = true;
            }
        }

        public override DbType DbType
        {
            // DbType always reads Object and any value set is dropped, unlike the provider, where
            // setting DbType sets the matching OleDbType and reading it gives the type in use.
            get { return DbType.Object; }
            set { }
        }

        public override ParameterDirection Direction { get; set; }
        public override bool IsNullable { get; set; }
        public override string ParameterName { get; set; }
        public override int Size { get; set; }
        public override string SourceColumn { get; set; }
        public override bool SourceColumnNullMapping { get; set; }
        public override DataRowVersion SourceVersion { get; set; }

        public override object Value
        {
            get { return _value; }
            set { _value = value; }
        }

        public override void ResetDbType()
        {
            _typeSet = false;
        }

        /// <summary>The value as it is bound to SQLite.</summary>
        internal object GetBoundValue()
        {
            object value = _value;
            if (value == null || value == DBNull.Value)
                return DBNull.Value;

            switch (OleDbType)
            {
                case OleDbType.Integer:
                    return (long)Convert.ToInt32(value, CultureInfo.InvariantCulture);
                case OleDbType.SmallInt:
                    return (long)Convert.ToInt16(value, CultureInfo.InvariantCulture);
                case OleDbType.TinyInt:
                case OleDbType.UnsignedTinyInt:
                case OleDbType.UnsignedSmallInt:
                case OleDbType.UnsignedInt:
                case OleDbType.BigInt:
                    return Convert.ToInt64(value, CultureInfo.InvariantCulture);
                case OleDbType.Boolean:
                    return Convert.ToBoolean(value, CultureInfo.InvariantCulture) ? 1L : 0L;
                case OleDbType.Single:
                    return (double)Convert.ToSingle(value, CultureInfo.InvariantCulture);
                case OleDbType.Double:
                // Currency, Decimal and Numeric values are bound as double in this stub, so a
                // decimal such as 0.1m is stored as the nearest double, while the provider passes
                // them on as decimals.
                case OleDbType.Currency:
                case OleDbType.Decimal:
                case OleDbType.Numeric:
                    return Convert.ToDouble(value, CultureInfo.InvariantCulture);
                case OleDbType.Date:
                case OleDbType.DBTimeStamp:
                    return JetSql.FormatDate(Convert.ToDateTime(value, CultureInfo.InvariantCulture));
                case OleDbType.Binary:
                case OleDbType.VarBinary:
                case OleDbType.LongVarBinary:
                    return value;
                default:
                    string text = Convert.ToString(value, CultureInfo.InvariantCulture);
                    if (Size > 0 && text.Length > Size)
                        text = text.Substring(0, Size);
                    return text;
            }
        }

        private static OleDbType InferType(object value)
        {
            // This inference differs from the provider's, which maps uint, ushort, byte, sbyte and
            // ulong to the matching unsigned or tiny types, decimal to Decimal, DateTime to
            // DBTimeStamp and Guid to Guid; here a uint of 3000000000 is inferred as Integer, and
            // Convert.ToInt32 throws OverflowException when it is bound.
            if (value is int || value is uint || value is ushort) return OleDbType.Integer;
            if (value is short || value is byte || value is sbyte) return OleDbType.SmallInt;
            if (value is long || value is ulong) return OleDbType.BigInt;
            if (value is bool) return OleDbType.Boolean;
            if (value is float) return OleDbType.Single;
            if (value is double || value is decimal) return OleDbType.Double;
            if (value is DateTime) return OleDbType.Date;
            if (value is byte[]) return OleDbType.VarBinary;
            return OleDbType.VarWChar;
        }
    }

    public sealed class OleDbParameterCollection : DbParameterCollection
    {
        private readonly List<OleDbParameter> _items = new List<OleDbParameter>();

        public new OleDbParameter this[int index]
        {
            get { return _items[index]; }
            set { _items[index] = value; }
        }

        public new OleDbParameter this[string parameterName]
        {
            get { return _items[RangeCheck(parameterName)]; }
            set { _items[RangeCheck(parameterName)] = value; }
        }

        public OleDbParameter Add(OleDbParameter value)
        {
            // Nothing is checked in this stub, while the provider throws ArgumentNullException for
            // null and ArgumentException for a parameter already in a collection.
            _items.Add(value);
            return value;
        }

        public OleDbParameter Add(string parameterName, OleDbType oleDbType)
        {
            return Add(new OleDbParameter(parameterName, oleDbType, 0, null));
        }

        public OleDbParameter Add(string parameterName, OleDbType oleDbType, int size)
        {
            return Add(new OleDbParameter(parameterName, oleDbType, size, null));
        }

        public OleDbParameter Add(string parameterName, OleDbType oleDbType, int size, string sourceColumn)
        {
            return Add(new OleDbParameter(parameterName, oleDbType, size, sourceColumn));
        }

        public OleDbParameter AddWithValue(string parameterName, object value)
        {
            OleDbParameter parameter = new OleDbParameter { ParameterName = parameterName, Value = value };
            return Add(parameter);
        }

        public override int Count
        {
            get { return _items.Count; }
        }

        public override object SyncRoot
        {
            get { return ((ICollection)_items).SyncRoot; }
        }

        public override int Add(object value)
        {
            _items.Add((OleDbParameter)value);
            return _items.Count - 1;
        }

        public override void AddRange(Array values)
        {
            foreach (object value in values)
                Add(value);
        }

        public override void Clear()
        {
            _items.Clear();
        }

        public override bool Contains(object value)
        {
            return _items.Contains(value as OleDbParameter);
        }

        public override bool Contains(string value)
        {
            return IndexOf(value) >= 0;
        }

        public override void CopyTo(Array array, int index)
        {
            ((ICollection)_items).CopyTo(array, index);
        }

        public override IEnumerator GetEnumerator()
        {
            return _items.GetEnumerator();
        }

        public override int IndexOf(object value)
        {
            return _items.IndexOf(value as OleDbParameter);
        }

        public override int IndexOf(string parameterName)
        {
            return _items.FindIndex(p => string.Equals(p.ParameterName, parameterName, StringComparison.OrdinalIgnoreCase));
        }

        public override void Insert(int index, object value)
        {
            _items.Insert(index, (OleDbParameter)value);
        }

        public override void Remove(object value)
        {
            _items.Remove(value as OleDbParameter);
        }

        public override void RemoveAt(int index)
        {
            _items.RemoveAt(index);
        }

        public override void RemoveAt(string parameterName)
        {
            _items.RemoveAt(RangeCheck(parameterName));
        }

        protected override DbParameter GetParameter(int index)
        {
            return _items[index];
        }

        protected override DbParameter GetParameter(string parameterName)
        {
            return _items[RangeCheck(parameterName)];
        }

        protected override void SetParameter(int index, DbParameter value)
        {
            _items[index] = (OleDbParameter)value;
        }

        protected override void SetParameter(string parameterName, DbParameter value)
        {
            _items[RangeCheck(parameterName)] = (OleDbParameter)value;
        }

        private int RangeCheck(string parameterName)
        {
            int index = IndexOf(parameterName);
            if (index < 0)
                throw new IndexOutOfRangeException(string.Format("An OleDbParameter with ParameterName '{0}' is not contained by this OleDbParameterCollection.", parameterName));
            return index;
        }
    }
}
