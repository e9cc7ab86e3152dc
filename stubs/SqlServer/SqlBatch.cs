// Stand-in for SQL Server: turns the T-SQL the project sends into SQLite statements and runs them.
// Rewritten: statements of one batch without semicolons, isnull(), select top N, the old outer join
// a.x *= b.y and delete T where; create table gets "if not exists", case-insensitive (nocase) text
// columns and int identity as the SQLite rowid. getdate() is a SQLite function here.
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

namespace SqlServerStandIn
{
    /// <summary>an error that reaches the client as SqlException</summary>
    class SqlError : Exception
    {
        public readonly int Number;
        public SqlError(int viNumber, string vsMessage) : base(vsMessage) { Number = viNumber; }
    }

    class SqlBatch
    {
        public const string DateFormat = "yyyy-MM-dd HH:mm:ss.fff";
        const RegexOptions I = RegexOptions.IgnoreCase;
        static readonly Regex reToken = new Regex(@"\(|\)|;|[A-Za-z_][A-Za-z0-9_]*");
        static readonly Regex reLiteral = new Regex("\u0001(\\d+)\u0002");
        readonly SqliteConnection imDb;

        public SqlBatch(TdsSession vSession) { imDb = vSession.Db; }
        SqlBatch(SqliteConnection vDb) { imDb = vDb; }

        /// <summary>runs the statements of a script (startup files); answers the errors</summary>
        public static List<string> RunScript(SqliteConnection vDb, string vsSql)
        {
            List<string> llErrors = new List<string>();
            SqlBatch b = new SqlBatch(vDb);
            try
            {
                foreach (string[] s in Translate(vsSql))
                    try { b.Execute(s, new Dictionary<string, object>(), null, 0); }
                    catch (Exception ex) { llErrors.Add(ex.Message + "\n  " + s[1]); }
            }
            catch (Exception ex) { llErrors.Add(ex.Message); }
            return llErrors;
        }

        /// <summary>runs a batch, writing result sets and DONE tokens (viDone: 0xFD batch, 0xFF in a procedure)</summary>
        public bool Run(string vsSql, Dictionary<string, object> vValues, TdsOut o, int viDone)
        {
            try
            {
                foreach (string[] s in Translate(vsSql)) Execute(s, vValues, o, viDone);
                return true;
            }
            catch (SqlError ex) { o.Error(ex.Number, 16, ex.Message); }
            catch (SqliteException ex) { o.Error(ex.SqliteErrorCode == 19 ? 2627 : 50000, 16, ex.Message); }
            catch (Exception ex) { o.Error(50000, 16, ex.Message); }
            return false;
        }

        void Execute(string[] vStatement, Dictionary<string, object> vValues, TdsOut o, int viDone)
        {
            using (SqliteCommand cmd = imDb.CreateCommand())
            {
                cmd.CommandText = vStatement[1];
                foreach (Match m in Regex.Matches(vStatement[0], @"(?<![@\w])@\w+"))
                {
                    if (cmd.Parameters.Contains(m.Value)) continue;
                    object v;
                    if (!vValues.TryGetValue(m.Value, out v)) throw new SqlError(137, "Must declare the scalar variable \"" + m.Value + "\".");
                    cmd.Parameters.AddWithValue(m.Value, Bind(v));
                }
                using (SqliteDataReader r = cmd.ExecuteReader())
                {
                    if (o == null) return;
                    string lsFirst = Regex.Match(vStatement[0], @"^\w+").Value.ToLowerInvariant();
                    if (r.FieldCount == 0)
                    {
                        int liCmd = lsFirst == "insert" ? 0xC3 : lsFirst == "delete" ? 0xC4 : lsFirst == "update" ? 0xC5 : 0;
                        o.Done(viDone, liCmd == 0 ? 0x01 : 0x11, liCmd, Math.Max(0, r.RecordsAffected));
                        return;
                    }
                    WriteResult(r, o, viDone);
                }
            }
        }

        /// <summary>SQLite values for the client's parameters: decimals as numbers, dates in one text form</summary>
        static object Bind(object v)
        {
            if (v == null) return DBNull.Value;
            if (v is DateTime) return ((DateTime)v).ToString(DateFormat, CultureInfo.InvariantCulture);
            if (v is decimal)
            {
                decimal d = (decimal)v;
                if (d == Math.Truncate(d) && d >= long.MinValue && d <= long.MaxValue) return (long)d;
                return (double)d;
            }
            return v;
        }

        /// <summary>COLMETADATA and ROW tokens; column types from the table definitions, else from the values</summary>
        void WriteResult(SqliteDataReader r, TdsOut o, int viDone)
        {
            int n = r.FieldCount;
            TdsType[] types = new TdsType[n];
            DataTable schema = r.GetSchemaTable();
            for (int i = 0; i < n; i++)
            {
                string lsTable = schema.Rows[i]["BaseTableName"] as string, lsColumn = schema.Rows[i]["BaseColumnName"] as string;
                string lsDeclared = string.IsNullOrEmpty(lsTable) || string.IsNullOrEmpty(lsColumn) ? null : DeclaredType(lsTable, lsColumn);
                if (!string.IsNullOrEmpty(lsDeclared)) types[i] = TdsType.FromDeclared(lsDeclared);
            }
            List<object[]> llRows = new List<object[]>();
            while (r.Read())
            {
                object[] row = new object[n];
                r.GetValues(row);
                llRows.Add(row);
            }
            o.Byte(0x81); o.UShort(n);
            for (int i = 0; i < n; i++)
            {
                if (types[i] == null) types[i] = TdsType.FromValues(llRows, i);
                o.Int(0); o.UShort(0x0009);
                types[i].Write(o);
                string lsName = r.GetName(i);
                o.BVarChar(lsName.Length > 128 ? lsName.Substring(0, 128) : lsName);
            }
            foreach (object[] row in llRows)
            {
                o.Byte(0xD1);
                for (int i = 0; i < n; i++) types[i].WriteValue(o, row[i]);
            }
            o.Done(viDone, 0x11, 0xC1, llRows.Count);
        }

        string DeclaredType(string vsTable, string vsColumn)
        {
            using (SqliteCommand cmd = imDb.CreateCommand())
            {
                cmd.CommandText = "select type from pragma_table_info(@t) where name = @c collate nocase";
                cmd.Parameters.AddWithValue("@t", vsTable);
                cmd.Parameters.AddWithValue("@c", vsColumn);
                return cmd.ExecuteScalar() as string;
            }
        }

        // ================= T-SQL to SQLite =================

        /// <summary>the statements of a batch: { text with string literals masked, SQLite text }</summary>
        public static List<string[]> Translate(string vsSql)
        {
            List<string> llLiterals = new List<string>();
            string lsMasked = Mask(vsSql, llLiterals);
            List<string[]> llResult = new List<string[]>();
            foreach (string lsPart in Split(lsMasked))
            {
                string s = Rewrite(lsPart.Trim());
                if (string.IsNullOrEmpty(s)) continue;
                llResult.Add(new[] { s, reLiteral.Replace(s, m => llLiterals[int.Parse(m.Groups[1].Value)]) });
            }
            return llResult;
        }

        /// <summary>string literals become \u0001n\u0002, comments go</summary>
        static string Mask(string vsSql, List<string> vlLiterals)
        {
            StringBuilder sb = new StringBuilder();
            int i = 0, n = vsSql.Length;
            while (i < n)
            {
                char c = vsSql[i];
                char next = i + 1 < n ? vsSql[i + 1] : '\0';
                if (c == '\'')
                {
                    int j = i + 1;
                    while (j < n && (vsSql[j] != '\'' || (j + 1 < n && vsSql[j + 1] == '\''))) j += vsSql[j] == '\'' ? 2 : 1;
                    if (j >= n) throw new SqlError(105, "Unclosed quotation mark after the character string '" + vsSql.Substring(i + 1) + "'.");
                    sb.Append('\u0001').Append(vlLiterals.Count).Append('\u0002');
                    vlLiterals.Add(vsSql.Substring(i, j - i + 1));
                    i = j + 1;
                }
                else if (c == '-' && next == '-')
                {
                    while (i < n && vsSql[i] != '\n') i++;
                    sb.Append(' ');
                }
                else if (c == '/' && next == '*')
                {
                    int j = vsSql.IndexOf("*/", i + 2, StringComparison.Ordinal);
                    i = j < 0 ? n : j + 2;
                    sb.Append(' ');
                }
                else { sb.Append(c); i++; }
            }
            return sb.ToString();
        }

        /// <summary>splits at ';' and where a new statement begins at the outer level (T-SQL needs no semicolons)</summary>
        static List<string> Split(string vsMasked)
        {
            List<string> llParts = new List<string>();
            int liStart = 0, liDepth = 0;
            string lsFirst = null;
            bool lbValues = false;
            foreach (Match t in reToken.Matches(vsMasked))
            {
                string w = t.Value.ToLowerInvariant();
                if (w == "(") liDepth++;
                else if (w == ")") liDepth--;
                else if (w == ";")
                {
                    if (liDepth == 0)
                    {
                        llParts.Add(vsMasked.Substring(liStart, t.Index - liStart));
                        liStart = t.Index + 1; lsFirst = null; lbValues = false;
                        continue;
                    }
                }
                else if (liDepth == 0)
                {
                    if (lsFirst != null && StartsStatement(w, lsFirst, lbValues))
                    {
                        llParts.Add(vsMasked.Substring(liStart, t.Index - liStart));
                        liStart = t.Index; lsFirst = null; lbValues = false;
                    }
                    if (lsFirst == null) lsFirst = w;
                    if (w == "values") lbValues = true;
                }
            }
            llParts.Add(vsMasked.Substring(liStart));
            return llParts;
        }

        static bool StartsStatement(string w, string vsFirst, bool vbValues)
        {
            switch (w)
            {
                case "select":
                    return !(vsFirst == "insert" && !vbValues);
                case "set":
                    return vsFirst != "update";
                case "update": case "delete": case "insert":
                    return true;
            }
            return false;
        }

        static string Rewrite(string s)
        {
            string lsFirst = Regex.Match(s, @"^\w+").Value.ToLowerInvariant();
            s = Regex.Replace(s, @"\bisnull\s*\(", "ifnull(", I);
            s = Regex.Replace(s, @"^delete\s+(?!from\b)", "delete from ", I);
            Match top;
            while ((top = Regex.Match(s, @"\bselect\s+(distinct\s+)?top\s+\(?\s*(\d+)\s*\)?\s", I)).Success)
            {
                // the select ends at the parenthesis that closes around it, else at the end of the statement
                int[] depth = Depths(s);
                int liEnd = top.Index;
                while (liEnd < s.Length && depth[liEnd + 1] >= depth[top.Index]) liEnd++;
                s = s.Substring(0, top.Index) + "select " + top.Groups[1].Value + s.Substring(top.Index + top.Length, liEnd - top.Index - top.Length)
                    + " limit " + top.Groups[2].Value + " " + s.Substring(liEnd);
            }
            if (s.Contains("*=")) s = OuterJoin(s);
            if (lsFirst == "create")
            {
                s = Regex.Replace(s, @"^create\s+table\s+(?!if\s)", "create table if not exists ", I);
                s = Regex.Replace(s, @"\bnvarchar\b(\s*\(\s*(\d+|max)\s*\))?", m => m.Value + " collate nocase", I);
                s = Regex.Replace(s, @"\(\s*max\s*\)", "", I);
                s = Regex.Replace(s, @"\bint\s+identity\s*(\(\s*\d+\s*,\s*\d+\s*\))?", "integer", I); // with primary key: the rowid
            }
            return s;
        }

        /// <summary>FROM A a, B b WHERE a.x *= b.y  ->  FROM A a LEFT JOIN B b ON a.x = b.y WHERE 1 = 1</summary>
        static string OuterJoin(string s)
        {
            Match m;
            while ((m = Regex.Match(s, @"([\w\.\[\]]+)\s*\*=\s*([\w\.\[\]]+)")).Success)
            {
                int[] depth = Depths(s);
                string lsRight = m.Groups[2].Value;
                int liDot = lsRight.LastIndexOf('.');
                string lsQualifier = liDot > 0 ? lsRight.Substring(0, liDot).Trim('[', ']') : "";
                int liWhere = LastWord(s, "where", m.Index, depth);
                int liFrom = liWhere < 0 ? -1 : LastWord(s, "from", liWhere, depth);
                if (liFrom < 0) throw new SqlError(4147, "The outer join operator *= is not understood here.");
                List<string> llItems = SplitTop(s.Substring(liFrom + 4, liWhere - liFrom - 4));
                int k = llItems.FindIndex(it =>
                {
                    string[] words = it.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
                    return words.Length > 0 && (string.Equals(words.Last().Trim('[', ']'), lsQualifier, StringComparison.OrdinalIgnoreCase)
                        || string.Equals(words[0].Trim('[', ']'), lsQualifier, StringComparison.OrdinalIgnoreCase));
                });
                if (k < 0 || llItems.Count < 2) throw new SqlError(4147, "The outer join operator *= is not understood here.");
                string lsItem = llItems[k].Trim();
                llItems.RemoveAt(k);
                s = s.Substring(0, liFrom + 4) + " " + string.Join(", ", llItems.Select(it => it.Trim())) + " left join " + lsItem
                    + " on " + m.Groups[1].Value + " = " + lsRight + " " + s.Substring(liWhere, m.Index - liWhere) + "1 = 1" + s.Substring(m.Index + m.Length);
            }
            return s;
        }

        static int[] Depths(string s)
        {
            int[] d = new int[s.Length + 1];
            for (int i = 0, liDepth = 0; i < s.Length; i++)
            {
                if (s[i] == '(') liDepth++;
                d[i] = liDepth;
                if (s[i] == ')') liDepth--;
                d[i + 1] = liDepth;
            }
            return d;
        }

        static int LastWord(string s, string vsWord, int viBefore, int[] vDepth)
        {
            int liFound = -1;
            foreach (Match m in Regex.Matches(s.Substring(0, viBefore), @"\b" + vsWord + @"\b", I))
                if (vDepth[m.Index] == vDepth[viBefore]) liFound = m.Index;
            return liFound;
        }

        static List<string> SplitTop(string s)
        {
            List<string> ll = new List<string>();
            int liDepth = 0, liStart = 0;
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] == '(') liDepth++;
                else if (s[i] == ')') liDepth--;
                else if (s[i] == ',' && liDepth == 0) { ll.Add(s.Substring(liStart, i - liStart)); liStart = i + 1; }
            }
            ll.Add(s.Substring(liStart));
            return ll;
        }
    }
}
