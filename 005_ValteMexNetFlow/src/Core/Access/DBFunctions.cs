/*
 * Builds fragments of Jet SQL text, namely TOP clauses, comma lists, interface filters and date
 * literals, and reads typed values from data readers. The methods are static and keep no state.
 * Callers splice the returned strings into their own query text.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Data.Common;

namespace ValteMex.NetFlow.Core.Access
{
    internal static class DBFunctions
    {
        /// <summary>
        /// Gets the filter clause to use for the specified limit.
        /// </summary>
        /// <param name="limit">The limit.</param>
        public static string GetTOPStatement(int limit)
        {
            // Zero or a negative limit means no limit and gives ALL, while 50 gives TOP 50.
            if (limit <= 0)
                return "ALL";
            return "TOP " + limit;
        }

        public static string GetDelimmitted(DataTable table, string columnName)
        {
            return GetDelimmitted(table, columnName, string.Empty);
        }

        public static string GetDelimmitted(DataTable table, string columnName, string quoteChar)
        {
            // Each column value is turned into text by ToString, through GetString, before the
            // values are joined.
            ColumnEnumerator<Object, string> myEnum
                = new ColumnEnumerator<Object, string>(
                    table,
                    columnName,
                    GetString);

            return GetDelimmitted<string>(myEnum, quoteChar);
        }

        private static string GetString(Object item)
        {
            return item.ToString();
        }

        public static string GetDelimmitted<T>(IEnumerable<T> list)
        {
            return GetDelimmitted(list, "");
        }

        /// <summary>
        /// Joins the items with a comma and a space and wraps each one in quoteChar when one is
        /// given, so 1 and 2 with a single quote give '1', '2'. An empty list gives an empty
        /// string.
        /// </summary>
        public static string GetDelimmitted<T>(IEnumerable<T> list, string quoteChar)
        {
            bool showDelimiter = false;
            bool useQuotes = (string.IsNullOrEmpty(quoteChar) == false);

            StringBuilder result = new StringBuilder();
            foreach (T item in list)
            {
                if (showDelimiter == true)
                    result.Append(", ");
                if (useQuotes == true)
                    result.Append(quoteChar);
                result.Append(item);

                if (useQuotes == true)
                    result.Append(quoteChar);

                showDelimiter = true;
            }

            return result.ToString();
        }

        public static string GetInterfaceStatement(TrafficDirection direction, int interfaceIndex)
        {
            // A zero or negative index ignores direction and keeps any row that has a positive
            // inbound interface.
            if (interfaceIndex <= 0)
                return "(InterfaceIDRx > 0)";

            string format;
            switch (direction)
            {
                // For Both with index 3 the result is (InterfaceIDRx=3 OR InterfaceIDTx = 3); an
                // unknown direction throws only when the index is positive.
                case TrafficDirection.Both:
                    format = "(InterfaceIDRx={0} OR InterfaceIDTx = {0})";
                    break;
                case TrafficDirection.Inbound:
                    format = "InterfaceIDRx={0}";
                    break;
                case TrafficDirection.Outbound:
                    format = "InterfaceIDTx={0}";
                    break;
                default:
                    throw new ArgumentOutOfRangeException("direction");
            }

            return string.Format(format, interfaceIndex);
        }

        public static string FormatDateForDB(DateTime startTime)
        {
            // Jet date literals are wrapped in #, and the invariant culture keeps the general
            // format month-first whatever the thread's culture is.
            return string.Format("#{0}#", startTime.ToString("G", CultureInfo.InvariantCulture));
        }

        public static T Get<T>(this DbDataReader reader, string fieldName)
        {
            // GetOrdinal throws for a missing field. A NULL value gives default(T); any other
            // value is unboxed to T, which must match its stored type exactly.
            int ordinal = reader.GetOrdinal(fieldName);
            Object value = reader.GetValue(ordinal);
            if (value == DBNull.Value)
                return default(T);
            return (T)value;
        }
    }
}
