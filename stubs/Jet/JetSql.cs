// Part of the stand-in for the Jet OLE DB provider (System.Data.OleDb): turns the Jet SQL the code
// gives into SQLite SQL. It covers what the code uses: TOP n (also in UNION ALL branches and
// derived tables, where Jet allows ORDER BY per branch), TRANSFORM ... PIVOT crosstabs (run as a
// grouped query and pivoted by JetResult), IIF, IsNull, len, #MM/dd/yyyy HH:mm:ss# literals and
// ? / @name parameters bound by position. SELECT ALL and ORDER BY ordinals are SQLite as well.
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;

namespace System.Data.OleDb
{
    internal sealed class JetStatement
    {
        public string Sql;
        public int ParameterCount;
        public bool IsQuery;
        /// <summary>Number of row-heading columns of a crosstab, or -1.</summary>
        public int PivotKeyCount = -1;
    }

    internal static class JetSql
    {
        private const RegexOptions Options = RegexOptions.IgnoreCase | RegexOptions.CultureInvariant;
        private static readonly Regex DateLiteral = new Regex(@"#([0-9/:\sAPMapm]+)#", Options);
        private static readonly Regex Parameter = new Regex(@"\?|@[A-Za-z_][A-Za-z0-9_]*", Options);
        private static readonly Regex Len = new Regex(@"\blen(?=\s*\()", Options);
        private static readonly Regex IsNull = new Regex(@"\bIsNull\s*\(", Options);
        private static readonly Regex Iif = new Regex(@"\bIIF\s*\(", Options);
        private static readonly Regex Select = new Regex(@"^\s*SELECT\b", Options);
        private static readonly Regex Query = new Regex(@"^[\s(]*(SELECT|TRANSFORM)\b", Options);
        private static readonly Regex Transform = new Regex(@"^\s*TRANSFORM\s+", Options);
        private static readonly Regex Top = new Regex(@"^(\s*SELECT\s+(?:DISTINCT\s+)?)TOP\s+(\d+)\s+", Options);
        private static readonly Regex Union = new Regex(@"\bUNION(\s+ALL)?\b", Options);
        private static readonly Regex OrderBy = new Regex(@"\bORDER\s+BY\b", Options);
        private static readonly Regex GroupBy = new Regex(@"\bGROUP\s+BY\b", Options);
        private static readonly Regex From = new Regex(@"\bFROM\b", Options);
        private static readonly Regex SelectWord = new Regex(@"\bSELECT\b", Options);
        private static readonly Regex PivotWord = new Regex(@"\bPIVOT\b", Options);
        private static readonly Regex TrailingAlias = new Regex(@"\s+AS\s+(\[[^\]]*\]|\w+)\s*$", Options);
        private static readonly Regex PivotIn = new Regex(@"\s+IN\s*\(", Options);

        public static string FormatDate(DateTime value)
        {
            return value.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
        }

        public static JetStatement Translate(string jet)
        {
            JetStatement statement = new JetStatement();
            string sql = (jet ?? string.Empty).Trim();
            while (sql.EndsWith(";"))
                sql = sql.Substring(0, sql.Length - 1).TrimEnd();

            sql = ReplaceDates(sql);
            sql = ReplaceParameters(sql, out statement.ParameterCount);
            sql = Replace(sql, Len, m => "length");
            // The rewritten test gives 1 for true, where Jet's IsNull gives -1 (false is 0 in
            // both).
            sql = RewriteCalls(sql, IsNull, args => "((" + args[0] + ") IS NULL)");
            sql = RewriteCalls(sql, Iif, args =>
            {
                if (args.Count != 3)
                    throw new OleDbException("Wrong number of arguments used with function in query expression 'IIF'.", null);
                return "(CASE WHEN " + args[0] + " THEN " + args[1] + " ELSE " + args[2] + " END)";
            });

            Match transform = Transform.Match(sql);
            if (transform.Success)
                sql = RewriteTransform(sql, transform.Length, out statement.PivotKeyCount);

            statement.IsQuery = Query.IsMatch(sql);
            statement.Sql = TranslateSelects(sql);
            return statement;
        }

        /// <summary>#03/15/2010 14:05:09# becomes '2010-03-15 14:05:09', the form dates are stored in.</summary>
        private static string ReplaceDates(string sql)
        {
            return Replace(sql, DateLiteral, m =>
            {
                DateTime date;
                // A literal with only a time, such as #14:05:09#, gets today's date from TryParse,
                // whereas Jet treats it as a time on its day zero.
                if (!DateTime.TryParse(m.Groups[1].Value, CultureInfo.InvariantCulture, DateTimeStyles.None, out date))
                    throw new OleDbException(string.Format("Syntax error in date in query expression '{0}'.", m.Value), null);
                return "'" + FormatDate(date) + "'";
            });
        }

        /// <summary>Both ? and @name are bound by position, in the order they appear.</summary>
        private static string ReplaceParameters(string sql, out int count)
        {
            int index = 0;
            string result = Replace(sql, Parameter, m => "@p" + index++);
            count = index;
            return result;
        }

        /// <summary>
        /// Replaces the matches found outside quoted text and names (the mask keeps that text as
        /// it is, so the match can be read from it).
        /// </summary>
        private static string Replace(string sql, Regex regex, Func<Match, string> replacement)
        {
            string mask = Mask(sql, false);
            StringBuilder result = new StringBuilder();
            int last = 0;
            foreach (Match m in regex.Matches(mask))
            {
                result.Append(sql, last, m.Index - last);
                result.Append(replacement(m));
                last = m.Index + m.Length;
            }
            result.Append(sql, last, sql.Length - last);
            return result.ToString();
        }

        /// <summary>Rewrites each call NAME(args) from the innermost one out.</summary>
        private static string RewriteCalls(string sql, Regex call, Func<List<string>, string> rewrite)
        {
            while (true)
            {
                MatchCollection matches = call.Matches(Mask(sql, false));
                if (matches.Count == 0)
                    return sql;
                Match m = matches[matches.Count - 1];
                int open = m.Index + m.Length - 1;
                int close = MatchParen(sql, open);
                List<string> args = SplitTopLevel(sql.Substring(open + 1, close - open - 1));
                sql = sql.Substring(0, m.Index) + rewrite(args) + sql.Substring(close + 1);
            }
        }

        /// <summary>
        /// TRANSFORM agg SELECT rows FROM ... GROUP BY rows [ORDER BY ...] PIVOT p becomes
        /// SELECT rows, p, agg FROM ... GROUP BY rows, p ORDER BY ...; JetResult pivots the rows.
        /// </summary>
        private static string RewriteTransform(string sql, int start, out int keyCount)
        {
            string mask = Mask(sql, true);
            Match select = SelectWord.Match(mask, start);
            MatchCollection pivots = PivotWord.Matches(mask);
            if (!select.Success || pivots.Count == 0)
                throw new OleDbException("Syntax error in TRANSFORM statement.", null);
            int pivotAt = pivots[pivots.Count - 1].Index;

            string aggregate = TrailingAlias.Replace(sql.Substring(start, select.Index - start).Trim(), string.Empty);
            string pivot = sql.Substring(pivotAt + 5).Trim();
            Match pivotIn = PivotIn.Match(Mask(pivot, true));
            // The IN list is dropped, so the columns are only the pivot values found in the data.
            // In Jet, an IN list fixes the columns and their order, including values that have no
            // data.
            if (pivotIn.Success)
                pivot = pivot.Substring(0, pivotIn.Index);

            string query = sql.Substring(select.Index, pivotAt - select.Index);
            string queryMask = Mask(query, true);
            Match from = From.Match(queryMask);
            Match group = GroupBy.Match(queryMask);
            if (!from.Success || !group.Success)
                throw new OleDbException("Syntax error in TRANSFORM statement.", null);
            Match order = OrderBy.Match(queryMask, group.Index);

            string rows = query.Substring(select.Length, from.Index - select.Length).Trim();
            keyCount = SplitTopLevel(rows).Count;
            int groupEnd = order.Success ? order.Index : query.Length;
            string groupList = query.Substring(group.Index + group.Length, groupEnd - group.Index - group.Length).Trim();
            string orderBy;
            if (order.Success)
            {
                orderBy = query.Substring(order.Index).Trim();
            }
            else
            {
                List<string> ordinals = new List<string>();
                for (int i = 1; i <= keyCount; i++)
                    ordinals.Add(i.ToString(CultureInfo.InvariantCulture));
                orderBy = "ORDER BY " + string.Join(", ", ordinals.ToArray());
            }

            return "SELECT " + rows + ", " + pivot + " AS [__pivot], " + aggregate + " AS [__value] "
                + query.Substring(from.Index, group.Index - from.Index) + "GROUP BY " + groupList + ", " + pivot + " " + orderBy;
        }

        /// <summary>
        /// Moves each TOP n to a LIMIT n, innermost query first. A UNION branch with its own TOP,
        /// or with an ORDER BY before the last branch, becomes SELECT * FROM (branch), as SQLite
        /// allows ORDER BY and LIMIT only at the end of a compound query.
        /// </summary>
        private static string TranslateSelects(string sql)
        {
            string quoteMask = Mask(sql, false);
            StringBuilder inner = new StringBuilder();
            for (int i = 0; i < sql.Length; i++)
            {
                if (quoteMask[i] == '(')
                {
                    int close = MatchParen(sql, i);
                    inner.Append('(').Append(TranslateSelects(sql.Substring(i + 1, close - i - 1))).Append(')');
                    i = close;
                }
                else
                {
                    inner.Append(sql[i]);
                }
            }
            sql = inner.ToString();
            if (!Select.IsMatch(sql))
                return sql;

            string mask = Mask(sql, true);
            MatchCollection unions = Union.Matches(mask);
            if (unions.Count == 0)
                return LimitBranch(sql, false, false);

            StringBuilder result = new StringBuilder();
            int start = 0;
            for (int i = 0; i <= unions.Count; i++)
            {
                int end = i < unions.Count ? unions[i].Index : sql.Length;
                result.Append(LimitBranch(sql.Substring(start, end - start), true, i == unions.Count));
                if (i < unions.Count)
                {
                    result.Append(sql, unions[i].Index, unions[i].Length);
                    start = unions[i].Index + unions[i].Length;
                }
            }
            return result.ToString();
        }

        private static string LimitBranch(string branch, bool inUnion, bool last)
        {
            Match top = Top.Match(branch);
            bool ordered = OrderBy.IsMatch(Mask(branch, true));
            // LIMIT n returns at most n rows, whereas Jet's TOP n also returns every row that ties
            // with the nth on the ORDER BY values.
            string body = top.Success
                ? top.Groups[1].Value + branch.Substring(top.Length).TrimEnd() + " LIMIT " + top.Groups[2].Value
                : branch;
            if (inUnion && (top.Success || (ordered && !last)))
                return " SELECT * FROM (" + body + ") ";
            return body;
        }

        /// <summary>
        /// A copy of the SQL with quoted text and [names] blanked, and, if depthZero is set, also
        /// everything inside parentheses (the parentheses themselves stay).
        /// </summary>
        internal static string Mask(string sql, bool depthZero)
        {
            char[] mask = sql.ToCharArray();
            int depth = 0;
            for (int i = 0; i < sql.Length; i++)
            {
                char c = sql[i];
                // Double-quoted text is only kept from matching here and reaches SQLite unchanged;
                // SQLite takes "x" as a column name when such a column exists, where Jet always
                // takes it as text.
                if (c == '\'' || c == '"' || c == '[')
                {
                    char close = c == '[' ? ']' : c;
                    int j = i + 1;
                    while (j < sql.Length)
                    {
                        if (sql[j] == close)
                        {
                            if (close != ']' && j + 1 < sql.Length && sql[j + 1] == close)
                            {
                                j += 2;
                                continue;
                            }
                            break;
                        }
                        j++;
                    }
                    for (int k = i; k <= j && k < sql.Length; k++)
                        mask[k] = ' ';
                    i = j;
                    continue;
                }
                if (!depthZero)
                    continue;
                if (c == '(')
                {
                    if (depth > 0)
                        mask[i] = ' ';
                    depth++;
                }
                else if (c == ')')
                {
                    depth--;
                    if (depth > 0)
                        mask[i] = ' ';
                }
                else if (depth > 0)
                {
                    mask[i] = ' ';
                }
            }
            return new string(mask);
        }

        private static int MatchParen(string sql, int open)
        {
            string mask = Mask(sql, false);
            int depth = 0;
            for (int i = open; i < mask.Length; i++)
            {
                if (mask[i] == '(')
                    depth++;
                else if (mask[i] == ')' && --depth == 0)
                    return i;
            }
            throw new OleDbException("Syntax error: missing ) in query expression.", null);
        }

        private static List<string> SplitTopLevel(string text)
        {
            string mask = Mask(text, true);
            List<string> parts = new List<string>();
            int start = 0;
            for (int i = 0; i < mask.Length; i++)
            {
                if (mask[i] == ',')
                {
                    parts.Add(text.Substring(start, i - start).Trim());
                    start = i + 1;
                }
            }
            parts.Add(text.Substring(start).Trim());
            return parts;
        }
    }
}
