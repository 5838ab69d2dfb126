// Stand-in for Microsoft SQL Server: the database. One SQLite file holds the one database; each
// column is declared in SQLite with its SQL Server type name (so the schema itself remembers the
// types across restarts) and the collation that gives SQL Server's comparisons. Batches run one
// at a time under a lock.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using Microsoft.Data.Sqlite;
using SQLitePCL;

namespace SqlServerStandIn
{
    sealed class Database
    {
        /// <summary>Print every statement as rewritten for SQLite (--trace).</summary>
        public static bool Trace;
        readonly SqliteConnection conn;
        readonly object gate = new object();
        readonly Dictionary<string, List<KeyValuePair<string, string>>> columns = new Dictionary<string, List<KeyValuePair<string, string>>>(StringComparer.OrdinalIgnoreCase);

        public Database(string file)
        {
            conn = new SqliteConnection(new SqliteConnectionStringBuilder { DataSource = file, Mode = SqliteOpenMode.ReadWriteCreate, Pooling = false }.ToString());
            conn.Open();
            conn.CreateCollation("CI", Collations.CaseInsensitive);
            conn.CreateCollation("CIAI", Collations.AccentInsensitive);
            conn.CreateCollation("GUID", Collations.Guid);
            conn.CreateCollation("DT", Collations.Date);
            // This quotename takes a single argument and brackets a string of any length. SQL
            // Server's QUOTENAME also accepts a quote character and returns NULL for input longer
            // than 128 characters.
            conn.CreateFunction<string, string>("quotename", s => s == null ? null : "[" + s.Replace("]", "]]") + "]", true);
            conn.CreateFunction<string, string>("objname", ObjectName, true);
            conn.CreateFunction<string, long?, long?, string, string>("stuff", Stuff, true);
            conn.CreateFunction<object, string>("todatetime", Values.ToDateTimeText, true);
            conn.CreateFunction<object, long, string>("convertstyle", Values.ConvertStyle, true);
            Run("PRAGMA journal_mode = WAL");
            Run("CREATE TABLE IF NOT EXISTS sys_databases (name NVARCHAR(128) COLLATE CI PRIMARY KEY, database_id INT)");
            Run("INSERT OR IGNORE INTO sys_databases VALUES ('master', 1), ('tempdb', 2), ('model', 3), ('msdb', 4)");
        }

        /// <summary>The database a client logs into is the one this server holds: sys.databases lists it from then on.</summary>
        public void Register(string name)
        {
            lock (gate)
            {
                using (var cmd = conn.CreateCommand())
                {
                    // Any name a client logs in with is added to sys_databases with the next
                    // database_id, so the login does not fail as it does in SQL Server for a
                    // database that does not exist. All such names share the one SQLite file.
                    cmd.CommandText = "INSERT OR IGNORE INTO sys_databases (name, database_id) SELECT $n, max(database_id) + 1 FROM sys_databases";
                    cmd.Parameters.AddWithValue("$n", name);
                    cmd.ExecuteNonQuery();
                }
            }
        }

        void Run(string sql)
        {
            using (var cmd = conn.CreateCommand())
            {
                cmd.CommandText = sql;
                cmd.ExecuteNonQuery();
            }
        }

        static string ObjectName(string s)
        {
            if (s == null) return null;
            var parts = s.Split('.');
            return parts[parts.Length - 1].Trim('[', ']', '"', ' ');
        }

        static string Stuff(string s, long? start, long? length, string insert)
        {
            if (s == null || start == null || length == null || start < 1 || start > s.Length || length < 0) return null;
            int from = (int)start.Value - 1;
            int to = (int)Math.Min(s.Length, from + length.Value);
            return s.Substring(0, from) + (insert ?? "") + s.Substring(to);
        }

        /// <summary>Column names with their declared SQL Server types, in table order.</summary>
        public List<KeyValuePair<string, string>> Columns(string table)
        {
            if (columns.TryGetValue(table, out var list)) return list;
            list = new List<KeyValuePair<string, string>>();
            using (var cmd = conn.CreateCommand())
            {
                cmd.CommandText = "SELECT name, type FROM pragma_table_info($t)";
                cmd.Parameters.AddWithValue("$t", table);
                using (var r = cmd.ExecuteReader())
                {
                    while (r.Read()) list.Add(new KeyValuePair<string, string>(r.GetString(0), r.GetString(1)));
                }
            }
            columns[table] = list;
            return list;
        }

        public string ColumnType(string table, string column)
        {
            foreach (var c in Columns(table))
            {
                if (c.Key.Equals(column, StringComparison.OrdinalIgnoreCase)) return c.Value;
            }
            return null;
        }

        public List<StatementResult> Execute(string sql, Dictionary<string, SqlValue> parameters, string dbName)
        {
            lock (gate)
            {
                var run = new BatchRun(this, parameters, dbName);
                try
                {
                    // The first error stops the whole batch. SQL Server ends only the failing
                    // statement for many errors, such as a duplicate key, and runs the rest of the
                    // batch.
                    run.Batch(sql);
                }
                catch (Exception e)
                {
                    var error = e as SqlError ?? new SqlError(50000, "The SQL Server stand-in could not run this statement: " + e.Message);
                    run.Results.Add(new StatementResult { Error = error.Message, ErrorNumber = error.Number });
                    Console.Error.WriteLine("error " + error.Number + ": " + error.Message + (run.LastSql != null ? "\n  sqlite: " + run.LastSql : "") + "\n  batch: " + sql.Trim());
                    if (!(e is SqlError)) Console.Error.WriteLine(e);
                }
                return run.Results;
            }
        }

        sealed class BatchRun
        {
            readonly Database db;
            readonly string dbName;
            Dictionary<string, SqlValue> vars;
            public readonly List<StatementResult> Results = new List<StatementResult>();
            public string LastSql;

            public BatchRun(Database db, Dictionary<string, SqlValue> vars, string dbName)
            {
                this.db = db;
                this.vars = vars;
                this.dbName = dbName;
            }

            public void Batch(string sql)
            {
                foreach (var s in Parser.Parse(Lexer.Lex(sql))) Exec(s);
            }

            void Exec(Stmt s)
            {
                switch (s)
                {
                    case BlockStmt b:
                        foreach (var x in b.Body) Exec(x);
                        return;
                    case IfStmt f:
                        if (Convert.ToInt64(Scalar("SELECT CASE WHEN " + new Rewriter(db, vars, dbName).Expression(f.Condition) + " THEN 1 ELSE 0 END")) == 1) Exec(f.Then);
                        else if (f.Else != null) Exec(f.Else);
                        return;
                }
                var t = ((SimpleStmt)s).Toks;
                switch (((SimpleStmt)s).Verb)
                {
                    case "SELECT":
                        if (t.Count > 2 && t[1].Kind == TokKind.Var && t[2].IsOp("=")) { Assign(t.Skip(1).ToList()); return; }
                        Dml(t);
                        return;
                    case "WITH":
                    case "INSERT":
                    case "UPDATE":
                    case "DELETE":
                        Dml(t);
                        return;
                    // Only SET @variable does anything. Session options such as SET NOCOUNT ON are
                    // accepted and ignored, so row counts are still reported.
                    case "SET":
                        if (t.Count > 2 && t[1].Kind == TokKind.Var) Assign(t.Skip(1).ToList());
                        return;
                    case "DECLARE":
                        Declare(t);
                        return;
                    case "EXEC":
                    case "EXECUTE":
                        ExecString(t);
                        return;
                    case "CREATE":
                    case "ALTER":
                    case "DROP":
                    case "TRUNCATE":
                        Ddl(t);
                        return;
                    // USE only reports the name as a database change. The statements that follow
                    // still run against the one SQLite file.
                    case "USE":
                        Results.Add(new StatementResult { ChangedDatabase = t[1].Text });
                        return;
                    // PRINT sends no message, and RETURN does not end the batch as it does in SQL
                    // Server. BEGIN TRAN, COMMIT and ROLLBACK do nothing, so a ROLLBACK undoes no
                    // earlier statement.
                    case "PRINT":
                    case "GO":
                    case "BEGIN":
                    case "COMMIT":
                    case "ROLLBACK":
                    case "RETURN":
                        return;
                }
                // WHILE and MERGE reach this error even though they are parsed as statements,
                // because no loop or merge is ever run.
                throw new SqlError(102, "Incorrect syntax near '" + t[0].Text + "'.");
            }

            void Declare(List<Tok> t)
            {
                foreach (var part in Lexer.SplitCommas(t, 1, t.Count))
                {
                    if (part.Count < 2 || part[0].Kind != TokKind.Var) throw new SqlError(102, "Incorrect syntax near 'DECLARE'.");
                    int eq = part.FindIndex(x => x.IsOp("="));
                    string typeText = string.Join("", part.Skip(1).Take((eq < 0 ? part.Count : eq) - 1).Select(x => x.Text));
                    if (typeText.StartsWith("AS", StringComparison.OrdinalIgnoreCase)) typeText = typeText.Substring(2);
                    // A type that SqlType.Parse does not know becomes NVARCHAR instead of raising
                    // error 2715. Declaring the same name twice overwrites the variable, where SQL
                    // Server raises an error.
                    var type = SqlType.Parse(typeText) ?? new SqlType(SqlKind.NVarChar);
                    object value = eq < 0 ? null : Scalar("SELECT " + new Rewriter(db, vars, dbName).Expression(part.Skip(eq + 1).ToList()));
                    vars[part[0].Text.TrimStart('@')] = new SqlValue(value, type.Kind);
                }
            }

            void Assign(List<Tok> t)
            {
                string name = t[0].Text.TrimStart('@');
                // Assigning a variable that was never declared creates it as NVARCHAR. SQL Server
                // rejects this with error 137.
                var kind = vars.TryGetValue(name, out SqlValue old) ? old.Kind : SqlKind.NVarChar;
                if (t.Count < 3 || !t[1].IsOp("=")) throw new SqlError(102, "Incorrect syntax near '" + t[0].Text + "'.");
                var rest = t.Skip(2).ToList();
                string expr = new Rewriter(db, vars, dbName).Expression(rest);
                vars[name] = new SqlValue(Scalar("SELECT " + expr), kind);
            }

            void ExecString(List<Tok> t)
            {
                var arg = t.Skip(1).Where(x => !x.IsOp("(") && !x.IsOp(")")).ToList();
                string sql = null;
                if (arg.Count == 1 && arg[0].Kind == TokKind.Str) sql = arg[0].Text;
                else if (arg.Count == 1 && arg[0].Kind == TokKind.Var) sql = vars.TryGetValue(arg[0].Text.TrimStart('@'), out SqlValue v) ? Convert.ToString(v.Value) : null;
                else if (arg.Take(3).Any(x => x.Text.Equals("sp_addextendedproperty", StringComparison.OrdinalIgnoreCase))) return;
                // Of the stored procedures, only sp_addextendedproperty is recognised, and it is
                // skipped without storing anything. An EXEC of a concatenation such as EXEC('a' +
                // @b) has three argument tokens, so it is not run and ends here with error 2812.
                if (sql == null) throw new SqlError(2812, "Could not find stored procedure '" + (arg.Count > 0 ? arg[0].Text : "") + "'.");
                var saved = vars;
                vars = new Dictionary<string, SqlValue>(StringComparer.OrdinalIgnoreCase);
                try
                {
                    Batch(sql);
                }
                finally
                {
                    vars = saved;
                }
            }

            object Scalar(string sql)
            {
                var rows = Query(sql, out _, out _);
                return rows.Count > 0 && rows[0].Length > 0 ? rows[0][0] : null;
            }

            void Dml(List<Tok> t)
            {
                var rw = new Rewriter(db, vars, dbName);
                string sql = rw.Statement(t, out var hints);
                var rows = Query(sql, out List<string> names, out List<string> decls);
                string verb = t[0].Upper;
                var res = new StatementResult();
                if (names.Count > 0)
                {
                    res.Columns = Columns(names, decls, hints, rows);
                    if (Trace) Console.WriteLine("columns: " + string.Join(", ", res.Columns.Select(c => c.Name + ":" + c.Kind + (decls[c.Ordinal] == null ? "*" : ""))));
                    foreach (var row in rows)
                    {
                        foreach (var c in res.Columns) row[c.Ordinal] = Values.FromStorage(row[c.Ordinal], c);
                    }
                    res.Rows = rows;
                    res.Count = rows.Count;
                    res.Command = 0xC1;
                }
                else
                {
                    res.Count = raw.sqlite3_changes(db.conn.Handle);
                    res.Command = (ushort)(verb == "INSERT" ? 0xC3 : verb == "DELETE" ? 0xC4 : 0xC5);
                    if (verb == "WITH")
                    {
                        int main = Lexer.Find(t, 1, t.Count, "INSERT", "UPDATE", "DELETE");
                        res.Command = (ushort)(main < 0 ? 0xC1 : t[main].Is("INSERT") ? 0xC3 : t[main].Is("DELETE") ? 0xC4 : 0xC5);
                    }
                }
                Results.Add(res);
            }

            static List<ResultColumn> Columns(List<string> names, List<string> decls, List<KeyValuePair<string, SqlType>> hints, List<object[]> rows)
            {
                var list = new List<ResultColumn>();
                for (int i = 0; i < names.Count; i++)
                {
                    SqlType type = SqlType.Parse(decls[i]);
                    if (type == null && hints != null)
                    {
                        if (hints.Count == names.Count && hints.All(h => h.Key != "*")) type = hints[i].Value;
                        if (type == null)
                        {
                            foreach (var h in hints)
                            {
                                if (h.Key != null && h.Key.Equals(names[i], StringComparison.OrdinalIgnoreCase) && h.Value != null) type = h.Value;
                            }
                        }
                    }
                    type = type ?? Values.FromValues(rows, i);
                    string name = names[i];
                    // a column shows as the query names it (its alias, or the column as spelt there), not as the table declares it
                    if (hints != null && hints.Count == names.Count && hints.All(h => h.Key != "*") && hints[i].Key != null) name = hints[i].Key;
                    else if (decls[i] == null && name.Any(ch => !(char.IsLetterOrDigit(ch) || ch == '_' || ch == ' ' || ch == '@' || ch == '#' || ch == '$'))) name = "";
                    list.Add(new ResultColumn { Name = name, Ordinal = i, Kind = type.Kind, Precision = type.Precision, Scale = type.Scale });
                }
                return list;
            }

            /// <summary>Runs one SQLite statement with the batch's variables bound; returns its rows.</summary>
            List<object[]> Query(string sql, out List<string> names, out List<string> decls, string internalName = null)
            {
                if (internalName != null) vars["__n"] = new SqlValue(internalName, SqlKind.NVarChar);
                LastSql = sql;
                if (Trace) Console.WriteLine("sqlite: " + sql);
                var h = db.conn.Handle;
                names = new List<string>();
                decls = new List<string>();
                var rows = new List<object[]>();
                int rc = raw.sqlite3_prepare_v2(h, sql, out sqlite3_stmt stmt, out string tail);
                if (rc != raw.SQLITE_OK) throw Translate(raw.sqlite3_errmsg(h).utf8_to_string());
                using (stmt)
                {
                    if (tail != null && tail.Trim().Length > 0) throw new SqlError(102, "Incorrect syntax near '" + tail.Trim() + "'.");
                    int count = raw.sqlite3_bind_parameter_count(stmt);
                    for (int p = 1; p <= count; p++)
                    {
                        string name = raw.sqlite3_bind_parameter_name(stmt, p).utf8_to_string();
                        if (name == null || !vars.TryGetValue(name.TrimStart('@', ':', '$'), out SqlValue v)) throw new SqlError(137, "Must declare the scalar variable \"" + name + "\".");
                        Bind(stmt, p, Values.ToStorage(v.Value));
                    }
                    int n = raw.sqlite3_column_count(stmt);
                    for (int i = 0; i < n; i++)
                    {
                        names.Add(raw.sqlite3_column_name(stmt, i).utf8_to_string());
                        decls.Add(raw.sqlite3_column_decltype(stmt, i).utf8_to_string());
                    }
                    while (true)
                    {
                        rc = raw.sqlite3_step(stmt);
                        if (rc == raw.SQLITE_DONE) break;
                        if (rc != raw.SQLITE_ROW) throw Translate(raw.sqlite3_errmsg(h).utf8_to_string());
                        var row = new object[n];
                        for (int i = 0; i < n; i++)
                        {
                            switch (raw.sqlite3_column_type(stmt, i))
                            {
                                case raw.SQLITE_INTEGER: row[i] = raw.sqlite3_column_int64(stmt, i); break;
                                case raw.SQLITE_FLOAT: row[i] = raw.sqlite3_column_double(stmt, i); break;
                                case raw.SQLITE_TEXT: row[i] = raw.sqlite3_column_text(stmt, i).utf8_to_string(); break;
                                case raw.SQLITE_BLOB: row[i] = raw.sqlite3_column_blob(stmt, i).ToArray(); break;
                                default: row[i] = null; break;
                            }
                        }
                        rows.Add(row);
                    }
                }
                return rows;
            }

            static void Bind(sqlite3_stmt stmt, int p, object v)
            {
                switch (v)
                {
                    case null: raw.sqlite3_bind_null(stmt, p); break;
                    case long l: raw.sqlite3_bind_int64(stmt, p, l); break;
                    case double d: raw.sqlite3_bind_double(stmt, p, d); break;
                    case byte[] b: raw.sqlite3_bind_blob(stmt, p, b); break;
                    default: raw.sqlite3_bind_text(stmt, p, Convert.ToString(v, CultureInfo.InvariantCulture)); break;
                }
            }

            static SqlError Translate(string message)
            {
                string m = message ?? "";
                if (m.StartsWith("no such table: ")) return new SqlError(208, "Invalid object name '" + m.Substring(15) + "'.");
                if (m.StartsWith("no such column: ")) return new SqlError(207, "Invalid column name '" + m.Substring(16).Split('.').Last() + "'.");
                int noColumn = m.IndexOf(" has no column named ");
                if (noColumn > 0) return new SqlError(207, "Invalid column name '" + m.Substring(noColumn + 21) + "'.");
                // Every SQLite uniqueness failure becomes error 2627 with SQLite's text appended.
                // SQL Server reports a duplicate in a unique index as 2601 and names the
                // constraint and the duplicate key value.
                if (m.StartsWith("UNIQUE constraint failed: ")) return new SqlError(2627, "Violation of PRIMARY KEY or UNIQUE KEY constraint. Cannot insert duplicate key in object 'dbo." + m.Substring(26).Split('.')[0] + "'. (" + m + ")");
                if (m.StartsWith("NOT NULL constraint failed: "))
                {
                    var parts = m.Substring(28).Split('.');
                    return new SqlError(515, "Cannot insert the value NULL into column '" + parts.Last() + "', table '" + parts[0] + "'; column does not allow nulls.");
                }
                if (m.Contains("already exists")) return new SqlError(2714, "There is already an object named " + m + " in the database.");
                if (m.Contains("syntax error")) return new SqlError(102, "Incorrect syntax (" + m + ").");
                if (m.StartsWith("Conversion failed when converting date")) return new SqlError(241, m);
                return new SqlError(50000, m);
            }

            // ----- DDL -----

            void Ddl(List<Tok> t)
            {
                string verb = t[0].Upper;
                string what = t.Count > 1 ? t[1].Upper : "";
                var res = new StatementResult();
                if (verb == "CREATE" && what == "DATABASE")
                {
                    // CREATE DATABASE only records the name in sys_databases. Tables created
                    // afterwards still go into the one SQLite file, and DROP DATABASE below only
                    // removes the name.
                    Run("INSERT OR IGNORE INTO sys_databases (name, database_id) SELECT @__n, max(database_id) + 1 FROM sys_databases", t[2].Text);
                }
                else if (verb == "CREATE" && what == "TABLE")
                {
                    Run(CreateTable(t));
                }
                else if (verb == "CREATE" && (what == "INDEX" || what == "UNIQUE" || what == "NONCLUSTERED" || what == "CLUSTERED"))
                {
                    Run(CreateIndex(t));
                }
                else if (verb == "CREATE" && what == "VIEW")
                {
                    int asAt = Lexer.Find(t, 2, t.Count, "AS");
                    string body = new Rewriter(db, vars, dbName).Statement(t.Skip(asAt + 1).ToList(), out _);
                    Run("CREATE VIEW " + Quote(Name(t, 2, out _)) + " AS " + body);
                }
                else if (verb == "ALTER" && what == "TABLE")
                {
                    AlterTable(t);
                }
                else if (verb == "DROP" && (what == "TABLE" || what == "VIEW"))
                {
                    int p = 2;
                    if (t[p].Is("IF")) p += 2;
                    // IF EXISTS is always added, so dropping a missing table or view succeeds
                    // silently, where SQL Server raises error 3701.
                    Run("DROP " + what + " IF EXISTS " + Quote(Name(t, p, out _)));
                }
                else if (verb == "DROP" && what == "INDEX")
                {
                    int p = 2;
                    if (t[p].Is("IF")) p += 2;
                    string index = Name(t, p, out int q);
                    string table = q < t.Count && t[q].Is("ON") ? Name(t, q + 1, out _) : "";
                    Run("DROP INDEX IF EXISTS " + Quote(table + "_" + index));
                }
                else if (verb == "DROP" && what == "DATABASE")
                {
                    Run("DELETE FROM sys_databases WHERE name = @__n", t[2].Text);
                }
                else if (verb == "TRUNCATE")
                {
                    // TRUNCATE becomes a DELETE, so an AUTOINCREMENT column goes on counting from
                    // its last value. In SQL Server, TRUNCATE TABLE resets the identity seed.
                    Run("DELETE FROM " + Quote(Name(t, 2, out _)));
                }
                else
                {
                    throw new SqlError(102, verb + " " + what + " is not supported by the SQL Server stand-in.");
                }
                db.columns.Clear();
                Results.Add(res);
            }

            void Run(string sql, string n = null)
            {
                Query(sql, out _, out _, n);
            }

            static string Quote(string name) => "\"" + name.Replace("\"", "\"\"") + "\"";

            /// <summary>A possibly schema-qualified name at <paramref name="at"/>; the last part.</summary>
            static string Name(List<Tok> t, int at, out int next)
            {
                string name = t[at].Text;
                next = at + 1;
                while (next + 1 < t.Count && t[next].IsOp(".") && t[next + 1].IsName)
                {
                    name = t[next + 1].Text;
                    next += 2;
                }
                return name;
            }

            string CreateTable(List<Tok> t)
            {
                string table = Name(t, 2, out int open);
                if (open >= t.Count || !t[open].IsOp("(")) throw new SqlError(102, "Incorrect syntax near '" + table + "'.");
                int close = Lexer.Close(t, open);
                var defs = new List<string>();
                var parts = Lexer.SplitCommas(t, open + 1, close);
                string identity = null;
                foreach (var p in parts)
                {
                    // FOREIGN KEY, CHECK and INDEX table constraints are dropped here and never
                    // enforced. Only PRIMARY KEY and UNIQUE can survive, through TableConstraint.
                    if (p.Count > 0 && p[0].Kind == TokKind.Word && new[] { "CONSTRAINT", "PRIMARY", "UNIQUE", "FOREIGN", "CHECK", "INDEX" }.Contains(p[0].Upper)) continue;
                    defs.Add(ColumnDef(p, out bool isIdentity));
                    if (isIdentity) identity = p[0].Text;
                }
                foreach (var p in parts)
                {
                    if (p.Count == 0 || p[0].Kind != TokKind.Word || !new[] { "CONSTRAINT", "PRIMARY", "UNIQUE", "FOREIGN", "CHECK", "INDEX" }.Contains(p[0].Upper)) continue;
                    string c = TableConstraint(p, identity);
                    if (c != null) defs.Add(c);
                }
                return "CREATE TABLE " + Quote(table) + " (" + string.Join(", ", defs) + ")";
            }

            /// <summary>A column definition with its SQL Server type kept as the declared type.</summary>
            string ColumnDef(List<Tok> p, out bool isIdentity)
            {
                isIdentity = false;
                var sb = new StringBuilder(Quote(p[0].Text));
                int i = 1;
                string typeName = p[i].Text.ToUpperInvariant();
                string args = "";
                i++;
                if (i < p.Count && p[i].IsOp("("))
                {
                    int close = Lexer.Close(p, i);
                    var a = p.Skip(i + 1).Take(close - i - 1).Where(x => !x.IsOp(",")).Select(x => x.Text).ToList();
                    if (!a.Any(x => x.Equals("MAX", StringComparison.OrdinalIgnoreCase))) args = "(" + string.Join(",", a) + ")";
                    i = close + 1;
                }
                var type = SqlType.Parse(typeName);
                if (type == null) throw new SqlError(2715, "Column, parameter, or variable: cannot find data type " + typeName + ".");
                bool pk = Lexer.Find(p, i, p.Count, "PRIMARY") >= 0;
                // IDENTITY takes effect only on an integer primary key, which becomes SQLite's
                // INTEGER PRIMARY KEY AUTOINCREMENT and counts from 1 in steps of 1. The seed and
                // increment are skipped at the IDENTITY case below, and IDENTITY on any other
                // column gives no automatic values.
                if (Lexer.Find(p, i, p.Count, "IDENTITY") >= 0 && pk && type.Kind >= SqlKind.TinyInt && type.Kind <= SqlKind.BigInt)
                {
                    isIdentity = true;
                    return sb.Append(" INTEGER PRIMARY KEY AUTOINCREMENT").ToString();
                }
                sb.Append(' ').Append(typeName).Append(args);
                string collation = type.Kind == SqlKind.Guid ? "GUID" : type.Kind == SqlKind.NVarChar ? "CI" : type.IsDate ? "DT" : null;
                for (; i < p.Count; i++)
                {
                    var k = p[i];
                    switch (k.Upper)
                    {
                        case "COLLATE":
                        {
                            string name = p[++i].Text.ToUpperInvariant();
                            collation = name.Contains("_AI") ? "CIAI" : name.Contains("_CS") || name.Contains("BIN") ? "BINARY" : "CI";
                            continue;
                        }
                        case "NOT":
                            sb.Append(" NOT NULL");
                            i++;
                            continue;
                        case "NULL":
                            continue;
                        case "PRIMARY":
                            sb.Append(" PRIMARY KEY");
                            i++;
                            continue;
                        case "UNIQUE":
                            sb.Append(" UNIQUE");
                            continue;
                        case "CONSTRAINT":
                            i++;
                            continue;
                        case "IDENTITY":
                        case "CHECK":
                            if (i + 1 < p.Count && p[i + 1].IsOp("(")) i = Lexer.Close(p, i + 1);
                            continue;
                        case "DEFAULT":
                        {
                            int j = i + 1;
                            int end = j;
                            if (p[j].IsOp("(")) end = Lexer.Close(p, j);
                            else if (p[j].Kind == TokKind.Word && j + 1 < p.Count && p[j + 1].IsOp("(")) end = Lexer.Close(p, j + 1);
                            else if ((p[j].IsOp("-") || p[j].IsOp("+")) && j + 1 < p.Count) end = j + 1;
                            var expr = p.GetRange(j, end - j + 1);
                            if (type.Kind == SqlKind.Bit)
                            {
                                for (int e = 0; e < expr.Count; e++) expr[e] = BitLiteral(expr[e]) ?? expr[e];
                            }
                            sb.Append(" DEFAULT (").Append(new Rewriter(db, vars, dbName).Expression(expr)).Append(')');
                            i = end;
                            continue;
                        }
                        case "REFERENCES":
                        {
                            string target = Name(p, i + 1, out int q);
                            sb.Append(" REFERENCES ").Append(Quote(target));
                            i = q - 1;
                            if (q < p.Count && p[q].IsOp("(")) i = Lexer.Close(p, q);
                            continue;
                        }
                    }
                    // CLUSTERED, NONCLUSTERED, ROWGUIDCOL, SPARSE, ASC ... have no SQLite meaning
                }
                if (collation != null) sb.Append(" COLLATE ").Append(collation);
                return sb.ToString();
            }

            static Tok BitLiteral(Tok k)
            {
                if (k.Kind != TokKind.Str) return null;
                if (k.Text.Equals("true", StringComparison.OrdinalIgnoreCase)) return new Tok(TokKind.Num, "1");
                if (k.Text.Equals("false", StringComparison.OrdinalIgnoreCase)) return new Tok(TokKind.Num, "0");
                return null;
            }

            static string TableConstraint(List<Tok> p, string identity)
            {
                int i = 0;
                if (p[0].Is("CONSTRAINT")) i = 2;
                string kind = p[i].Upper;
                if (kind != "PRIMARY" && kind != "UNIQUE") return null;
                int open = p.FindIndex(i, x => x.IsOp("("));
                if (open < 0) return null;
                int close = Lexer.Close(p, open);
                var cols = Lexer.SplitCommas(p, open + 1, close).Select(c => Quote(c[0].Text)).ToList();
                if (kind == "PRIMARY" && identity != null && cols.Count == 1 && cols[0] == Quote(identity)) return null;
                return (kind == "PRIMARY" ? "PRIMARY KEY (" : "UNIQUE (") + string.Join(", ", cols) + ")";
            }

            string CreateIndex(List<Tok> t)
            {
                int i = 1;
                bool unique = false;
                while (!t[i].Is("INDEX"))
                {
                    if (t[i].Is("UNIQUE")) unique = true;
                    i++;
                }
                string index = t[i + 1].Text;
                string table = Name(t, i + 3, out int open);
                int close = Lexer.Close(t, open);
                var cols = Lexer.SplitCommas(t, open + 1, close).Select(c => Quote(c[0].Text) + (c.Count > 1 && c[1].Is("DESC") ? " DESC" : "")).ToList();
                // SQLite index names are shared by the whole database, while SQL Server's are per
                // table. So index IX_A on table T is stored as T_IX_A.
                return "CREATE " + (unique ? "UNIQUE " : "") + "INDEX IF NOT EXISTS " + Quote(table + "_" + index) + " ON " + Quote(table) + " (" + string.Join(", ", cols) + ")";
            }

            void AlterTable(List<Tok> t)
            {
                string table = Name(t, 2, out int i);
                while (i < t.Count && (t[i].Is("WITH") || t[i].Is("CHECK") || t[i].Is("NOCHECK")))
                {
                    // WITH CHECK CHECK CONSTRAINT is ignored, as are added FOREIGN KEY and CHECK
                    // constraints below and DROP CONSTRAINT, so none of them changes the table.
                    if (t[i].Is("CHECK") && i + 1 < t.Count && t[i + 1].Is("CONSTRAINT")) return;
                    i++;
                }
                string action = t[i].Upper;
                if (action == "ADD")
                {
                    foreach (var p in Lexer.SplitCommas(t, i + 1, t.Count))
                    {
                        var def = p.Count > 0 && p[0].Is("COLUMN") ? p.Skip(1).ToList() : p;
                        if (def.Count == 0) continue;
                        if (def[0].Kind == TokKind.Word && new[] { "CONSTRAINT", "PRIMARY", "UNIQUE", "FOREIGN", "CHECK", "DEFAULT" }.Contains(def[0].Upper))
                        {
                            int at = def[0].Is("CONSTRAINT") ? 2 : 0;
                            int forAt = Lexer.Find(def, at, def.Count, "FOR");
                            if (at < def.Count && def[at].Is("DEFAULT") && forAt > at)
                            {
                                ChangeColumn(table, def[forAt + 1].Text, old => SetDefault(old, def.GetRange(at, forAt - at)));
                                continue;
                            }
                            if (at < def.Count && (def[at].Is("PRIMARY") || def[at].Is("UNIQUE")))
                            {
                                int open = def.FindIndex(at, x => x.IsOp("("));
                                int close = Lexer.Close(def, open);
                                var cols = Lexer.SplitCommas(def, open + 1, close).Select(c => Quote(c[0].Text));
                                string name = def[0].Is("CONSTRAINT") ? def[1].Text : "pk";
                                // An added PRIMARY KEY or UNIQUE constraint becomes a unique index
                                // named after the table and the constraint, or table_pk when the
                                // constraint has no name.
                                Run("CREATE UNIQUE INDEX IF NOT EXISTS " + Quote(table + "_" + name) + " ON " + Quote(table) + " (" + string.Join(", ", cols) + ")");
                            }
                            continue;
                        }
                        string col = ColumnDef(def, out _);
                        // SQLite refuses to add a NOT NULL column without a default, so such a
                        // column is added as nullable. SQL Server adds it NOT NULL when the table
                        // is empty.
                        if (col.Contains(" NOT NULL") && !col.Contains(" DEFAULT ")) col = col.Replace(" NOT NULL", "");
                        Run("ALTER TABLE " + Quote(table) + " ADD COLUMN " + col);
                    }
                }
                else if (action == "DROP")
                {
                    int p = i + 1;
                    if (t[p].Is("CONSTRAINT")) return;
                    if (t[p].Is("COLUMN")) p++;
                    foreach (var c in Lexer.SplitCommas(t, p, t.Count)) Run("ALTER TABLE " + Quote(table) + " DROP COLUMN " + Quote(c[c.Count - 1].Text));
                }
                else if (action == "ALTER" && i + 1 < t.Count && t[i + 1].Is("COLUMN"))
                {
                    AlterColumn(table, t.Skip(i + 2).ToList());
                }
                else
                {
                    throw new SqlError(102, "ALTER TABLE ... " + action + " is not supported by the SQL Server stand-in.");
                }
            }

            void AlterColumn(string table, List<Tok> def)
            {
                ChangeColumn(table, def[0].Text, old =>
                {
                    // the new type and nullability, keeping the column's default and primary key
                    string created = ColumnDef(def, out _);
                    if (old.Any(x => x.Is("PRIMARY"))) created += " PRIMARY KEY";
                    int d = old.FindIndex(x => x.Is("DEFAULT"));
                    if (d >= 0) created += " " + Lexer.Join(old.GetRange(d, Lexer.Close(old, d + 1) - d + 1));
                    return created;
                });
            }

            /// <summary>The definition with its DEFAULT replaced by the given DEFAULT clause (T-SQL tokens).</summary>
            string SetDefault(List<Tok> old, List<Tok> clause)
            {
                var o = new List<Tok>(old);
                int d = o.FindIndex(x => x.Is("DEFAULT"));
                if (d >= 0) o.RemoveRange(d, Lexer.Close(o, d + 1) - d + 1);
                var type = SqlType.Parse(o.Count > 1 ? o[1].Text : null);
                var expr = clause.Skip(1).ToList();
                if (type != null && type.Kind == SqlKind.Bit)
                {
                    for (int e = 0; e < expr.Count; e++) expr[e] = BitLiteral(expr[e]) ?? expr[e];
                }
                int collate = o.FindIndex(x => x.Is("COLLATE"));
                o.InsertRange(collate >= 0 ? collate : o.Count, Lexer.Lex("DEFAULT (" + new Rewriter(db, vars, dbName).Expression(expr) + ")"));
                return Lexer.Join(o);
            }

            /// <summary>SQLite cannot change a column, so the table is rebuilt with the column's new definition.</summary>
            void ChangeColumn(string table, string column, Func<List<Tok>, string> change)
            {
                var create = Query("SELECT sql FROM sqlite_schema WHERE type = 'table' AND name = @__n COLLATE NOCASE", out _, out _, table);
                if (create.Count == 0) throw new SqlError(4902, "Cannot find the object \"" + table + "\" because it does not exist or you do not have permissions.");
                var indexes = Query("SELECT sql FROM sqlite_schema WHERE type = 'index' AND tbl_name = @__n COLLATE NOCASE AND sql IS NOT NULL", out _, out _, table);
                var t = Lexer.Lex((string)create[0][0]);
                int open = t.FindIndex(x => x.IsOp("("));
                int close = Lexer.Close(t, open);
                var defs = Lexer.SplitCommas(t, open + 1, close);
                int at = defs.FindIndex(d => d.Count > 0 && d[0].Text.Equals(column, StringComparison.OrdinalIgnoreCase));
                if (at < 0) throw new SqlError(4924, "ALTER TABLE ALTER COLUMN failed because column '" + column + "' does not exist in table '" + table + "'.");
                string newDef = change(defs[at]);
                var parts = defs.Select((d, k) => k == at ? newDef : Lexer.Join(d)).ToList();
                string temp = Quote(table + "__rebuild");
                Run("SAVEPOINT alter_column");
                try
                {
                    Run("CREATE TABLE " + temp + " (" + string.Join(", ", parts) + ")");
                    Run("INSERT INTO " + temp + " SELECT * FROM " + Quote(table));
                    Run("DROP TABLE " + Quote(table));
                    Run("ALTER TABLE " + temp + " RENAME TO " + Quote(table));
                    foreach (var index in indexes) Run((string)index[0]);
                    Run("RELEASE alter_column");
                }
                catch
                {
                    Run("ROLLBACK TO alter_column");
                    Run("RELEASE alter_column");
                    throw;
                }
            }
        }
    }
}
