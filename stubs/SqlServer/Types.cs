// Stand-in for Microsoft SQL Server: SQL Server data types as the stand-in declares, stores,
// compares and returns them.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace SqlServerStandIn
{
    /// <summary>
    /// Maps declared SQL Server type names to a small set of kinds, ranks kinds for expressions,
    /// converts values between SQLite storage and .NET values, and supplies the comparisons
    /// registered as SQLite collations.
    /// </summary>
    enum SqlKind { NVarChar, VarBinary, Guid, Bit, TinyInt, SmallInt, Int, BigInt, Decimal, Real, Float, Time, Date, DateTime, DateTime2 }

    sealed class SqlType
    {
        public SqlKind Kind;
        public byte Precision = 18;
        public byte Scale;

        public SqlType(SqlKind kind, int precision = 18, int scale = 0)
        {
            Kind = kind;
            Precision = (byte)precision;
            Scale = (byte)scale;
        }

        public bool IsText => Kind == SqlKind.NVarChar;
        public bool IsNumber => Kind >= SqlKind.Bit && Kind <= SqlKind.Float;
        public bool IsDate => Kind >= SqlKind.Date;

        /// <summary>A declared SQL Server type name such as "NVARCHAR(200)" or "decimal(18,2)"; null when unknown.</summary>
        public static SqlType Parse(string decl)
        {
            if (string.IsNullOrWhiteSpace(decl)) return null;
            string d = decl.Trim().ToUpperInvariant();
            int paren = d.IndexOf('(');
            string name = (paren < 0 ? d : d.Substring(0, paren)).Trim();
            int[] args = new int[0];
            if (paren >= 0)
            {
                var parts = d.Substring(paren + 1).TrimEnd(')', ' ').Split(',');
                args = Array.ConvertAll(parts, p => int.TryParse(p.Trim(), out int v) ? v : -1);
            }
            switch (name)
            {
                case "UNIQUEIDENTIFIER": return new SqlType(SqlKind.Guid);
                case "BIT": return new SqlType(SqlKind.Bit);
                case "TINYINT": return new SqlType(SqlKind.TinyInt);
                case "SMALLINT": return new SqlType(SqlKind.SmallInt);
                case "INT":
                case "INTEGER": return new SqlType(SqlKind.Int);
                case "BIGINT": return new SqlType(SqlKind.BigInt);
                case "DECIMAL":
                case "NUMERIC":
                    // Precision above 38 is kept here, whereas SQL Server rejects a decimal
                    // declared with more than 38 digits.
                    return new SqlType(SqlKind.Decimal, args.Length > 0 && args[0] > 0 ? args[0] : 18, args.Length > 1 && args[1] >= 0 ? args[1] : 0);
                case "MONEY": return new SqlType(SqlKind.Decimal, 19, 4);
                case "SMALLMONEY": return new SqlType(SqlKind.Decimal, 10, 4);
                case "FLOAT":
                case "DOUBLE":
                    return new SqlType(args.Length > 0 && args[0] > 0 && args[0] <= 24 ? SqlKind.Real : SqlKind.Float);
                case "REAL": return new SqlType(SqlKind.Real);
                case "DATE": return new SqlType(SqlKind.Date);
                case "TIME": return new SqlType(SqlKind.Time);
                case "DATETIME":
                case "SMALLDATETIME": return new SqlType(SqlKind.DateTime);
                case "DATETIME2":
                // DATETIMEOFFSET becomes DateTime2 here and so reads back as a DateTime with no
                // offset, unlike SQL Server, which returns a DateTimeOffset.
                case "DATETIMEOFFSET": return new SqlType(SqlKind.DateTime2);
                case "BINARY":
                case "VARBINARY":
                case "IMAGE":
                case "BLOB":
                case "ROWVERSION":
                case "TIMESTAMP": return new SqlType(SqlKind.VarBinary);
                case "CHAR":
                case "VARCHAR":
                case "NCHAR":
                case "NVARCHAR":
                case "TEXT":
                case "NTEXT":
                case "XML":
                case "SYSNAME":
                // Every character type maps to NVarChar and its declared length is dropped, unlike
                // SQL Server, which keeps char, varchar, text, xml and sql_variant distinct and
                // enforces lengths.
                case "SQL_VARIANT": return new SqlType(SqlKind.NVarChar);
                default: return null;
            }
        }

        /// <summary>SQL Server's data type precedence: the higher kind wins in an expression.</summary>
        public static SqlType Higher(SqlType a, SqlType b)
        {
            if (a == null) return b;
            if (b == null) return a;
            if (a.Kind == SqlKind.Decimal && b.Kind == SqlKind.Decimal)
            {
                // The larger precision and the larger scale are taken separately here; SQL Server
                // instead adds the larger scale to the larger count of integer digits, so
                // decimal(5,0) with decimal(5,4) gives (5,4) here but (9,4) there.
                return new SqlType(SqlKind.Decimal, Math.Max(a.Precision, b.Precision), Math.Max(a.Scale, b.Scale));
            }
            // This follows the enum order, which puts VarBinary above NVarChar; in SQL Server's
            // precedence, nvarchar outranks varbinary.
            return a.Kind >= b.Kind ? a : b;
        }
    }

    sealed class SqlValue
    {
        public readonly object Value;
        public readonly SqlKind Kind;

        public SqlValue(object value, SqlKind kind)
        {
            Value = value;
            Kind = kind;
        }
    }

    sealed class ResultColumn
    {
        public string Name;
        public int Ordinal;
        public SqlKind Kind;
        public byte Precision = 18;
        public byte Scale;
        public bool Plp;
        public bool IsDateKind => Kind == SqlKind.Date || Kind == SqlKind.DateTime || Kind == SqlKind.DateTime2;
    }

    sealed class StatementResult
    {
        public List<ResultColumn> Columns;
        public List<object[]> Rows;
        public long Count = -1;
        public ushort Command;
        public string Error;
        public int ErrorNumber;
        public string ChangedDatabase;
    }

    static class Values
    {
        static readonly string[] DateFormats =
        {
            "yyyy-MM-dd HH:mm:ss.FFFFFFF", "yyyy-MM-ddTHH:mm:ss.FFFFFFF", "yyyy-MM-dd HH:mm", "yyyy-MM-ddTHH:mm", "yyyy-MM-dd",
            "yyyyMMdd", "yyyyMMdd HH:mm:ss.FFFFFFF", "yyyy-MM-ddTHH:mm:ss.FFFFFFFK", "yyyy/MM/dd HH:mm:ss.FFFFFFF", "yyyy/MM/dd"
        };

        /// <summary>The SQLite value a parameter is bound as.</summary>
        public static object ToStorage(object v)
        {
            switch (v)
            {
                case null: return null;
                case Guid g: return g.ToString();
                case bool b: return b ? 1L : 0L;
                case DateTime d: return FormatDate(d);
                case TimeSpan t: return t.ToString("hh\\:mm\\:ss\\.FFFFFFF", CultureInfo.InvariantCulture).TrimEnd('.');
                case decimal m: return (double)m;
                case float f: return (double)f;
                default: return v;
            }
        }

        public static string FormatDate(DateTime d) => d.ToString("yyyy-MM-dd HH:mm:ss.FFFFFFF", CultureInfo.InvariantCulture);

        /// <summary>CAST(x AS datetime): a date/time text or yyyymmdd number as the canonical stored text.</summary>
        public static string ToDateTimeText(object x)
        {
            if (x == null) return null;
            string s = Convert.ToString(x, CultureInfo.InvariantCulture);
            if (TryParseDate(s, out DateTime d)) return FormatDate(d);
            throw new InvalidOperationException("Conversion failed when converting date and/or time from character string.");
        }

        /// <summary>CONVERT(varchar, x, style) for the date styles; any other value is just its text.</summary>
        public static string ConvertStyle(object x, long style)
        {
            if (x == null) return null;
            string s = Convert.ToString(x, CultureInfo.InvariantCulture);
            string format;
            switch (style)
            {
                case 20: case 120: format = "yyyy-MM-dd HH:mm:ss"; break;
                case 21: case 121: format = "yyyy-MM-dd HH:mm:ss.fff"; break;
                case 23: format = "yyyy-MM-dd"; break;
                case 126: case 127: format = "yyyy-MM-ddTHH:mm:ss.fff"; break;
                case 101: format = "MM/dd/yyyy"; break;
                case 103: format = "dd/MM/yyyy"; break;
                case 104: format = "dd.MM.yyyy"; break;
                case 105: format = "dd-MM-yyyy"; break;
                case 111: format = "yyyy/MM/dd"; break;
                case 112: format = "yyyyMMdd"; break;
                case 8: case 108: format = "HH:mm:ss"; break;
                case 114: format = "HH:mm:ss:fff"; break;
                default: return s;
            }
            // Only text input is restyled here, so a DateTime value comes back as its default
            // text; SQL Server formats datetime values by the given style.
            return x is string && TryParseDate(s, out DateTime d) ? d.ToString(format, CultureInfo.InvariantCulture) : s;
        }

        public static bool TryParseDate(string s, out DateTime d)
        {
            s = s.Trim();
            return DateTime.TryParseExact(s, DateFormats, CultureInfo.InvariantCulture, DateTimeStyles.AllowWhiteSpaces, out d)
                || DateTime.TryParse(s, CultureInfo.InvariantCulture, DateTimeStyles.None, out d);
        }

        /// <summary>Turns a stored SQLite value into the .NET value of the column's SQL Server type.</summary>
        public static object FromStorage(object v, ResultColumn c)
        {
            if (v == null) return null;
            if (v is string empty && empty.Length == 0 && c.Kind >= SqlKind.Bit)
            {
                // SQL Server stores '' given for a number as 0 and for a date as 1900-01-01.
                v = c.IsDateKind || c.Kind == SqlKind.Time ? "1900-01-01" : (object)0L;
            }
            if (v is long digits && c.IsDateKind && digits >= 17530101 && digits <= 99991231)
            {
                v = digits.ToString(CultureInfo.InvariantCulture);
            }
            switch (c.Kind)
            {
                case SqlKind.Guid:
                    if (v is byte[] gb && gb.Length == 16) return new Guid(gb);
                    if (v is string gs && Guid.TryParse(gs, out Guid g)) return g;
                    throw new SqlError(8169, "Conversion failed when converting from a character string to uniqueidentifier.");
                case SqlKind.Bit:
                    if (v is long bl) return bl != 0;
                    if (v is double bd) return bd != 0;
                    if (v is string bs)
                    {
                        if (bs.Equals("true", StringComparison.OrdinalIgnoreCase) || bs == "1") return true;
                        if (bs.Equals("false", StringComparison.OrdinalIgnoreCase) || bs == "0") return false;
                    }
                    throw new SqlError(245, "Conversion failed when converting the value '" + v + "' to data type bit.");
                case SqlKind.TinyInt:
                case SqlKind.SmallInt:
                case SqlKind.Int:
                case SqlKind.BigInt:
                    // Every integer kind comes back as a long with no range check here, whereas
                    // SQL Server returns byte, short or int for tinyint, smallint or int and
                    // raises an overflow error for out-of-range values.
                    if (v is long l) return l;
                    if (v is double dd) return (long)Math.Truncate(dd);
                    if (v is string ls && decimal.TryParse(ls, NumberStyles.Float, CultureInfo.InvariantCulture, out decimal lm)) return (long)Math.Truncate(lm);
                    throw new SqlError(245, "Conversion failed when converting the nvarchar value '" + v + "' to data type int.");
                case SqlKind.Decimal:
                    if (v is long ml) return (decimal)ml;
                    if (v is double md) return (decimal)md;
                    if (v is string ms && decimal.TryParse(ms, NumberStyles.Float, CultureInfo.InvariantCulture, out decimal mm)) return mm;
                    throw new SqlError(8114, "Error converting data type nvarchar to numeric.");
                case SqlKind.Float:
                case SqlKind.Real:
                    // Real comes back as a double here, whereas SQL Server returns a real column
                    // as a single-precision float.
                    if (v is double fd) return fd;
                    if (v is long fl) return (double)fl;
                    if (v is string fs && double.TryParse(fs, NumberStyles.Float, CultureInfo.InvariantCulture, out double ff)) return ff;
                    throw new SqlError(8114, "Error converting data type nvarchar to float.");
                case SqlKind.Date:
                case SqlKind.DateTime:
                case SqlKind.DateTime2:
                    if (v is string ds && TryParseDate(ds, out DateTime dt)) return c.Kind == SqlKind.Date ? dt.Date : dt;
                    throw new SqlError(241, "Conversion failed when converting date and/or time from character string.");
                case SqlKind.Time:
                    if (v is string ts)
                    {
                        if (TimeSpan.TryParse(ts, CultureInfo.InvariantCulture, out TimeSpan t)) return t;
                        if (TryParseDate(ts, out DateTime tdt)) return tdt.TimeOfDay;
                    }
                    throw new SqlError(241, "Conversion failed when converting date and/or time from character string.");
                case SqlKind.VarBinary:
                    return v is byte[] ? v : Encoding.UTF8.GetBytes(Convert.ToString(v, CultureInfo.InvariantCulture));
                default:
                    if (v is double sd) return sd.ToString("R", CultureInfo.InvariantCulture);
                    if (v is byte[] sb) return Encoding.UTF8.GetString(sb);
                    return Convert.ToString(v, CultureInfo.InvariantCulture);
            }
        }

        /// <summary>The SQL Server type for a column whose SQLite values carry no declared type.</summary>
        public static SqlType FromValues(List<object[]> rows, int ordinal)
        {
            SqlType t = null;
            bool text = false;
            foreach (var row in rows)
            {
                switch (row[ordinal])
                {
                    case long l:
                        t = SqlType.Higher(t, new SqlType(l > int.MaxValue || l < int.MinValue ? SqlKind.BigInt : SqlKind.Int));
                        break;
                    case double _:
                        t = SqlType.Higher(t, new SqlType(SqlKind.Float));
                        break;
                    case string _:
                        text = true;
                        break;
                    case byte[] _:
                        return new SqlType(SqlKind.VarBinary);
                }
            }
            if (text) return new SqlType(SqlKind.NVarChar);
            return t ?? new SqlType(SqlKind.Int);
        }
    }

    /// <summary>
    /// The comparisons SQL Server makes under its default case-insensitive collation, registered as
    /// SQLite collations: CI for text (accent-sensitive), CIAI (accent-insensitive), GUID for
    /// uniqueidentifier text, DT for date/time text (a date alone means midnight).
    /// </summary>
    static class Collations
    {
        const string Accented = "ÀÁÂÃÄÅÇÈÉÊËÌÍÎÏÑÒÓÔÕÖÙÚÛÜÝàáâãäåçèéêëìíîïñòóôõöùúûüýÿ";
        const string Plain = "AAAAAACEEEEIIIINOOOOOUUUUYaaaaaaceeeeiiiinooooouuuuyy";

        static string Fold(string s, bool accents)
        {
            var sb = new StringBuilder(s.Length);
            foreach (char ch in s)
            {
                char c = ch;
                if (accents)
                {
                    int i = Accented.IndexOf(c);
                    if (i >= 0) c = Plain[i];
                }
                sb.Append(char.ToUpperInvariant(c));
            }
            return sb.ToString().TrimEnd(' ');
        }

        public static int CaseInsensitive(string a, string b)
        {
            // Folded text is compared by code point, so punctuation and letters outside the accent
            // table sort differently from SQL Server's linguistic collation order.
            int r = string.CompareOrdinal(Fold(a, true), Fold(b, true));
            return r != 0 ? r : string.CompareOrdinal(Fold(a, false), Fold(b, false));
        }

        public static int AccentInsensitive(string a, string b) => string.CompareOrdinal(Fold(a, true), Fold(b, true));

        /// <summary>Equal whatever the case or braces; ordered the way SQL Server orders uniqueidentifier values.</summary>
        public static int Guid(string a, string b)
        {
            if (System.Guid.TryParse(a, out System.Guid ga) && System.Guid.TryParse(b, out System.Guid gb))
            {
                return new System.Data.SqlTypes.SqlGuid(ga).CompareTo(new System.Data.SqlTypes.SqlGuid(gb));
            }
            return string.Compare(a.Trim('{', '}', ' '), b.Trim('{', '}', ' '), StringComparison.OrdinalIgnoreCase);
        }

        public static int Date(string a, string b) => string.CompareOrdinal(NormalDate(a), NormalDate(b));

        /// <summary>"yyyy-MM-dd[ HH:mm[:ss[.f]]]" (or with T) as "yyyy-MM-dd HH:mm:ss.fffffff"; other text unchanged.</summary>
        static string NormalDate(string s)
        {
            if (s.Length < 10 || s[4] != '-' || s[7] != '-') return s;
            var sb = new StringBuilder(27);
            sb.Append(s, 0, 10).Append(' ');
            string time = s.Length > 11 ? s.Substring(11).Trim() : "";
            string[] hms = time.Split(':');
            sb.Append(hms.Length > 0 && hms[0].Length > 0 ? hms[0].PadLeft(2, '0') : "00").Append(':');
            sb.Append(hms.Length > 1 ? hms[1].PadLeft(2, '0') : "00").Append(':');
            string sec = hms.Length > 2 ? hms[2] : "00";
            int dot = sec.IndexOf('.');
            string whole = dot < 0 ? sec : sec.Substring(0, dot);
            string frac = dot < 0 ? "" : sec.Substring(dot + 1);
            sb.Append(whole.PadLeft(2, '0')).Append('.').Append(frac.PadRight(7, '0'));
            return sb.ToString();
        }
    }
}
