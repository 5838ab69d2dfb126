// Stand-in for Microsoft SQL Server: reading a T-SQL batch. The lexer turns the text into tokens and
// the parser cuts them into statements, with the control flow the program's SQL uses
// (IF [NOT] EXISTS ..., BEGIN ... END, ELSE, DECLARE, SET, EXEC(@sql)).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace SqlServerStandIn
{
    enum TokKind { Word, QIdent, Str, Num, Hex, Var, Op, Raw }

    sealed class Tok
    {
        public TokKind Kind;
        public string Text;
        public bool Unicode;

        public Tok(TokKind kind, string text)
        {
            Kind = kind;
            Text = text;
        }

        public string Upper => Kind == TokKind.Word ? Text.ToUpperInvariant() : null;
        public bool Is(string word) => Kind == TokKind.Word && string.Equals(Text, word, StringComparison.OrdinalIgnoreCase);
        public bool IsOp(string op) => Kind == TokKind.Op && Text == op;
        public bool IsName => Kind == TokKind.Word || Kind == TokKind.QIdent;

        public string Sql
        {
            get
            {
                switch (Kind)
                {
                    case TokKind.QIdent: return "\"" + Text.Replace("\"", "\"\"") + "\"";
                    case TokKind.Str: return "'" + Text.Replace("'", "''") + "'";
                    case TokKind.Hex: return "X'" + Text + "'";
                    default: return Text;
                }
            }
        }

        public override string ToString() => Sql;

        public static Tok Raw(string sql) => new Tok(TokKind.Raw, sql);
        public static Tok Word(string w) => new Tok(TokKind.Word, w);
        public static Tok Op(string o) => new Tok(TokKind.Op, o);
        public static Tok Str(string s) => new Tok(TokKind.Str, s);
    }

    sealed class SqlError : Exception
    {
        public readonly int Number;

        public SqlError(int number, string message) : base(message)
        {
            Number = number;
        }
    }

    static class Lexer
    {
        public static List<Tok> Lex(string s)
        {
            var list = new List<Tok>();
            int i = 0;
            while (i < s.Length)
            {
                char c = s[i];
                if (char.IsWhiteSpace(c))
                {
                    i++;
                }
                else if (c == '-' && At(s, i + 1) == '-')
                {
                    while (i < s.Length && s[i] != '\n') i++;
                }
                else if (c == '/' && At(s, i + 1) == '*')
                {
                    int depth = 0;
                    do
                    {
                        if (s[i] == '/' && At(s, i + 1) == '*') { depth++; i += 2; }
                        else if (s[i] == '*' && At(s, i + 1) == '/') { depth--; i += 2; }
                        else i++;
                    }
                    while (depth > 0 && i < s.Length);
                }
                else if (c == '\'' || ((c == 'N' || c == 'n') && At(s, i + 1) == '\''))
                {
                    bool unicode = c != '\'';
                    if (unicode) i++;
                    var sb = new StringBuilder();
                    i++;
                    while (true)
                    {
                        if (i >= s.Length) throw new SqlError(105, "Unclosed quotation mark after the character string '" + sb + "'.");
                        if (s[i] == '\'')
                        {
                            if (At(s, i + 1) == '\'') { sb.Append('\''); i += 2; continue; }
                            i++;
                            break;
                        }
                        sb.Append(s[i++]);
                    }
                    list.Add(new Tok(TokKind.Str, sb.ToString()) { Unicode = unicode });
                }
                else if (c == '[' || c == '"')
                {
                    char close = c == '[' ? ']' : '"';
                    var sb = new StringBuilder();
                    i++;
                    while (true)
                    {
                        if (i >= s.Length) throw new SqlError(105, "Unclosed quotation mark after the character string '" + sb + "'.");
                        if (s[i] == close)
                        {
                            if (At(s, i + 1) == close) { sb.Append(close); i += 2; continue; }
                            i++;
                            break;
                        }
                        sb.Append(s[i++]);
                    }
                    list.Add(new Tok(TokKind.QIdent, sb.ToString()));
                }
                else if (c == '0' && (At(s, i + 1) == 'x' || At(s, i + 1) == 'X'))
                {
                    int start = i + 2;
                    i = start;
                    while (i < s.Length && Uri.IsHexDigit(s[i])) i++;
                    string hex = s.Substring(start, i - start);
                    list.Add(new Tok(TokKind.Hex, hex.Length % 2 == 1 ? "0" + hex : hex));
                }
                else if (char.IsDigit(c) || (c == '.' && char.IsDigit(At(s, i + 1))))
                {
                    int start = i;
                    while (i < s.Length && (char.IsDigit(s[i]) || s[i] == '.')) i++;
                    if (i < s.Length && (s[i] == 'e' || s[i] == 'E') && (char.IsDigit(At(s, i + 1)) || ((At(s, i + 1) == '-' || At(s, i + 1) == '+') && char.IsDigit(At(s, i + 2)))))
                    {
                        i += 2;
                        while (i < s.Length && char.IsDigit(s[i])) i++;
                    }
                    list.Add(new Tok(TokKind.Num, s.Substring(start, i - start)));
                }
                else if (c == '@' || c == '#' || char.IsLetter(c) || c == '_')
                {
                    int start = i;
                    i++;
                    while (i < s.Length && (char.IsLetterOrDigit(s[i]) || s[i] == '_' || s[i] == '@' || s[i] == '#' || s[i] == '$')) i++;
                    string w = s.Substring(start, i - start);
                    list.Add(new Tok(c == '@' ? TokKind.Var : TokKind.Word, w));
                }
                else
                {
                    string two = i + 1 < s.Length ? s.Substring(i, 2) : null;
                    // Only += and -= are read as compound operators. SQL Server also has *=, /=,
                    // %=, &=, ^= and |=, which this lexer splits into two operator tokens.
                    if (two == "<=" || two == ">=" || two == "<>" || two == "!=" || two == "!<" || two == "!>" || two == "||" || two == "+=" || two == "-=")
                    {
                        list.Add(Tok.Op(two));
                        i += 2;
                    }
                    else
                    {
                        list.Add(Tok.Op(c.ToString()));
                        i++;
                    }
                }
            }
            return list;
        }

        static char At(string s, int i) => i < s.Length ? s[i] : '\0';

        public static string Join(IEnumerable<Tok> toks)
        {
            var sb = new StringBuilder();
            Tok prev = null;
            foreach (var t in toks)
            {
                if (prev != null && !prev.IsOp(".") && !t.IsOp(".") && !t.IsOp(",") && !t.IsOp(")") && !prev.IsOp("("))
                {
                    sb.Append(' ');
                }
                sb.Append(t.Sql);
                prev = t;
            }
            return sb.ToString();
        }

        /// <summary>Index of the ')' matching the '(' at <paramref name="open"/>.</summary>
        public static int Close(List<Tok> t, int open)
        {
            int depth = 0;
            for (int i = open; i < t.Count; i++)
            {
                if (t[i].IsOp("(")) depth++;
                else if (t[i].IsOp(")") && --depth == 0) return i;
            }
            throw new SqlError(102, "Incorrect syntax near '('.");
        }

        /// <summary>Splits a token range at the commas of its own level.</summary>
        public static List<List<Tok>> SplitCommas(List<Tok> t, int from, int to)
        {
            var parts = new List<List<Tok>>();
            var cur = new List<Tok>();
            int depth = 0;
            for (int i = from; i < to; i++)
            {
                if (t[i].IsOp("(")) depth++;
                else if (t[i].IsOp(")")) depth--;
                if (depth == 0 && t[i].IsOp(","))
                {
                    parts.Add(cur);
                    cur = new List<Tok>();
                    continue;
                }
                cur.Add(t[i]);
            }
            parts.Add(cur);
            return parts;
        }

        /// <summary>Index of the first word <paramref name="word"/> at the level of <paramref name="from"/>, or -1.</summary>
        public static int Find(List<Tok> t, int from, int to, params string[] words)
        {
            int depth = 0;
            for (int i = from; i < to; i++)
            {
                if (t[i].IsOp("(")) depth++;
                else if (t[i].IsOp(")")) depth--;
                else if (depth == 0 && t[i].Kind == TokKind.Word && words.Contains(t[i].Upper)) return i;
            }
            return -1;
        }
    }

    abstract class Stmt
    {
    }

    sealed class SimpleStmt : Stmt
    {
        public List<Tok> Toks;
        public string Verb => Toks[0].Kind == TokKind.Word ? Toks[0].Upper : "";
    }

    sealed class BlockStmt : Stmt
    {
        public List<Stmt> Body = new List<Stmt>();
    }

    sealed class IfStmt : Stmt
    {
        public List<Tok> Condition;
        public Stmt Then;
        public Stmt Else;
    }

    static class Parser
    {
        /// <summary>
        /// GO counts as a statement here, while SQL Server rejects GO, which only client tools
        /// treat as a batch separator. WHILE and MERGE start a statement but get no parse of their
        /// own, so their whole text becomes one plain statement.
        /// </summary>
        static readonly HashSet<string> Starts = new HashSet<string>
        {
            "SELECT", "INSERT", "UPDATE", "DELETE", "SET", "DECLARE", "IF", "BEGIN", "END", "ELSE", "EXEC", "EXECUTE",
            "CREATE", "ALTER", "DROP", "WITH", "PRINT", "USE", "TRUNCATE", "RETURN", "COMMIT", "ROLLBACK", "GO", "WHILE", "MERGE"
        };

        public static List<Stmt> Parse(List<Tok> t)
        {
            var list = new List<Stmt>();
            int i = 0;
            while (true)
            {
                while (i < t.Count && t[i].IsOp(";")) i++;
                if (i >= t.Count) break;
                list.Add(Statement(t, ref i));
            }
            return list;
        }

        static Stmt Statement(List<Tok> t, ref int i)
        {
            while (i < t.Count && t[i].IsOp(";")) i++;
            if (i >= t.Count) throw new SqlError(102, "Incorrect syntax near the end of the batch.");
            var first = t[i];
            if (first.Is("IF"))
            {
                i++;
                var cond = new List<Tok>();
                int depth = 0;
                while (i < t.Count)
                {
                    if (t[i].IsOp("(")) depth++;
                    else if (t[i].IsOp(")")) depth--;
                    else if (depth == 0 && t[i].Kind == TokKind.Word && Starts.Contains(t[i].Upper)) break;
                    cond.Add(t[i++]);
                }
                var stmt = new IfStmt { Condition = cond, Then = Statement(t, ref i) };
                int j = i;
                while (j < t.Count && t[j].IsOp(";")) j++;
                if (j < t.Count && t[j].Is("ELSE"))
                {
                    i = j + 1;
                    stmt.Else = Statement(t, ref i);
                }
                return stmt;
            }
            if (first.Is("BEGIN") && !(i + 1 < t.Count && (t[i + 1].Is("TRAN") || t[i + 1].Is("TRANSACTION"))))
            {
                bool tryBlock = i + 1 < t.Count && t[i + 1].Is("TRY");
                i += tryBlock ? 2 : 1;
                var block = new BlockStmt();
                while (true)
                {
                    while (i < t.Count && t[i].IsOp(";")) i++;
                    if (i >= t.Count) throw new SqlError(102, "Incorrect syntax near 'BEGIN': END is missing.");
                    if (t[i].Is("END"))
                    {
                        i++;
                        if (tryBlock && i < t.Count && t[i].Is("TRY")) i++;
                        break;
                    }
                    block.Body.Add(Statement(t, ref i));
                }
                if (tryBlock && i + 1 < t.Count && t[i].Is("BEGIN") && t[i + 1].Is("CATCH"))
                {
                    // The catch block is skipped: an error in the try block ends the batch here.
                    int depth = 0;
                    for (; i < t.Count; i++)
                    {
                        if (t[i].Is("BEGIN") || t[i].Is("CASE")) depth++;
                        else if (t[i].Is("END") && --depth == 0) break;
                    }
                    i++;
                    if (i < t.Count && t[i].Is("CATCH")) i++;
                }
                return block;
            }
            return Simple(t, ref i);
        }

        static Stmt Simple(List<Tok> t, ref int i)
        {
            int start = i;
            string verb = t[i].Kind == TokKind.Word ? t[i].Upper : "";
            int depth = 0, cases = 0;
            bool seenBody = false, seenSet = false;
            i++;
            for (; i < t.Count; i++)
            {
                var k = t[i];
                if (k.IsOp("(")) { depth++; continue; }
                if (k.IsOp(")")) { depth--; continue; }
                if (depth > 0) continue;
                if (k.IsOp(";")) break;
                if (k.Kind != TokKind.Word) continue;
                string u = k.Upper;
                if (u == "CASE") { cases++; continue; }
                if (u == "END")
                {
                    if (cases > 0) { cases--; continue; }
                    break;
                }
                if (u == "ELSE")
                {
                    if (cases > 0) continue;
                    break;
                }
                if (u == "VALUES" && verb == "INSERT") { seenBody = true; continue; }
                if (!Starts.Contains(u)) continue;
                if (verb == "ALTER" && (u == "ALTER" || u == "DROP" || u == "SET" || u == "WITH")) continue;
                var prev = t[i - 1];
                if (u == "SELECT")
                {
                    if (prev.Is("UNION") || prev.Is("ALL") || prev.Is("EXCEPT") || prev.Is("INTERSECT")) continue;
                    if ((verb == "INSERT" || verb == "WITH") && !seenBody) { seenBody = true; continue; }
                }
                else if (u == "INSERT" || u == "UPDATE" || u == "DELETE")
                {
                    if (prev.Is("ON")) continue;
                    if (verb == "WITH" && !seenBody) { verb = u; continue; }
                }
                else if (u == "SET")
                {
                    if (verb == "UPDATE" && !seenSet) { seenSet = true; continue; }
                    if (verb == "ALTER" || prev.Is("DELETE") || prev.Is("UPDATE")) continue;
                }
                else if (u == "WITH")
                {
                    if (verb == "ALTER" || verb == "CREATE" || (i + 1 < t.Count && t[i + 1].IsOp("("))) continue;
                }
                break;
            }
            var toks = t.GetRange(start, i - start);
            if (i < t.Count && t[i].IsOp(";")) i++;
            return new SimpleStmt { Toks = toks };
        }
    }
}
