// Stand-in for Microsoft SQL Server: rewriting the T-SQL the program sends into SQLite SQL, and
// working out the SQL Server type of each result column. Only the constructs the program uses
// are rewritten (TOP, ISNULL, CAST/CONVERT, DATEPART, string '+', UPDATE ... FROM, OUTER APPLY,
// FOR XML PATH, OFFSET/FETCH, sys.* views, 'True'/'False' against bit columns ...).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace SqlServerStandIn
{
    /// <summary>
    /// Turns the T-SQL of one statement or expression into SQLite SQL and works out SQL Server
    /// types for its result columns. Statement strips dbo and master prefixes and records table
    /// aliases, derived tables and CTEs. It then recasts UPDATE, DELETE, INSERT and APPLY into
    /// SQLite forms, records the names again and infers the select-list types. Last, Rw maps
    /// functions, TOP and OFFSET, '+', literals and system views token by token. Type inference
    /// reads column types from the Database and values from the session variables.
    /// </summary>
    sealed class Rewriter
    {
        const string NewGuidSql = "lower(hex(randomblob(4)) || '-' || hex(randomblob(2)) || '-4' || substr(hex(randomblob(2)), 2) || '-' || "
            + "substr('89ab', 1 + (abs(random()) % 4), 1) || substr(hex(randomblob(2)), 2) || '-' || hex(randomblob(6)))";
        const string NowSql = "strftime('%Y-%m-%d %H:%M:%f', 'now', 'localtime')";

        static readonly HashSet<string> NotAlias = new HashSet<string>
        {
            "WHERE", "JOIN", "INNER", "LEFT", "RIGHT", "FULL", "CROSS", "OUTER", "ON", "GROUP", "ORDER", "UNION", "SET", "WITH",
            "HAVING", "OPTION", "AS", "FOR", "VALUES", "SELECT", "EXCEPT", "INTERSECT", "OFFSET", "FETCH", "AND", "OR", "USING", "APPLY",
            "DEFAULT", "OUTPUT", "WHEN", "THEN", "ELSE", "END", "FROM", "IS", "NOT", "IN", "INTO", "BETWEEN", "LIKE"
        };

        static readonly HashSet<string> TextFunctions = new HashSet<string>
        {
            "LTRIM", "RTRIM", "TRIM", "UPPER", "LOWER", "LEFT", "RIGHT", "SUBSTRING", "REPLACE", "STUFF", "QUOTENAME", "CHAR",
            "NCHAR", "CONCAT", "REPLICATE", "SPACE", "FORMAT", "STR", "DATENAME", "DB_NAME", "REVERSE"
        };

        readonly Database db;
        readonly IDictionary<string, SqlValue> vars;
        readonly string dbName;
        readonly Dictionary<string, string> tables = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        readonly Dictionary<string, List<Tok>> derived = new Dictionary<string, List<Tok>>(StringComparer.OrdinalIgnoreCase);

        public Rewriter(Database db, IDictionary<string, SqlValue> vars, string dbName)
        {
            this.db = db;
            this.vars = vars;
            this.dbName = dbName;
        }

        // ----- whole statements -----

        /// <summary>Rewrites one SELECT/INSERT/UPDATE/DELETE/WITH statement; <paramref name="hints"/> gets the select-list types.</summary>
        public string Statement(List<Tok> t, out List<KeyValuePair<string, SqlType>> hints)
        {
            t = StripPrefixes(t);
            Collect(t);
            string verb = t[0].Upper;
            if (verb == "UPDATE") t = Update(t);
            else if (verb == "DELETE") t = Delete(t);
            else if (verb == "INSERT") t = Insert(t);
            t = OuterApply(t);
            tables.Clear();
            derived.Clear();
            Collect(t);
            hints = SelectHints(t);
            return Lexer.Join(Rw(t));
        }

        /// <summary>An expression (IF condition, DECLARE value) as SQLite SQL.</summary>
        public string Expression(List<Tok> t)
        {
            t = StripPrefixes(t);
            Collect(t);
            t = OuterApply(t);
            return Lexer.Join(Rw(t));
        }

        /// <summary>
        /// Only dbo and master prefixes are dropped, so master.dbo.X and dbo.X both name X in the
        /// one SQLite file, whereas SQL Server keeps the master database's objects apart from the
        /// current database's.
        /// </summary>
        static List<Tok> StripPrefixes(List<Tok> t)
        {
            var o = new List<Tok>(t.Count);
            for (int i = 0; i < t.Count; i++)
            {
                if (t[i].IsName && i + 2 < t.Count && t[i + 1].IsOp(".") && (t[i + 2].IsName || t[i + 2].IsOp("."))
                    && (t[i].Text.Equals("dbo", StringComparison.OrdinalIgnoreCase) || t[i].Text.Equals("master", StringComparison.OrdinalIgnoreCase))
                    && (i == 0 || !t[i - 1].IsOp(".")))
                {
                    i++;
                    if (t[i + 1].IsOp(".")) i++;
                    continue;
                }
                o.Add(t[i]);
            }
            return o;
        }

        /// <summary>Records table aliases, derived tables and CTEs of the statement (at every level).</summary>
        void Collect(List<Tok> t)
        {
            for (int i = 0; i < t.Count; i++)
            {
                var k = t[i];
                if (k.Is("WITH") && i + 1 < t.Count && t[i + 1].IsName || (k.IsOp(",") && derived.Count > 0 && i + 2 < t.Count && t[i + 1].IsName && t[i + 2].Is("AS") && i + 3 < t.Count && t[i + 3].IsOp("(")))
                {
                    int j = i + 2;
                    if (j < t.Count && t[j].IsOp("(")) j = Lexer.Close(t, j) + 1;
                    if (j + 1 < t.Count && t[j].Is("AS") && t[j + 1].IsOp("("))
                    {
                        int close = Lexer.Close(t, j + 1);
                        derived[t[i + 1].Text] = t.GetRange(j + 2, close - j - 2);
                    }
                }
                else if (k.Is("FROM") || k.Is("JOIN") || k.Is("UPDATE") || k.Is("INTO") || k.Is("APPLY"))
                {
                    int j = i + 1;
                    while (true)
                    {
                        j = TableRef(t, j);
                        if (j < t.Count && t[j].IsOp(",") && (k.Is("FROM"))) j++;
                        else break;
                    }
                }
            }
        }

        int TableRef(List<Tok> t, int j)
        {
            if (j >= t.Count) return j;
            string name = null;
            List<Tok> sub = null;
            if (t[j].IsOp("("))
            {
                int close = Lexer.Close(t, j);
                if (j + 1 < t.Count && (t[j + 1].Is("SELECT") || t[j + 1].Is("WITH"))) sub = t.GetRange(j + 1, close - j - 1);
                j = close + 1;
            }
            else if (t[j].IsName)
            {
                name = t[j].Text;
                j++;
                while (j + 1 < t.Count && t[j].IsOp(".") && t[j + 1].IsName)
                {
                    name = name + "." + t[j + 1].Text;
                    j += 2;
                }
                if (j < t.Count && t[j].IsOp("(")) j = Lexer.Close(t, j) + 1;
            }
            else
            {
                return j;
            }
            string alias = null;
            if (j + 1 < t.Count && t[j].Is("AS") && t[j + 1].IsName)
            {
                alias = t[j + 1].Text;
                j += 2;
            }
            else if (j < t.Count && (t[j].Kind == TokKind.QIdent || (t[j].Kind == TokKind.Word && !NotAlias.Contains(t[j].Upper))))
            {
                alias = t[j].Text;
                j++;
            }
            if (sub != null)
            {
                if (alias != null) derived[alias] = sub;
            }
            else if (name != null)
            {
                if (!tables.ContainsKey(name)) tables[name] = name;
                if (alias != null) tables[alias] = name;
            }
            return j;
        }

        /// <summary>UPDATE a SET ... FROM T a JOIN ... WHERE ... (and plain UPDATE T SET a.x = ...).</summary>
        List<Tok> Update(List<Tok> t)
        {
            int set = Lexer.Find(t, 1, t.Count, "SET");
            if (set < 0) throw new SqlError(102, "Incorrect syntax near '" + t[t.Count - 1].Text + "'.");
            int from = Lexer.Find(t, set + 1, t.Count, "FROM");
            int where = Lexer.Find(t, from < 0 ? set + 1 : from + 1, t.Count, "WHERE");
            int setEnd = from >= 0 ? from : where >= 0 ? where : t.Count;
            var o = new List<Tok>();
            var target = t.GetRange(1, set - 1);
            var items = Lexer.SplitCommas(t, set + 1, setEnd);
            var setList = new List<Tok>();
            foreach (var item in items)
            {
                int eq = item.FindIndex(x => x.IsOp("="));
                int lhs = eq > 0 ? eq - 1 : 0;
                if (setList.Count > 0) setList.Add(Tok.Op(","));
                setList.Add(item[lhs]);
                setList.AddRange(item.Skip(lhs + 1));
            }
            if (from < 0)
            {
                o.Add(t[0]);
                o.AddRange(target);
                o.Add(t[set]);
                o.AddRange(setList);
                o.AddRange(t.Skip(setEnd));
                return o;
            }
            string name = target[target.Count - 1].Text;
            int fromEnd = where >= 0 ? where : t.Count;
            string table = FindTarget(t, from + 1, fromEnd, name);
            // The SET list stays outside the rowid subquery, so its values can only use the target
            // row's columns. SQL Server's UPDATE ... FROM also lets them read the joined tables,
            // and such references fail here as unknown columns.
            o.Add(t[0]);
            o.Add(new Tok(TokKind.QIdent, table));
            o.Add(Tok.Word("AS"));
            o.Add(new Tok(TokKind.QIdent, name));
            o.Add(t[set]);
            o.AddRange(setList);
            o.Add(Tok.Word("WHERE"));
            o.Add(new Tok(TokKind.QIdent, name));
            o.Add(Tok.Op("."));
            o.Add(Tok.Word("rowid"));
            o.Add(Tok.Word("IN"));
            o.Add(Tok.Op("("));
            o.Add(Tok.Word("SELECT"));
            o.Add(new Tok(TokKind.QIdent, name));
            o.Add(Tok.Op("."));
            o.Add(Tok.Word("rowid"));
            o.AddRange(t.Skip(from));
            o.Add(Tok.Op(")"));
            return o;
        }

        /// <summary>The table that <paramref name="name"/> (an alias or a table) stands for in a FROM list.</summary>
        string FindTarget(List<Tok> t, int from, int to, string name)
        {
            var saved = new Dictionary<string, string>(tables, StringComparer.OrdinalIgnoreCase);
            tables.Clear();
            int j = from;
            while (j < to)
            {
                int next = TableRef(t, j);
                j = next > j ? next : j + 1;
                while (j < to && !(t[j].Is("JOIN") || t[j].IsOp(","))) j = t[j].IsOp("(") ? Lexer.Close(t, j) + 1 : j + 1;
                j++;
            }
            string table = tables.TryGetValue(name, out string found) ? found : name;
            foreach (var kv in saved) tables[kv.Key] = kv.Value;
            return table;
        }

        List<Tok> Delete(List<Tok> t)
        {
            int i = 1;
            var o = new List<Tok> { t[0] };
            if (t.Count > 1 && t[1].Is("FROM"))
            {
                i = 2;
            }
            int from = Lexer.Find(t, i, t.Count, "FROM");
            if (from < 0)
            {
                o.Add(Tok.Word("FROM"));
                o.AddRange(t.Skip(i));
                return o;
            }
            string name = t[from - 1].Text;
            int where = Lexer.Find(t, from + 1, t.Count, "WHERE");
            string table = FindTarget(t, from + 1, where >= 0 ? where : t.Count, name);
            o.AddRange(Lexer.Lex("FROM \"" + table.Replace("\"", "\"\"") + "\" WHERE rowid IN (SELECT \"" + name.Replace("\"", "\"\"") + "\".rowid"));
            o.AddRange(t.Skip(from));
            o.Add(Tok.Op(")"));
            return o;
        }

        /// <summary>INSERT [INTO] T [(cols)] VALUES (...): literals are stored as SQL Server would ('True' into bit as 1 ...).</summary>
        List<Tok> Insert(List<Tok> t)
        {
            var o = new List<Tok>(t);
            int i = 1;
            if (!o[1].Is("INTO"))
            {
                o.Insert(1, Tok.Word("INTO"));
            }
            i = 2;
            string table = o[i].Text;
            int values = Lexer.Find(o, i + 1, o.Count, "VALUES");
            if (values < 0) return o;
            List<string> cols;
            if (o[i + 1].IsOp("("))
            {
                int close = Lexer.Close(o, i + 1);
                cols = Lexer.SplitCommas(o, i + 2, close).Select(c => c.Count > 0 ? c[c.Count - 1].Text : "").ToList();
            }
            else
            {
                cols = db.Columns(table).Select(c => c.Key).ToList();
            }
            int j = values + 1;
            while (j < o.Count && o[j].IsOp("("))
            {
                int close = Lexer.Close(o, j);
                int col = 0, depth = 0;
                for (int k = j + 1; k < close; k++)
                {
                    if (o[k].IsOp("(")) depth++;
                    else if (o[k].IsOp(")")) depth--;
                    else if (depth == 0 && o[k].IsOp(",")) col++;
                    else if (depth == 0 && o[k].Kind == TokKind.Str && col < cols.Count)
                    {
                        o[k] = StoredLiteral(o[k], SqlType.Parse(db.ColumnType(table, cols[col]))) ?? o[k];
                    }
                }
                j = close + 1;
                if (j < o.Count && o[j].IsOp(",")) j++;
            }
            return o;
        }

        static Tok BitLiteral(Tok k)
        {
            if (k.Kind != TokKind.Str) return null;
            if (k.Text.Equals("true", StringComparison.OrdinalIgnoreCase)) return new Tok(TokKind.Num, "1");
            if (k.Text.Equals("false", StringComparison.OrdinalIgnoreCase)) return new Tok(TokKind.Num, "0");
            return null;
        }

        /// <summary>
        /// OUTER APPLY (SELECT TOP 1 cols FROM T x ...) a becomes LEFT JOIN T a ON a.rowid = (SELECT x.rowid FROM T x ... LIMIT 1);
        /// any other APPLY (an aggregate, say) becomes one correlated subquery per column referenced as a.col.
        /// </summary>
        List<Tok> OuterApply(List<Tok> t)
        {
            while (true)
            {
                int a = -1;
                for (int i = 0; i + 2 < t.Count; i++)
                {
                    if ((t[i].Is("OUTER") || t[i].Is("CROSS")) && t[i + 1].Is("APPLY") && t[i + 2].IsOp("("))
                    {
                        a = i;
                        break;
                    }
                }
                if (a < 0) return t;
                bool outer = t[a].Is("OUTER");
                int close = Lexer.Close(t, a + 2);
                var inner = t.GetRange(a + 3, close - a - 3);
                int after = close + 1;
                if (after < t.Count && t[after].Is("AS")) after++;
                var aliasTok = t[after];
                string alias = aliasTok.Text;
                after++;
                if (inner.Count == 0 || !inner[0].Is("SELECT")) throw new SqlError(102, "Incorrect syntax near 'APPLY'.");
                int p = 1;
                bool top = false;
                if (inner[p].Is("TOP"))
                {
                    top = true;
                    p += inner[p + 1].IsOp("(") ? Lexer.Close(inner, p + 1) - p + 1 : 2;
                }
                int from = Lexer.Find(inner, p, inner.Count, "FROM");
                var items = Lexer.SplitCommas(inner, p, from < 0 ? inner.Count : from);
                bool plain = top && from >= 0 && inner[from + 1].IsName && Lexer.Find(inner, from, inner.Count, "GROUP") < 0
                    && items.All(it => (it.Count == 1 && (it[0].IsOp("*") || it[0].IsName)) || (it.Count == 3 && it[1].IsOp(".") && (it[2].IsOp("*") || it[2].IsName)));
                var o = t.Take(a).ToList();
                if (plain)
                {
                    var tableTok = inner[from + 1];
                    int q = from + 2;
                    Tok innerAlias = tableTok;
                    if (q < inner.Count && inner[q].Is("AS")) q++;
                    if (q < inner.Count && (inner[q].Kind == TokKind.QIdent || (inner[q].Kind == TokKind.Word && !NotAlias.Contains(inner[q].Upper)))) innerAlias = inner[q];
                    if (outer) o.Add(Tok.Word("LEFT"));
                    o.Add(Tok.Word("JOIN"));
                    o.Add(tableTok);
                    o.Add(aliasTok);
                    o.Add(Tok.Word("ON"));
                    o.AddRange(new[] { aliasTok, Tok.Op("."), Tok.Word("rowid"), Tok.Op("="), Tok.Op("("), Tok.Word("SELECT"), Tok.Word("TOP"), new Tok(TokKind.Num, "1") });
                    o.AddRange(new[] { innerAlias, Tok.Op("."), Tok.Word("rowid") });
                    o.AddRange(inner.Skip(from));
                    o.Add(Tok.Op(")"));
                    o.AddRange(t.Skip(after));
                    t = o;
                    continue;
                }
                // Here CROSS and OUTER are handled alike and each a.col becomes a one-row
                // subquery. An outer row whose APPLY finds nothing is kept with NULLs, and an
                // APPLY that yields several rows gives only the first. SQL Server drops such rows
                // under CROSS APPLY and repeats the outer row for each APPLY row.
                o.AddRange(t.Skip(after));
                var rest = from < 0 ? new List<Tok>() : inner.Skip(from).ToList();
                var columns = new List<KeyValuePair<string, List<Tok>>>();
                foreach (var it in items)
                {
                    columns.Add(new KeyValuePair<string, List<Tok>>(OutputName(it, out List<Tok> expr) ?? "", expr));
                }
                var result = new List<Tok>();
                for (int i = 0; i < o.Count; i++)
                {
                    if (i + 2 < o.Count && o[i].IsName && o[i].Text.Equals(alias, StringComparison.OrdinalIgnoreCase) && o[i + 1].IsOp(".") && (i == 0 || !o[i - 1].IsOp(".")))
                    {
                        var wanted = o[i + 2];
                        bool bare = (i == 0 || o[i - 1].IsOp(",") || o[i - 1].Is("SELECT")) && (i + 3 >= o.Count || o[i + 3].IsOp(",") || o[i + 3].Is("FROM"));
                        bool firstPart = true;
                        foreach (var col in columns)
                        {
                            if (!wanted.IsOp("*") && !col.Key.Equals(wanted.Text, StringComparison.OrdinalIgnoreCase)) continue;
                            if (!firstPart) result.Add(Tok.Op(","));
                            firstPart = false;
                            result.Add(Tok.Op("("));
                            result.Add(Tok.Word("SELECT"));
                            if (top || !IsAggregate(col.Value))
                            {
                                // a scalar subquery gives one row: the first, as TOP 1 would
                                result.Add(Tok.Word("TOP"));
                                result.Add(new Tok(TokKind.Num, "1"));
                            }
                            result.AddRange(col.Value);
                            result.AddRange(rest);
                            result.Add(Tok.Op(")"));
                            if (bare || wanted.IsOp("*"))
                            {
                                result.Add(Tok.Word("AS"));
                                result.Add(new Tok(TokKind.QIdent, col.Key));
                            }
                        }
                        if (firstPart) throw new SqlError(207, "Invalid column name '" + wanted.Text + "'.");
                        i += 2;
                        continue;
                    }
                    result.Add(o[i]);
                }
                t = result;
            }
        }

        static bool IsAggregate(List<Tok> e) =>
            e.Count > 1 && e[0].Kind == TokKind.Word && e[1].IsOp("(") && new[] { "COUNT", "SUM", "MIN", "MAX", "AVG", "COUNT_BIG" }.Contains(e[0].Upper);

        /// <summary>The name a select item shows as, and its expression without the alias.</summary>
        static string OutputName(List<Tok> item, out List<Tok> expr)
        {
            expr = item;
            int n = item.Count;
            if (n >= 3 && item[n - 2].Is("AS") && (item[n - 1].IsName || item[n - 1].Kind == TokKind.Str))
            {
                expr = item.Take(n - 2).ToList();
                return item[n - 1].Text;
            }
            if (n >= 3 && item[0].IsName && item[1].IsOp("=") && item[0].Kind != TokKind.Var)
            {
                expr = item.Skip(2).ToList();
                return item[0].Text;
            }
            if (n >= 2 && item[n - 1].IsName && !item[n - 2].IsOp(".") && !(item[n - 1].Kind == TokKind.Word && NotAlias.Contains(item[n - 1].Upper))
                && !item[n - 2].Is("CASE") && !(item[n - 1].Is("END")))
            {
                expr = item.Take(n - 1).ToList();
                return item[n - 1].Text;
            }
            if (n == 1 && item[0].IsName) return item[0].Text;
            if (n == 3 && item[1].IsOp(".") && item[2].IsName) return item[2].Text;
            return null;
        }

        // ----- result types -----

        List<KeyValuePair<string, SqlType>> SelectHints(List<Tok> t)
        {
            int s = t[0].Is("SELECT") ? 0 : t[0].Is("WITH") ? Lexer.Find(t, 1, t.Count, "SELECT") : -1;
            if (s < 0) return null;
            var items = SelectItems(t, s);
            var hints = new List<KeyValuePair<string, SqlType>>();
            foreach (var it in items)
            {
                if (it.Count > 0 && it[it.Count - 1].IsOp("*"))
                {
                    // a star stands for an unknown number of columns: only the named hints can be used
                    hints.Add(new KeyValuePair<string, SqlType>("*", null));
                    continue;
                }
                string name = OutputName(it, out List<Tok> expr);
                hints.Add(new KeyValuePair<string, SqlType>(name, Infer(expr)));
            }
            return hints;
        }

        static List<List<Tok>> SelectItems(List<Tok> t, int select)
        {
            int p = select + 1;
            if (p < t.Count && (t[p].Is("DISTINCT") || t[p].Is("ALL"))) p++;
            if (p < t.Count && t[p].Is("TOP"))
            {
                p += p + 1 < t.Count && t[p + 1].IsOp("(") ? Lexer.Close(t, p + 1) - p + 1 : 2;
                if (p < t.Count && t[p].Is("PERCENT")) p++;
            }
            int end = Lexer.Find(t, p, t.Count, "FROM", "INTO", "UNION", "ORDER", "WHERE", "GROUP", "EXCEPT", "INTERSECT", "FOR", "OPTION");
            return Lexer.SplitCommas(t, p, end < 0 ? t.Count : end);
        }

        /// <summary>The SQL Server type of a T-SQL expression, or null when it cannot be told.</summary>
        public SqlType Infer(List<Tok> e)
        {
            if (e.Count == 0) return null;
            if (e[0].IsOp("(") && Lexer.Close(e, 0) == e.Count - 1)
            {
                var inner = e.GetRange(1, e.Count - 2);
                if (inner.Count > 0 && inner[0].Is("SELECT"))
                {
                    var items = SelectItems(inner, 0);
                    if (items.Count == 0) return null;
                    OutputName(items[0], out List<Tok> first);
                    return Infer(first);
                }
                return Infer(inner);
            }
            // split at + - * / % of this level
            var operands = new List<List<Tok>>();
            var ops = new List<string>();
            var cur = new List<Tok>();
            int depth = 0, cases = 0;
            for (int i = 0; i < e.Count; i++)
            {
                var k = e[i];
                if (k.IsOp("(")) depth++;
                else if (k.IsOp(")")) depth--;
                else if (k.Is("CASE")) cases++;
                else if (k.Is("END")) cases--;
                if (depth == 0 && cases == 0 && k.Kind == TokKind.Op && (k.Text == "+" || k.Text == "-" || k.Text == "*" || k.Text == "/" || k.Text == "%" || k.Text == "||") && cur.Count > 0 && !(cur[cur.Count - 1].Kind == TokKind.Op && cur[cur.Count - 1].Text != ")"))
                {
                    operands.Add(cur);
                    ops.Add(k.Text);
                    cur = new List<Tok>();
                    continue;
                }
                cur.Add(k);
            }
            operands.Add(cur);
            if (operands.Count > 1)
            {
                var types = operands.Select(Infer).ToList();
                if ((ops.Contains("+") || ops.Contains("||")) && types.Any(x => x != null && x.IsText)) return new SqlType(SqlKind.NVarChar);
                SqlType r = null;
                foreach (var x in types) r = SqlType.Higher(r, x);
                if (r != null && r.Kind == SqlKind.Bit) r = new SqlType(SqlKind.Int);
                return r;
            }
            return InferOperand(e);
        }

        SqlType InferOperand(List<Tok> e)
        {
            var k = e[0];
            if ((k.IsOp("-") || k.IsOp("+")) && e.Count > 1) return Infer(e.Skip(1).ToList());
            switch (k.Kind)
            {
                case TokKind.Str: return new SqlType(SqlKind.NVarChar);
                case TokKind.Hex: return new SqlType(SqlKind.VarBinary);
                case TokKind.Num:
                    if (k.Text.Contains('e') || k.Text.Contains('E')) return new SqlType(SqlKind.Float);
                    if (k.Text.Contains('.'))
                    {
                        string[] parts = k.Text.Split('.');
                        return new SqlType(SqlKind.Decimal, Math.Max(1, parts[0].Length + parts[1].Length), parts[1].Length);
                    }
                    return new SqlType(long.TryParse(k.Text, out long l) && (l > int.MaxValue) ? SqlKind.Decimal : SqlKind.Int);
                case TokKind.Var:
                    return vars.TryGetValue(k.Text.TrimStart('@'), out SqlValue v) ? new SqlType(v.Kind) : null;
            }
            if (k.Is("NULL")) return null;
            if (k.Is("CASE"))
            {
                SqlType r = null;
                bool text = false;
                int depth = 0;
                for (int i = 1; i < e.Count; i++)
                {
                    if (e[i].IsOp("(")) depth++;
                    else if (e[i].IsOp(")")) depth--;
                    else if (e[i].Is("CASE")) depth++;
                    else if (e[i].Is("END")) depth--;
                    if (depth == 0 && (e[i].Is("THEN") || e[i].Is("ELSE")))
                    {
                        int j = i + 1, d = 0;
                        var branch = new List<Tok>();
                        for (; j < e.Count; j++)
                        {
                            if (e[j].IsOp("(") || e[j].Is("CASE")) d++;
                            else if (e[j].IsOp(")")) d--;
                            else if (e[j].Is("END")) { if (d == 0) break; d--; }
                            if (d == 0 && (e[j].Is("WHEN") || e[j].Is("ELSE"))) break;
                            branch.Add(e[j]);
                        }
                        var bt = Infer(branch);
                        if (bt != null && bt.IsText) text = true;
                        else r = SqlType.Higher(r, bt);
                    }
                }
                return r ?? (text ? new SqlType(SqlKind.NVarChar) : null);
            }
            if (k.Kind == TokKind.Word && e.Count > 1 && e[1].IsOp("("))
            {
                int close = Lexer.Close(e, 1);
                var args = Lexer.SplitCommas(e, 2, close);
                return InferFunction(k.Upper, args);
            }
            if (k.IsName)
            {
                if (e.Count >= 3 && e[1].IsOp(".") && e[2].IsName) return ColumnType(k.Text, e[2].Text);
                if (e.Count == 1) return ColumnType(null, k.Text);
            }
            return null;
        }

        SqlType InferFunction(string name, List<List<Tok>> args)
        {
            SqlType first = args.Count > 0 ? Infer(args[0]) : null;
            switch (name)
            {
                case "COUNT": return new SqlType(SqlKind.Int);
                case "COUNT_BIG": return new SqlType(SqlKind.BigInt);
                case "SUM":
                    if (first == null) return null;
                    if (first.Kind == SqlKind.Decimal) return new SqlType(SqlKind.Decimal, 38, first.Scale);
                    if (first.Kind <= SqlKind.Int && first.Kind >= SqlKind.Bit) return new SqlType(SqlKind.Int);
                    return first;
                case "AVG":
                    if (first != null && first.Kind == SqlKind.Decimal) return new SqlType(SqlKind.Decimal, 38, Math.Max(6, (int)first.Scale));
                    return first;
                case "MIN":
                case "MAX":
                case "ABS":
                case "ROUND":
                case "FLOOR":
                case "CEILING":
                case "NULLIF":
                    return first;
                case "ISNULL":
                case "COALESCE":
                    return first ?? (args.Count > 1 ? Infer(args[1]) : null);
                case "IIF":
                    return SqlType.Higher(args.Count > 1 ? Infer(args[1]) : null, args.Count > 2 ? Infer(args[2]) : null);
                case "CAST":
                case "TRY_CAST":
                {
                    if (args.Count == 0) return null;
                    int asAt = args[0].FindLastIndex(x => x.Is("AS"));
                    return asAt < 0 ? null : SqlType.Parse(TypeText(args[0], asAt + 1));
                }
                case "CONVERT":
                case "TRY_CONVERT":
                    return args.Count == 0 ? null : SqlType.Parse(TypeText(args[0], 0));
                case "DATEPART":
                case "YEAR":
                case "MONTH":
                case "DAY":
                case "DATEDIFF":
                case "LEN":
                case "CHARINDEX":
                case "OBJECT_ID":
                case "ROW_NUMBER":
                    return new SqlType(SqlKind.Int);
                case "GETDATE":
                case "SYSDATETIME":
                case "GETUTCDATE":
                case "DATEADD":
                    return new SqlType(SqlKind.DateTime);
                case "NEWID":
                    return new SqlType(SqlKind.Guid);
                default:
                    return TextFunctions.Contains(name) ? new SqlType(SqlKind.NVarChar) : null;
            }
        }

        static string TypeText(List<Tok> t, int at)
        {
            if (at >= t.Count) return null;
            string s = t[at].Text;
            if (at + 1 < t.Count && t[at + 1].IsOp("("))
            {
                int close = Lexer.Close(t, at + 1);
                s += "(" + string.Join(",", t.Skip(at + 2).Take(close - at - 2).Where(x => !x.IsOp(",")).Select(x => x.Text)) + ")";
            }
            return s;
        }

        SqlType ColumnType(string qualifier, string column)
        {
            if (qualifier != null)
            {
                if (derived.TryGetValue(qualifier, out List<Tok> sub)) return DerivedType(sub, column);
                string table = tables.TryGetValue(qualifier, out string tn) ? tn : qualifier;
                if (derived.TryGetValue(table, out sub)) return DerivedType(sub, column);
                return SqlType.Parse(db.ColumnType(table, column));
            }
            foreach (var table in tables.Values.Distinct(StringComparer.OrdinalIgnoreCase))
            {
                if (derived.TryGetValue(table, out List<Tok> sub))
                {
                    var dt = DerivedType(sub, column);
                    if (dt != null) return dt;
                    continue;
                }
                var type = SqlType.Parse(db.ColumnType(table, column));
                if (type != null) return type;
            }
            return null;
        }

        int derivedDepth;

        SqlType DerivedType(List<Tok> sub, string column)
        {
            if (derivedDepth > 8 || sub.Count == 0) return null;
            derivedDepth++;
            try
            {
                int s = sub[0].Is("SELECT") ? 0 : Lexer.Find(sub, 0, sub.Count, "SELECT");
                if (s < 0) return null;
                foreach (var it in SelectItems(sub, s))
                {
                    if (it.Count > 0 && it[it.Count - 1].IsOp("*"))
                    {
                        var st = it.Count == 3 ? ColumnType(it[0].Text, column) : ColumnType(null, column);
                        if (st != null) return st;
                        continue;
                    }
                    string name = OutputName(it, out List<Tok> expr);
                    if (name != null && name.Equals(column, StringComparison.OrdinalIgnoreCase)) return Infer(expr);
                }
                return null;
            }
            finally
            {
                derivedDepth--;
            }
        }

        // ----- token rewriting -----

        /// <summary>Rewrites a token list (no statement-level forms) into SQLite tokens.</summary>
        public List<Tok> Rw(List<Tok> t)
        {
            var o = new List<Tok>(t.Count + 8);
            var limits = new Dictionary<int, string>();
            int depth = 0;
            for (int i = 0; i < t.Count; i++)
            {
                var k = t[i];
                switch (k.Kind)
                {
                    case TokKind.Raw:
                    case TokKind.Str:
                    case TokKind.QIdent:
                    case TokKind.Num:
                    case TokKind.Hex:
                        o.Add(k);
                        continue;
                    case TokKind.Var:
                        // changes() counts only rows changed by the last INSERT, UPDATE or DELETE,
                        // whereas after a SELECT SQL Server's @@ROWCOUNT gives the number of rows
                        // returned.
                        if (k.Text.Equals("@@ROWCOUNT", StringComparison.OrdinalIgnoreCase)) o.Add(Tok.Raw("changes()"));
                        else if (k.Text.Equals("@@IDENTITY", StringComparison.OrdinalIgnoreCase)) o.Add(Tok.Raw("last_insert_rowid()"));
                        else o.Add(Tok.Raw("@" + k.Text.TrimStart('@').ToLowerInvariant()));
                        continue;
                }
                if (k.Kind == TokKind.Op)
                {
                    switch (k.Text)
                    {
                        case "(":
                            if (i + 1 < t.Count && t[i + 1].Is("SELECT"))
                            {
                                int close = Lexer.Close(t, i);
                                int forAt = Lexer.Find(t, i + 1, close, "FOR");
                                if (forAt > 0 && t[forAt + 1].Is("XML"))
                                {
                                    o.AddRange(ForXml(t.GetRange(i + 1, forAt - i - 1)));
                                    i = close;
                                    if (i + 3 < t.Count && t[i + 1].IsOp(".") && t[i + 2].Is("value") && t[i + 3].IsOp("(")) i = Lexer.Close(t, i + 3);
                                    continue;
                                }
                            }
                            depth++;
                            o.Add(k);
                            continue;
                        case ")":
                            if (limits.TryGetValue(depth, out string lim))
                            {
                                o.Add(Tok.Raw("LIMIT " + lim));
                                limits.Remove(depth);
                            }
                            depth--;
                            o.Add(k);
                            continue;
                        case "+":
                            o.Add(IsConcat(t, i) ? Tok.Op("||") : k);
                            continue;
                        case "=":
                        case "<>":
                        case "!=":
                        {
                            o.Add(k);
                            Tok stored;
                            if (i + 1 < t.Count && t[i + 1].Kind == TokKind.Str && (stored = StoredLiteral(t[i + 1], OperandColumn(t, i - 1, true))) != null)
                            {
                                o.Add(stored);
                                i++;
                            }
                            else if (i > 0 && t[i - 1].Kind == TokKind.Str && (stored = StoredLiteral(t[i - 1], OperandColumn(t, i + 1, false))) != null)
                            {
                                o[o.Count - 2] = stored;
                            }
                            continue;
                        }
                        case "!<": o.Add(Tok.Op(">=")); continue;
                        case "!>": o.Add(Tok.Op("<=")); continue;
                        default: o.Add(k); continue;
                    }
                }
                // words
                string u = k.Upper;
                if (i + 1 < t.Count && t[i + 1].IsOp("(") && (i == 0 || !t[i - 1].IsOp(".")))
                {
                    var f = Function(u, t, i, out int end);
                    if (f != null)
                    {
                        o.AddRange(f);
                        i = end;
                        continue;
                    }
                }
                switch (u)
                {
                    case "SELECT":
                    {
                        o.Add(k);
                        int p = i + 1;
                        if (p < t.Count && (t[p].Is("DISTINCT") || t[p].Is("ALL"))) o.Add(t[p++]);
                        if (p < t.Count && t[p].Is("TOP"))
                        {
                            string lim;
                            if (t[p + 1].IsOp("("))
                            {
                                int close = Lexer.Close(t, p + 1);
                                lim = "(" + Lexer.Join(Rw(t.GetRange(p + 2, close - p - 2))) + ")";
                                p = close + 1;
                            }
                            else
                            {
                                lim = Lexer.Join(Rw(new List<Tok> { t[p + 1] }));
                                p += 2;
                            }
                            if (p < t.Count && t[p].Is("PERCENT")) throw new SqlError(102, "TOP ... PERCENT is not supported by the SQL Server stand-in.");
                            limits[depth] = lim;
                        }
                        i = p - 1;
                        continue;
                    }
                    case "OFFSET":
                    {
                        // OFFSET n ROWS FETCH NEXT m ROWS ONLY
                        int rows = Lexer.Find(t, i + 1, t.Count, "ROWS", "ROW");
                        if (rows > i && rows + 1 < t.Count && t[rows + 1].Is("FETCH"))
                        {
                            int rows2 = Lexer.Find(t, rows + 3, t.Count, "ROWS", "ROW");
                            string offset = Lexer.Join(Rw(t.GetRange(i + 1, rows - i - 1)));
                            string fetch = Lexer.Join(Rw(t.GetRange(rows + 3, rows2 - rows - 3)));
                            o.Add(Tok.Raw("LIMIT " + fetch + " OFFSET " + offset));
                            i = rows2 + 1;
                            continue;
                        }
                        if (rows > i)
                        {
                            o.Add(Tok.Raw("LIMIT -1 OFFSET " + Lexer.Join(Rw(t.GetRange(i + 1, rows - i - 1)))));
                            i = rows;
                            continue;
                        }
                        break;
                    }
                    case "COLLATE":
                    {
                        string name = t[i + 1].Text.ToUpperInvariant();
                        o.Add(k);
                        // The _AI test comes first, so a collation such as Latin1_General_CS_AI
                        // maps to CIAI like a _CI_AI one, while SQL Server compares it
                        // case-sensitively.
                        o.Add(Tok.Raw(name.Contains("_AI") ? "CIAI" : name.Contains("_CS") || name.Contains("BIN") ? "BINARY" : "CI"));
                        i++;
                        continue;
                    }
                    case "SYS":
                    case "INFORMATION_SCHEMA":
                        if (i + 2 < t.Count && t[i + 1].IsOp("."))
                        {
                            string view = SystemView(u, t[i + 2].Text.ToUpperInvariant());
                            if (view != null)
                            {
                                o.Add(Tok.Raw(view));
                                i += 2;
                                continue;
                            }
                        }
                        break;
                    case "OPTION":
                        // Query hints in an outer OPTION (...) are dropped, so they have no effect
                        // here, unlike in SQL Server.
                        if (depth == 0 && i + 1 < t.Count && t[i + 1].IsOp("("))
                        {
                            i = Lexer.Close(t, i + 1);
                            continue;
                        }
                        break;
                    case "CURRENT_TIMESTAMP":
                        o.Add(Tok.Raw(NowSql));
                        continue;
                }
                o.Add(k);
            }
            foreach (var lim in limits.OrderByDescending(x => x.Key))
            {
                o.Add(Tok.Raw("LIMIT " + lim.Value));
            }
            return o;
        }

        static string SystemView(string schema, string name)
        {
            const string Tables = "(SELECT name COLLATE NOCASE AS name, name COLLATE NOCASE AS object_id, 'U' AS type, 'USER_TABLE' AS type_desc FROM sqlite_schema WHERE type = 'table' AND name NOT LIKE 'sqlite%' AND name <> 'sys_databases')";
            if (schema == "SYS")
            {
                switch (name)
                {
                    case "DATABASES": return "sys_databases";
                    case "TABLES": return Tables;
                    case "OBJECTS": return "(SELECT name COLLATE NOCASE AS name, name COLLATE NOCASE AS object_id, CASE type WHEN 'view' THEN 'V' ELSE 'U' END AS type FROM sqlite_schema WHERE type IN ('table', 'view') AND name NOT LIKE 'sqlite%' AND name <> 'sys_databases')";
                    case "VIEWS": return "(SELECT name COLLATE NOCASE AS name, name COLLATE NOCASE AS object_id FROM sqlite_schema WHERE type = 'view')";
                    case "COLUMNS": return "(SELECT p.name COLLATE NOCASE AS name, m.name COLLATE NOCASE AS object_id, p.type AS type_name FROM sqlite_schema m JOIN pragma_table_info(m.name) p WHERE m.type IN ('table', 'view'))";
                    case "INDEXES": return "(SELECT name COLLATE NOCASE AS name, tbl_name COLLATE NOCASE AS object_id FROM sqlite_schema WHERE type = 'index')";
                }
                return null;
            }
            switch (name)
            {
                case "TABLES": return "(SELECT 'dbo' AS TABLE_SCHEMA, name COLLATE NOCASE AS TABLE_NAME, CASE type WHEN 'view' THEN 'VIEW' ELSE 'BASE TABLE' END AS TABLE_TYPE FROM sqlite_schema WHERE type IN ('table', 'view') AND name NOT LIKE 'sqlite%' AND name <> 'sys_databases')";
                case "COLUMNS": return "(SELECT 'dbo' AS TABLE_SCHEMA, m.name COLLATE NOCASE AS TABLE_NAME, p.name COLLATE NOCASE AS COLUMN_NAME, p.type AS DATA_TYPE, p.cid + 1 AS ORDINAL_POSITION FROM sqlite_schema m JOIN pragma_table_info(m.name) p WHERE m.type IN ('table', 'view'))";
            }
            return null;
        }

        /// <summary>(SELECT x FROM ... ORDER BY o FOR XML PATH('')) as a group_concat subquery.</summary>
        List<Tok> ForXml(List<Tok> select)
        {
            int from = Lexer.Find(select, 1, select.Count, "FROM");
            int order = Lexer.Find(select, 1, select.Count, "ORDER");
            var items = SelectItems(select, 0);
            // group_concat joins the values as they are. SQL Server's FOR XML PATH('') writes
            // characters such as & and < as XML entities unless the result is read back with
            // .value(...), which Rw drops.
            var o = new List<Tok> { Tok.Op("("), Tok.Word("SELECT"), Tok.Raw("group_concat(") };
            for (int i = 0; i < items.Count; i++)
            {
                OutputName(items[i], out List<Tok> expr);
                if (i > 0) o.Add(Tok.Op("||"));
                o.Add(Tok.Op("("));
                o.AddRange(expr);
                o.Add(Tok.Op(")"));
            }
            o.Add(Tok.Raw(", ''"));
            if (order > 0) o.AddRange(select.Skip(order));
            o.Add(Tok.Raw(")"));
            if (from > 0) o.AddRange(select.Skip(from).Take((order > 0 ? order : select.Count) - from));
            o.Add(Tok.Op(")"));
            return Rw(o);
        }

        List<Tok> Function(string name, List<Tok> t, int i, out int end)
        {
            end = Lexer.Close(t, i + 1);
            var raw = Lexer.SplitCommas(t, i + 2, end);
            if (raw.Count == 1 && raw[0].Count == 0) raw.Clear();
            Func<int, string> a = n => n < raw.Count ? Lexer.Join(Rw(raw[n])) : "NULL";
            string s;
            switch (name)
            {
                case "ISNULL": s = "ifnull(" + a(0) + ", " + a(1) + ")"; break;
                case "LEN": s = "length(rtrim(" + a(0) + "))"; break;
                case "GETDATE":
                case "SYSDATETIME": s = NowSql; break;
                case "GETUTCDATE":
                case "SYSUTCDATETIME": s = "strftime('%Y-%m-%d %H:%M:%f', 'now')"; break;
                case "NEWID": s = NewGuidSql; break;
                case "SUBSTRING": s = "substr(" + a(0) + ", " + a(1) + ", " + a(2) + ")"; break;
                // Only the first two arguments are used: the optional start position that SQL
                // Server's CHARINDEX accepts as a third argument is ignored.
                case "CHARINDEX": s = "instr(" + a(1) + ", " + a(0) + ")"; break;
                case "LEFT": s = "substr(" + a(0) + ", 1, " + a(1) + ")"; break;
                case "RIGHT": s = "substr(" + a(0) + ", -(" + a(1) + "))"; break;
                case "YEAR": s = "CAST(strftime('%Y', " + a(0) + ") AS INTEGER)"; break;
                case "MONTH": s = "CAST(strftime('%m', " + a(0) + ") AS INTEGER)"; break;
                case "DAY": s = "CAST(strftime('%d', " + a(0) + ") AS INTEGER)"; break;
                case "DATEPART": s = DatePart(raw[0][0].Text, a(1)); break;
                case "CAST":
                case "TRY_CAST":
                {
                    int asAt = raw[0].FindLastIndex(x => x.Is("AS"));
                    if (asAt < 0) throw new SqlError(102, "Incorrect syntax near 'CAST'.");
                    s = Cast(Lexer.Join(Rw(raw[0].Take(asAt).ToList())), SqlType.Parse(TypeText(raw[0], asAt + 1)), TypeText(raw[0], asAt + 1), null);
                    break;
                }
                case "CONVERT":
                case "TRY_CONVERT":
                    s = Cast(a(1), SqlType.Parse(TypeText(raw[0], 0)), TypeText(raw[0], 0), raw.Count > 2 ? a(2) : null);
                    break;
                case "STUFF": s = "stuff(" + a(0) + ", " + a(1) + ", " + a(2) + ", " + a(3) + ")"; break;
                case "QUOTENAME": s = "quotename(" + a(0) + ")"; break;
                // Yields the object's name, not the integer id SQL Server returns; the rewritten
                // sys views also use the name as object_id, so the two still compare equal.
                case "OBJECT_ID": s = "(SELECT name FROM sqlite_schema WHERE type IN ('table', 'view') AND name = objname(" + a(0) + ") COLLATE NOCASE)"; break;
                // Gives 1 for an existing column rather than its defined length in bytes, and NULL
                // when there is no such column, as SQL Server also does.
                case "COL_LENGTH": s = "(SELECT 1 FROM pragma_table_info(objname(" + a(0) + ")) WHERE name = (" + a(1) + ") COLLATE NOCASE)"; break;
                // Any argument is ignored: DB_NAME(id) gives this session's database name rather
                // than the name of the database with that id.
                case "DB_NAME": s = "'" + dbName.Replace("'", "''") + "'"; break;
                // SCOPE_IDENTITY() and @@IDENTITY both become last_insert_rowid(), without SQL
                // Server's split between the current scope and triggers.
                case "SCOPE_IDENTITY": s = "last_insert_rowid()"; break;
                case "COUNT_BIG": s = "count(" + string.Join(", ", raw.Select(r => Lexer.Join(Rw(r)))) + ")"; break;
                case "DATEADD": s = DateAdd(raw[0][0].Text, a(1), a(2)); break;
                case "DATEDIFF": s = DateDiff(raw[0][0].Text, a(1), a(2)); break;
                default: return null;
            }
            return new List<Tok> { Tok.Raw(s) };
        }

        static string DatePart(string part, string x)
        {
            switch (part.ToLowerInvariant())
            {
                case "year": case "yy": case "yyyy": return "CAST(strftime('%Y', " + x + ") AS INTEGER)";
                case "month": case "mm": case "m": return "CAST(strftime('%m', " + x + ") AS INTEGER)";
                case "day": case "dd": case "d": return "CAST(strftime('%d', " + x + ") AS INTEGER)";
                case "hour": case "hh": return "CAST(strftime('%H', " + x + ") AS INTEGER)";
                case "minute": case "mi": case "n": return "CAST(strftime('%M', " + x + ") AS INTEGER)";
                case "second": case "ss": case "s": return "CAST(strftime('%S', " + x + ") AS INTEGER)";
                case "dayofyear": case "dy": case "y": return "CAST(strftime('%j', " + x + ") AS INTEGER)";
                // Sunday counts as 1, as under SQL Server's us_english default DATEFIRST of 7; the
                // value here never changes with DATEFIRST.
                case "weekday": case "dw": return "(CAST(strftime('%w', " + x + ") AS INTEGER) + 1)";
                case "millisecond": case "ms": return "CAST(substr(strftime('%f', " + x + "), 4) AS INTEGER)";
                // Parts SQL Server knows but which are not listed above, such as quarter, week and
                // iso_week, raise this error in the stub.
                default: throw new SqlError(155, "'" + part + "' is not a recognized datepart option.");
            }
        }

        static string Unit(string part)
        {
            // Only these six parts are accepted, so DATEADD and DATEDIFF with week, quarter,
            // millisecond or smaller parts fail here, though SQL Server supports them.
            switch (part.ToLowerInvariant())
            {
                case "year": case "yy": case "yyyy": return "years";
                case "month": case "mm": case "m": return "months";
                case "day": case "dd": case "d": return "days";
                case "hour": case "hh": return "hours";
                case "minute": case "mi": case "n": return "minutes";
                case "second": case "ss": case "s": return "seconds";
                default: throw new SqlError(155, "'" + part + "' is not a recognized datepart option.");
            }
        }

        /// <summary>
        /// SQLite's month and year modifiers roll past a short month's end: adding one month to
        /// January 31 gives a day in March, where SQL Server stops at the last day of February.
        /// </summary>
        static string DateAdd(string part, string n, string x) =>
            "strftime('%Y-%m-%d %H:%M:%f', " + x + ", (" + n + ") || ' " + Unit(part) + "')";

        static string DateDiff(string part, string a, string b)
        {
            switch (Unit(part))
            {
                case "days": return "CAST(julianday(date(" + b + ")) - julianday(date(" + a + ")) AS INTEGER)";
                case "hours": return "CAST((unixepoch(strftime('%Y-%m-%d %H:00:00', " + b + ")) - unixepoch(strftime('%Y-%m-%d %H:00:00', " + a + "))) / 3600 AS INTEGER)";
                case "minutes": return "CAST((unixepoch(strftime('%Y-%m-%d %H:%M:00', " + b + ")) - unixepoch(strftime('%Y-%m-%d %H:%M:00', " + a + "))) / 60 AS INTEGER)";
                case "seconds": return "(unixepoch(" + b + ") - unixepoch(" + a + "))";
                case "months": return "((CAST(strftime('%Y', " + b + ") AS INTEGER) - CAST(strftime('%Y', " + a + ") AS INTEGER)) * 12 + CAST(strftime('%m', " + b + ") AS INTEGER) - CAST(strftime('%m', " + a + ") AS INTEGER))";
                default: return "(CAST(strftime('%Y', " + b + ") AS INTEGER) - CAST(strftime('%Y', " + a + ") AS INTEGER))";
            }
        }

        static string Cast(string x, SqlType type, string typeText, string style)
        {
            if (type == null) throw new SqlError(243, "Type " + typeText + " is not a defined system type.");
            // TRY_CAST and TRY_CONVERT arrive here just like CAST and CONVERT. A value that cannot
            // be converted therefore gets SQLite's result (0 for text cast to INTEGER) instead of
            // NULL, and CAST raises none of SQL Server's conversion errors.
            switch (type.Kind)
            {
                case SqlKind.Date: return "(date(todatetime(" + x + ")) COLLATE DT)";
                // time() keeps whole seconds only, while SQL Server's time type keeps fractional
                // seconds.
                case SqlKind.Time: return "time(" + x + ")";
                case SqlKind.DateTime:
                case SqlKind.DateTime2: return "(todatetime(" + x + ") COLLATE DT)";
                case SqlKind.Float:
                case SqlKind.Real: return "CAST(" + x + " AS REAL)";
                case SqlKind.TinyInt:
                case SqlKind.SmallInt:
                case SqlKind.Int:
                case SqlKind.BigInt: return "CAST(" + x + " AS INTEGER)";
                // Rounds a REAL, so results carry binary floating-point error and precision is
                // never checked. SQL Server computes decimals exactly and raises an overflow when
                // a value does not fit the precision.
                case SqlKind.Decimal: return "round(CAST(" + x + " AS REAL), " + type.Scale + ")";
                case SqlKind.Bit:
                    return "(CASE WHEN (" + x + ") IS NULL THEN NULL WHEN lower(" + x + ") = 'true' THEN 1 WHEN lower(" + x + ") = 'false' THEN 0 WHEN (" + x + ") <> 0 THEN 1 ELSE 0 END)";
                case SqlKind.Guid: return "(" + x + ")";
                case SqlKind.VarBinary: return "CAST(" + x + " AS BLOB)";
            }
            string text = style != null ? "convertstyle(" + x + ", " + style + ")" : "CAST(" + x + " AS TEXT)";
            int open = typeText.IndexOf('(');
            // varchar or nvarchar given without a length is never cut here, while SQL Server's
            // CAST and CONVERT then default to 30 characters.
            if (open > 0 && int.TryParse(typeText.Substring(open + 1).TrimEnd(')'), out int length) && length > 0)
            {
                text = "substr(" + text + ", 1, " + length + ")";
            }
            return text;
        }

        // ----- operand types for '+' and bit literals -----

        bool IsConcat(List<Tok> t, int i)
        {
            var left = OperandBefore(t, i);
            var right = OperandAfter(t, i);
            return IsText(left) || IsText(right);
        }

        bool IsText(List<Tok> operand)
        {
            if (operand == null || operand.Count == 0) return false;
            try
            {
                var type = Infer(operand);
                return type != null && type.IsText;
            }
            catch (SqlError)
            {
                return false;
            }
        }

        static List<Tok> OperandBefore(List<Tok> t, int i)
        {
            int j = i - 1;
            if (j < 0) return null;
            int start = j;
            if (t[j].IsOp(")"))
            {
                int depth = 0;
                for (start = j; start >= 0; start--)
                {
                    if (t[start].IsOp(")")) depth++;
                    else if (t[start].IsOp("(") && --depth == 0) break;
                }
                if (start > 0 && t[start - 1].Kind == TokKind.Word && !NotAlias.Contains(t[start - 1].Upper)) start--;
            }
            else if (t[j].Is("END"))
            {
                int depth = 0;
                for (start = j; start >= 0; start--)
                {
                    if (t[start].Is("END")) depth++;
                    else if (t[start].Is("CASE") && --depth == 0) break;
                }
            }
            else if (t[j].IsName && j >= 2 && t[j - 1].IsOp("."))
            {
                start = j - 2;
            }
            if (start < 0) return null;
            return t.GetRange(start, i - start);
        }

        static List<Tok> OperandAfter(List<Tok> t, int i)
        {
            int j = i + 1;
            if (j >= t.Count) return null;
            int end = j;
            if (t[j].Kind == TokKind.Word && j + 1 < t.Count && t[j + 1].IsOp("(")) end = Lexer.Close(t, j + 1);
            else if (t[j].IsOp("(")) end = Lexer.Close(t, j);
            else if (t[j].Is("CASE"))
            {
                int depth = 0;
                for (end = j; end < t.Count; end++)
                {
                    if (t[end].Is("CASE")) depth++;
                    else if (t[end].Is("END") && --depth == 0) break;
                }
            }
            else if (t[j].IsName && j + 2 < t.Count && t[j + 1].IsOp(".")) end = j + 2;
            return t.GetRange(j, Math.Min(end, t.Count - 1) - j + 1);
        }

        /// <summary>The type of the column named at <paramref name="at"/> (the end of a.col before an operator, or its start after one).</summary>
        SqlType OperandColumn(List<Tok> t, int at, bool before)
        {
            if (at < 0 || at >= t.Count || !t[at].IsName) return null;
            string qualifier = null, column = t[at].Text;
            if (before && at >= 2 && t[at - 1].IsOp(".")) qualifier = t[at - 2].Text;
            if (!before && at + 2 < t.Count && t[at + 1].IsOp("."))
            {
                qualifier = column;
                column = t[at + 2].Text;
            }
            return ColumnType(qualifier, column);
        }

        /// <summary>A literal as SQL Server would store it in a column of this type: 'True' as 1, a date in the canonical form.</summary>
        static Tok StoredLiteral(Tok k, SqlType type)
        {
            if (type == null || k.Kind != TokKind.Str) return null;
            if (type.Kind == SqlKind.Bit) return BitLiteral(k);
            if ((type.Kind == SqlKind.DateTime || type.Kind == SqlKind.DateTime2 || type.Kind == SqlKind.Date) && k.Text.Length > 0 && Values.TryParseDate(k.Text, out DateTime d))
            {
                return Tok.Str(Values.FormatDate(type.Kind == SqlKind.Date ? d.Date : d));
            }
            return null;
        }
    }
}
