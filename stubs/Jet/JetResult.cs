// Part of the stand-in for the Jet OLE DB provider (System.Data.OleDb): the rows of one result,
// read whole from SQLite and typed as Jet types them (Long -> Int32, Byte, YesNo -> Boolean,
// Date/Time -> DateTime, ...). Pivot turns the grouped rows of a TRANSFORM into a crosstab with
// one column per pivot value, named as Jet names it ('.' becomes '_', Null becomes "<>").
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    internal sealed class JetResult
    {
        private static readonly Regex StoredDate = new Regex(@"^\d{4}-\d{2}-\d{2} \d{2}:\d{2}:\d{2}(\.\d+)?$");

        public readonly List<string> Names = new List<string>();
        public readonly List<Type> Types = new List<Type>();
        public readonly List<object[]> Rows = new List<object[]>();
        public int RecordsAffected = -1;

        public static JetResult Empty(int recordsAffected)
        {
            return new JetResult { RecordsAffected = recordsAffected };
        }

        /// <summary>
        /// The whole result is loaded into memory before any row is handed on, whereas the Jet
        /// provider's reader fetches rows as it is read.
        /// </summary>
        public static JetResult Read(SqliteDataReader reader)
        {
            JetResult result = new JetResult();
            int count = reader.FieldCount;
            string[] declared = new string[count];
            for (int i = 0; i < count; i++)
            {
                // Names come from SQLite, which names an unaliased expression by its text, where
                // Jet would name it Expr1000, Expr1001 and so on.
                result.Names.Add(reader.GetName(i));
                declared[i] = DeclaredType(reader.GetDataTypeName(i));
            }

            while (reader.Read())
            {
                object[] row = new object[count];
                for (int i = 0; i < count; i++)
                    row[i] = ReadValue(reader, i);
                result.Rows.Add(row);
            }

            for (int i = 0; i < count; i++)
            {
                // A computed column takes its type from the values returned, so the same
                // expression can give Int32 for some rows and Double for others (values 5 and
                // 3000000000 give Double). Jet fixes the type from the expression itself.
                Type type = JetType(declared[i]) ?? InferType(result.Rows, i, reader.GetFieldType(i));
                result.Types.Add(type);
                foreach (object[] row in result.Rows)
                    row[i] = ConvertValue(row[i], type);
            }
            return result;
        }

        private static object ReadValue(SqliteDataReader reader, int i)
        {
            if (reader.IsDBNull(i))
                return DBNull.Value;
            try
            {
                return reader.GetValue(i);
            }
            catch (FormatException)
            {
                return reader.GetString(i);
            }
        }

        private static string DeclaredType(string name)
        {
            if (string.IsNullOrEmpty(name))
                return string.Empty;
            int paren = name.IndexOf('(');
            return (paren >= 0 ? name.Substring(0, paren) : name).Trim().ToUpperInvariant();
        }

        private static Type JetType(string declared)
        {
            switch (declared)
            {
                case "INTEGER": case "INT": case "LONG": case "COUNTER": case "AUTOINCREMENT":
                    return typeof(int);
                case "SMALLINT": case "SHORT":
                    return typeof(short);
                case "BYTE": case "TINYINT":
                    return typeof(byte);
                case "YESNO": case "BIT": case "BOOLEAN": case "LOGICAL":
                    return typeof(bool);
                case "SINGLE":
                    return typeof(float);
                case "DOUBLE": case "FLOAT": case "REAL": case "NUMBER":
                    return typeof(double);
                case "DATETIME": case "DATE": case "TIME":
                    return typeof(DateTime);
                case "TEXT": case "VARCHAR": case "CHAR": case "MEMO": case "LONGTEXT":
                    return typeof(string);
                case "BLOB": case "LONGBINARY": case "IMAGE": case "OLEOBJECT": case "BINARY": case "VARBINARY":
                    return typeof(byte[]);
                default:
                    return null;
            }
        }

        /// <summary>
        /// The type of a computed column: whole numbers are Long (Int32) while they fit and
        /// Double beyond; text in the stored date form is a date.
        /// </summary>
        private static Type InferType(List<object[]> rows, int column, Type sqliteType)
        {
            bool any = false, allWhole = true, allFit = true, allDates = true, allText = true;
            foreach (object[] row in rows)
            {
                object value = row[column];
                if (value == DBNull.Value)
                    continue;
                any = true;
                if (value is long)
                {
                    long whole = (long)value;
                    allFit &= whole >= int.MinValue && whole <= int.MaxValue;
                }
                else
                {
                    allWhole = false;
                }
                string text = value as string;
                allText &= text != null;
                allDates &= text != null && StoredDate.IsMatch(text);
                if (value is double || value is bool || value is DateTime || value is byte[])
                    return value.GetType();
            }
            if (!any)
                return sqliteType == typeof(long) ? typeof(int) : sqliteType ?? typeof(object);
            if (allWhole)
                return allFit ? typeof(int) : typeof(double);
            if (allDates)
                return typeof(DateTime);
            if (allText)
                return typeof(string);
            return typeof(object);
        }

        private static object ConvertValue(object value, Type type)
        {
            if (value == DBNull.Value || value.GetType() == type || type == typeof(object))
                return value;
            if (type == typeof(DateTime))
            {
                string text = value as string;
                if (text != null)
                    return DateTime.Parse(text, CultureInfo.InvariantCulture, DateTimeStyles.None);
            }
            if (type == typeof(byte[]))
                return value;
            try
            {
                return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
            }
            catch (Exception e)
            {
                // A value that does not convert throws when read. In Jet, columns hold values of
                // their declared type, so reading them does not fail this way.
                throw new OleDbException(string.Format("Data type mismatch: {0} is not a {1}.", value, type.Name), e);
            }
        }

        /// <summary>
        /// Rows of (row headings..., pivot value, cell value) become one row per heading with a
        /// column per pivot value (in ascending order). Cells without data stay Null, as in Jet.
        /// </summary>
        public JetResult Pivot(int keyCount)
        {
            JetResult result = new JetResult();
            for (int i = 0; i < keyCount; i++)
            {
                result.Names.Add(Names[i]);
                result.Types.Add(Types[i]);
            }

            List<object> pivotValues = new List<object>();
            foreach (object[] row in Rows)
            {
                if (!pivotValues.Exists(v => Equals(v, row[keyCount])))
                    pivotValues.Add(row[keyCount]);
            }
            bool numeric = pivotValues.TrueForAll(v => v is int || v is long || v is short || v is byte || v is double || v is float);
            pivotValues.Sort((a, b) => a == DBNull.Value ? (b == DBNull.Value ? 0 : -1) : b == DBNull.Value ? 1
                : numeric ? Convert.ToDouble(a).CompareTo(Convert.ToDouble(b))
                : string.Compare(Convert.ToString(a, CultureInfo.InvariantCulture), Convert.ToString(b, CultureInfo.InvariantCulture), StringComparison.OrdinalIgnoreCase));
            foreach (object value in pivotValues)
            {
                result.Names.Add(ColumnName(value));
                result.Types.Add(Types[keyCount + 1]);
            }

            Dictionary<string, object[]> byKey = new Dictionary<string, object[]>();
            foreach (object[] row in Rows)
            {
                string[] keyParts = new string[keyCount];
                for (int i = 0; i < keyCount; i++)
                    keyParts[i] = Convert.ToString(row[i], CultureInfo.InvariantCulture);
                string key = string.Join("\u0001", keyParts);
                object[] target;
                if (!byKey.TryGetValue(key, out target))
                {
                    target = new object[result.Names.Count];
                    for (int i = 0; i < target.Length; i++)
                        target[i] = i < keyCount ? row[i] : DBNull.Value;
                    byKey.Add(key, target);
                    result.Rows.Add(target);
                }
                target[keyCount + pivotValues.FindIndex(v => Equals(v, row[keyCount]))] = row[keyCount + 1];
            }
            return result;
        }

        private static string ColumnName(object value)
        {
            if (value == DBNull.Value)
                return "<>";
            string name = Convert.ToString(value, CultureInfo.InvariantCulture);
            foreach (char c in new[] { '.', '!', '`', '[', ']' })
                name = name.Replace(c, '_');
            return name;
        }
    }
}
