// Stand-in for Microsoft SQL Server: the TDS side. One TdsSession serves one client connection
// (System.Data.SqlClient as Mono ships it): PRELOGIN without encryption, LOGIN7 with a SQL login,
// SQL batches, RPC sp_executesql with typed parameters, and attention. Results are written as
// COLMETADATA/ROW/DONE tokens typed like SQL Server's own.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Numerics;
using System.Text;

namespace SqlServerStandIn
{
    sealed class TdsSession
    {
        const byte TokColMetadata = 0x81, TokRow = 0xD1, TokDone = 0xFD, TokDoneProc = 0xFE, TokDoneInProc = 0xFF;
        const byte TokError = 0xAA, TokEnvChange = 0xE3, TokLoginAck = 0xAD, TokReturnStatus = 0x79;
        static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };

        readonly TcpClient client;
        readonly Stream stream;
        readonly Database db;
        readonly int spid;
        int packetSize = 4096;
        uint tdsVersion = 0x74000004;
        string database = "master";

        public TdsSession(TcpClient client, Database db, int spid)
        {
            this.client = client;
            this.db = db;
            this.spid = spid;
            stream = client.GetStream();
        }

        public void Run()
        {
            try
            {
                while (true)
                {
                    byte type;
                    byte[] payload = ReadMessage(out type);
                    if (payload == null)
                    {
                        break;
                    }
                    switch (type)
                    {
                        case 0x12: Prelogin(); break;
                        case 0x10: Login(payload); break;
                        case 0x01: Batch(payload); break;
                        case 0x03: Rpc(payload); break;
                        case 0x06: Send(Done(TokDone, 0x20, 0, 0)); break;
                        // Any other request type gets error 50000 in this stub and the session
                        // goes on, while SQL Server serves further types, such as transaction
                        // manager requests.
                        default: SendError(TokDone, 50000, "Request type " + type + " is not supported by the SQL Server stand-in."); break;
                    }
                }
            }
            catch (IOException)
            {
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine("session " + spid + ": " + ex);
            }
            finally
            {
                client.Close();
            }
        }

        byte[] ReadMessage(out byte type)
        {
            type = 0;
            var body = new MemoryStream();
            var header = new byte[8];
            while (true)
            {
                if (!ReadExact(header, 8))
                {
                    return null;
                }
                type = header[0];
                int length = (header[2] << 8) | header[3];
                var part = new byte[length - 8];
                if (!ReadExact(part, part.Length))
                {
                    return null;
                }
                body.Write(part, 0, part.Length);
                if ((header[1] & 0x01) != 0)
                {
                    return body.ToArray();
                }
            }
        }

        bool ReadExact(byte[] buffer, int count)
        {
            int read = 0;
            while (read < count)
            {
                int n = stream.Read(buffer, read, count - read);
                if (n <= 0)
                {
                    return false;
                }
                read += n;
            }
            return true;
        }

        void Send(byte[] payload, byte type = 0x04)
        {
            int max = packetSize - 8;
            int offset = 0;
            byte id = 1;
            do
            {
                int n = Math.Min(max, payload.Length - offset);
                bool last = offset + n >= payload.Length;
                var packet = new byte[n + 8];
                packet[0] = type;
                packet[1] = (byte)(last ? 1 : 0);
                packet[2] = (byte)((n + 8) >> 8);
                packet[3] = (byte)(n + 8);
                packet[4] = (byte)(spid >> 8);
                packet[5] = (byte)spid;
                packet[6] = id++;
                Buffer.BlockCopy(payload, offset, packet, 8, n);
                stream.Write(packet, 0, packet.Length);
                offset += n;
            }
            while (offset < payload.Length);
            stream.Flush();
        }

        void Prelogin()
        {
            // VERSION, ENCRYPTION (not supported, so no TLS at all), INSTOPT, MARS (off).
            var w = new TdsWriter();
            byte[][] data = { new byte[] { 15, 0, 0x07, 0xD0, 0, 0 }, new byte[] { 2 }, new byte[] { 0 }, new byte[] { 0 } };
            byte[] ids = { 0, 1, 2, 4 };
            int offset = ids.Length * 5 + 1;
            for (int i = 0; i < ids.Length; i++)
            {
                w.Byte(ids[i]);
                w.UShortBE(offset);
                w.UShortBE(data[i].Length);
                offset += data[i].Length;
            }
            w.Byte(0xFF);
            foreach (var d in data)
            {
                w.Bytes(d);
            }
            Send(w.ToArray());
        }

        /// <summary>
        /// Login in this stub always succeeds: the password is never read and the catalog is not
        /// checked, unlike SQL Server, which rejects a bad SQL login (error 18456) or a database
        /// that does not exist (error 4060).
        /// </summary>
        void Login(byte[] p)
        {
            uint clientVersion = BitConverter.ToUInt32(p, 4);
            if (clientVersion == 0x72090002 || clientVersion == 0x730A0003 || clientVersion == 0x730B0003 || clientVersion == 0x74000004)
            {
                tdsVersion = clientVersion;
            }
            int requested = (int)BitConverter.ToUInt32(p, 8);
            packetSize = requested >= 512 && requested <= 32767 ? requested : 4096;
            string user = LoginString(p, 40);
            string catalog = LoginString(p, 68);
            if (!string.IsNullOrEmpty(catalog))
            {
                database = catalog;
                db.Register(catalog);
            }
            var w = new TdsWriter();
            // Only database, collation and packet size changes are sent, with no language change
            // or info messages, while SQL Server also sends those at login.
            EnvChange(w, 1, database, "master");
            w.Byte(TokEnvChange);
            w.UShort(3 + Collation.Length);
            w.Byte(7);
            w.Byte((byte)Collation.Length);
            w.Bytes(Collation);
            w.Byte(0);
            EnvChange(w, 4, packetSize.ToString(), "4096");
            var ack = new TdsWriter();
            ack.Byte(1);
            ack.Byte((byte)(tdsVersion >> 24));
            ack.Byte((byte)(tdsVersion >> 16));
            ack.Byte((byte)(tdsVersion >> 8));
            ack.Byte((byte)tdsVersion);
            ack.BVarChar("Microsoft SQL Server");
            ack.Bytes(new byte[] { 15, 0, 0x07, 0xD0 });
            byte[] ackBytes = ack.ToArray();
            w.Byte(TokLoginAck);
            w.UShort(ackBytes.Length);
            w.Bytes(ackBytes);
            w.Bytes(Done(TokDone, 0, 0, 0));
            Send(w.ToArray());
            if (Database.Trace)
            {
                Console.WriteLine("session " + spid + ": login " + user + " to " + database);
            }
        }

        static string LoginString(byte[] p, int at)
        {
            int offset = BitConverter.ToUInt16(p, at);
            int chars = BitConverter.ToUInt16(p, at + 2);
            return chars == 0 ? string.Empty : Encoding.Unicode.GetString(p, offset, chars * 2);
        }

        static void EnvChange(TdsWriter w, byte type, string newValue, string oldValue)
        {
            w.Byte(TokEnvChange);
            w.UShort(1 + 1 + newValue.Length * 2 + 1 + oldValue.Length * 2);
            w.Byte(type);
            w.BVarChar(newValue);
            w.BVarChar(oldValue);
        }

        int SkipAllHeaders(byte[] p)
        {
            return tdsVersion >= 0x72000000 && p.Length >= 4 ? (int)BitConverter.ToUInt32(p, 0) : 0;
        }

        void Batch(byte[] p)
        {
            int start = SkipAllHeaders(p);
            string sql = Encoding.Unicode.GetString(p, start, p.Length - start);
            var results = db.Execute(sql, new Dictionary<string, SqlValue>(StringComparer.OrdinalIgnoreCase), database);
            Send(Respond(results, false));
        }

        void Rpc(byte[] p)
        {
            var r = new TdsReader(p, SkipAllHeaders(p));
            int nameLength = r.UShort();
            string proc;
            if (nameLength == 0xFFFF)
            {
                int id = r.UShort();
                proc = id == 10 ? "sp_executesql" : "proc#" + id;
            }
            else
            {
                proc = r.Ucs2(nameLength);
            }
            r.UShort();
            var args = new List<KeyValuePair<string, SqlValue>>();
            while (!r.AtEnd && r.Peek() != 0xFF && r.Peek() != 0x80)
            {
                string name = r.Ucs2(r.Byte());
                // The parameter status byte is skipped, so output parameters are never sent back,
                // unlike SQL Server, which returns their values after the call.
                r.Byte();
                args.Add(new KeyValuePair<string, SqlValue>(name, r.TypedValue()));
            }
            // Only sp_executesql can be called here; any other procedure name or id gets error
            // 2812, while SQL Server runs the stored procedures it has.
            if (!proc.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase) || args.Count == 0)
            {
                SendError(TokDoneProc, 2812, "Could not find stored procedure '" + proc + "'.");
                return;
            }
            var parameters = new Dictionary<string, SqlValue>(StringComparer.OrdinalIgnoreCase);
            // The second argument, the parameter declaration list, is ignored, so values keep the
            // types they arrived with. SQL Server converts each value to its declared type.
            for (int i = 2; i < args.Count; i++)
            {
                parameters[args[i].Key.TrimStart('@')] = args[i].Value;
            }
            var results = db.Execute(Convert.ToString(args[0].Value.Value), parameters, database);
            Send(Respond(results, true));
        }

        void SendError(byte doneToken, int number, string message)
        {
            var w = new TdsWriter();
            Error(w, number, message);
            w.Bytes(Done(doneToken, 0x02, 0, 0));
            Send(w.ToArray());
        }

        byte[] Respond(List<StatementResult> results, bool rpc)
        {
            var w = new TdsWriter();
            bool failed = false;
            for (int i = 0; i < results.Count; i++)
            {
                var res = results[i];
                if (res.ChangedDatabase != null)
                {
                    EnvChange(w, 1, res.ChangedDatabase, database);
                    database = res.ChangedDatabase;
                }
                if (res.Error != null)
                {
                    Error(w, res.ErrorNumber, res.Error);
                    failed = true;
                    // The first failing statement ends the whole response here, while SQL Server
                    // often goes on with the rest of a batch after a statement-level error of
                    // severity 16.
                    break;
                }
                if (res.Columns != null)
                {
                    WriteResultSet(w, res);
                }
                ushort status = (ushort)((res.Count >= 0 ? 0x10 : 0) | (i < results.Count - 1 || rpc ? 0x01 : 0));
                w.Bytes(Done(rpc ? TokDoneInProc : TokDone, status, res.Command, Math.Max(res.Count, 0)));
            }
            if (rpc)
            {
                w.Byte(TokReturnStatus);
                w.Int(failed ? -6 : 0);
                w.Bytes(Done(TokDoneProc, (ushort)(failed ? 0x02 : 0), 0, 0));
            }
            else if (failed || results.Count == 0)
            {
                w.Bytes(Done(TokDone, (ushort)(failed ? 0x02 : 0), 0, 0));
            }
            return w.ToArray();
        }

        void Error(TdsWriter w, int number, string message)
        {
            var e = new TdsWriter();
            e.Int(number);
            e.Byte(1);
            e.Byte(16);
            e.UsVarChar(message);
            e.BVarChar("SqlServerStandIn");
            e.BVarChar(string.Empty);
            e.Int(1);
            byte[] body = e.ToArray();
            w.Byte(TokError);
            w.UShort(body.Length);
            w.Bytes(body);
        }

        byte[] Done(byte token, ushort status, ushort command, long count)
        {
            var w = new TdsWriter();
            w.Byte(token);
            w.UShort(status);
            w.UShort(command);
            if (tdsVersion >= 0x72000000)
            {
                w.Long(count);
            }
            else
            {
                w.Int((int)count);
            }
            return w.ToArray();
        }

        void WriteResultSet(TdsWriter w, StatementResult res)
        {
            var cols = res.Columns;
            bool katmai = tdsVersion >= 0x730A0000;
            w.Byte(TokColMetadata);
            w.UShort(cols.Count);
            foreach (var c in cols)
            {
                // For clients older than TDS 7.3, this stub sends date and datetime2 as datetime,
                // whereas SQL Server sends date, time and datetime2 all as nvarchar.
                if (!katmai && (c.Kind == SqlKind.Date || c.Kind == SqlKind.DateTime2 || c.Kind == SqlKind.Time))
                {
                    c.Kind = c.Kind == SqlKind.Time ? SqlKind.NVarChar : SqlKind.DateTime;
                }
                // The max type is chosen from the lengths of the values in this result set, not
                // from the column's declared type as in SQL Server. So the same column can come
                // back as nvarchar(4000) or as nvarchar(max).
                if (c.Kind == SqlKind.NVarChar || c.Kind == SqlKind.VarBinary)
                {
                    foreach (var row in res.Rows)
                    {
                        object v = row[c.Ordinal];
                        if ((v is string s && s.Length > 4000) || (v is byte[] b && b.Length > 8000))
                        {
                            c.Plp = true;
                            break;
                        }
                    }
                }
                if (tdsVersion >= 0x72000000)
                {
                    w.Int(0);
                }
                else
                {
                    w.UShort(0);
                }
                // Every column is flagged nullable, and user type is always 0, whereas SQL Server
                // reports each column's real nullability.
                w.UShort(0x0001);
                switch (c.Kind)
                {
                    case SqlKind.Guid: w.Byte(0x24); w.Byte(16); break;
                    case SqlKind.Bit: w.Byte(0x68); w.Byte(1); break;
                    case SqlKind.TinyInt: w.Byte(0x26); w.Byte(1); break;
                    case SqlKind.SmallInt: w.Byte(0x26); w.Byte(2); break;
                    case SqlKind.Int: w.Byte(0x26); w.Byte(4); break;
                    case SqlKind.BigInt: w.Byte(0x26); w.Byte(8); break;
                    case SqlKind.DateTime: w.Byte(0x6F); w.Byte(8); break;
                    case SqlKind.Date: w.Byte(0x28); break;
                    case SqlKind.DateTime2: w.Byte(0x2A); w.Byte(7); break;
                    case SqlKind.Time: w.Byte(0x29); w.Byte(7); break;
                    // Decimal columns always use the 17-byte length in this stub, while SQL Server
                    // sizes them by precision (5, 9, 13 or 17).
                    case SqlKind.Decimal: w.Byte(0x6A); w.Byte(17); w.Byte(c.Precision); w.Byte(c.Scale); break;
                    case SqlKind.Float: w.Byte(0x6D); w.Byte(8); break;
                    case SqlKind.Real: w.Byte(0x6D); w.Byte(4); break;
                    case SqlKind.VarBinary: w.Byte(0xA5); w.UShort(c.Plp ? 0xFFFF : 8000); break;
                    default: w.Byte(0xE7); w.UShort(c.Plp ? 0xFFFF : 8000); w.Bytes(Collation); break;
                }
                w.BVarChar(c.Name);
            }
            foreach (var row in res.Rows)
            {
                w.Byte(TokRow);
                foreach (var c in cols)
                {
                    WriteValue(w, c, row[c.Ordinal]);
                }
            }
        }

        static void WriteValue(TdsWriter w, ResultColumn c, object v)
        {
            switch (c.Kind)
            {
                case SqlKind.NVarChar:
                case SqlKind.VarBinary:
                    byte[] data = v == null ? null : v is byte[] b ? b : Encoding.Unicode.GetBytes((string)v);
                    if (c.Plp)
                    {
                        if (data == null)
                        {
                            w.Long(-1);
                            return;
                        }
                        w.Long(data.Length);
                        if (data.Length > 0)
                        {
                            w.Int(data.Length);
                            w.Bytes(data);
                        }
                        w.Int(0);
                    }
                    else if (data == null)
                    {
                        w.UShort(0xFFFF);
                    }
                    else
                    {
                        w.UShort(data.Length);
                        w.Bytes(data);
                    }
                    return;
            }
            if (v == null)
            {
                w.Byte(0);
                return;
            }
            switch (c.Kind)
            {
                case SqlKind.Guid: w.Byte(16); w.Bytes(((Guid)v).ToByteArray()); break;
                case SqlKind.Bit: w.Byte(1); w.Byte((byte)((bool)v ? 1 : 0)); break;
                case SqlKind.TinyInt: w.Byte(1); w.Byte((byte)(long)v); break;
                case SqlKind.SmallInt: w.Byte(2); w.UShort((ushort)(short)(long)v); break;
                case SqlKind.Int: w.Byte(4); w.Int((int)(long)v); break;
                case SqlKind.BigInt: w.Byte(8); w.Long((long)v); break;
                case SqlKind.Float: w.Byte(8); w.Bytes(BitConverter.GetBytes((double)v)); break;
                case SqlKind.Real: w.Byte(4); w.Bytes(BitConverter.GetBytes((float)(double)v)); break;
                case SqlKind.DateTime:
                {
                    var d = (DateTime)v;
                    int days = (d.Date - new DateTime(1900, 1, 1)).Days;
                    long ticks300 = (long)Math.Round(d.TimeOfDay.Ticks * 300.0 / TimeSpan.TicksPerSecond);
                    if (ticks300 >= 25920000L)
                    {
                        ticks300 = 25919999L;
                    }
                    w.Byte(8);
                    w.Int(days);
                    w.Int((int)ticks300);
                    break;
                }
                case SqlKind.Date:
                    w.Byte(3);
                    WriteDays(w, (DateTime)v);
                    break;
                case SqlKind.DateTime2:
                {
                    var d = (DateTime)v;
                    w.Byte(8);
                    WriteTicks5(w, d.TimeOfDay.Ticks);
                    WriteDays(w, d);
                    break;
                }
                case SqlKind.Time:
                    w.Byte(5);
                    WriteTicks5(w, ((TimeSpan)v).Ticks);
                    break;
                case SqlKind.Decimal:
                {
                    decimal m = Math.Round((decimal)v, c.Scale, MidpointRounding.AwayFromZero) + new decimal(0, 0, 0, false, c.Scale);
                    int[] bits = decimal.GetBits(m);
                    w.Byte(17);
                    w.Byte((byte)(m < 0 ? 0 : 1));
                    w.Int(bits[0]);
                    w.Int(bits[1]);
                    w.Int(bits[2]);
                    w.Int(0);
                    break;
                }
            }
        }

        static void WriteDays(TdsWriter w, DateTime d)
        {
            int days = (int)(d.Date.Ticks / TimeSpan.TicksPerDay);
            w.Byte((byte)days);
            w.Byte((byte)(days >> 8));
            w.Byte((byte)(days >> 16));
        }

        static void WriteTicks5(TdsWriter w, long ticks)
        {
            for (int i = 0; i < 5; i++)
            {
                w.Byte((byte)(ticks >> (8 * i)));
            }
        }
    }

    sealed class TdsWriter
    {
        readonly MemoryStream m = new MemoryStream();
        public void Byte(byte b) => m.WriteByte(b);
        public void Bytes(byte[] b) => m.Write(b, 0, b.Length);
        public void UShort(int v) { m.WriteByte((byte)v); m.WriteByte((byte)(v >> 8)); }
        public void UShortBE(int v) { m.WriteByte((byte)(v >> 8)); m.WriteByte((byte)v); }
        public void Int(int v) => Bytes(BitConverter.GetBytes(v));
        public void Long(long v) => Bytes(BitConverter.GetBytes(v));
        public void BVarChar(string s) { Byte((byte)s.Length); Bytes(Encoding.Unicode.GetBytes(s)); }
        public void UsVarChar(string s) { UShort(s.Length); Bytes(Encoding.Unicode.GetBytes(s)); }
        public byte[] ToArray() => m.ToArray();
    }

    /// <summary>Reads the typed parameters of an RPC request (TYPE_INFO followed by the value).</summary>
    sealed class TdsReader
    {
        readonly byte[] p;
        int pos;

        public TdsReader(byte[] p, int pos)
        {
            this.p = p;
            this.pos = pos;
        }

        public bool AtEnd => pos >= p.Length;
        public byte Peek() => p[pos];
        public byte Byte() => p[pos++];
        public int UShort() { int v = BitConverter.ToUInt16(p, pos); pos += 2; return v; }
        public int Int() { int v = BitConverter.ToInt32(p, pos); pos += 4; return v; }
        public byte[] Take(int n) { var b = new byte[n]; Buffer.BlockCopy(p, pos, b, 0, n); pos += n; return b; }
        public string Ucs2(int chars) { string s = Encoding.Unicode.GetString(p, pos, chars * 2); pos += chars * 2; return s; }

        public SqlValue TypedValue()
        {
            byte type = Byte();
            switch (type)
            {
                case 0x1F: return new SqlValue(null, SqlKind.Int);
                case 0x30: return new SqlValue((long)Byte(), SqlKind.TinyInt);
                case 0x32: return new SqlValue(Byte() != 0, SqlKind.Bit);
                case 0x34: return new SqlValue((long)BitConverter.ToInt16(Take(2), 0), SqlKind.SmallInt);
                case 0x38: return new SqlValue((long)Int(), SqlKind.Int);
                case 0x7F: return new SqlValue(BitConverter.ToInt64(Take(8), 0), SqlKind.BigInt);
                case 0x3B: return new SqlValue((double)BitConverter.ToSingle(Take(4), 0), SqlKind.Float);
                case 0x3E: return new SqlValue(BitConverter.ToDouble(Take(8), 0), SqlKind.Float);
                case 0x3D: return new SqlValue(DateTimeOf(Take(8)), SqlKind.DateTime);
                case 0x3A: return new SqlValue(DateTimeOf(Take(4)), SqlKind.DateTime);
                case 0x3C: return new SqlValue(MoneyOf(Take(8)), SqlKind.Decimal);
                case 0x7A: return new SqlValue(MoneyOf(Take(4)), SqlKind.Decimal);
                case 0x26:
                {
                    Byte();
                    int n = Byte();
                    byte[] b = Take(n);
                    if (n == 0) return new SqlValue(null, SqlKind.Int);
                    long v = n == 1 ? b[0] : n == 2 ? BitConverter.ToInt16(b, 0) : n == 4 ? BitConverter.ToInt32(b, 0) : BitConverter.ToInt64(b, 0);
                    return new SqlValue(v, n == 8 ? SqlKind.BigInt : SqlKind.Int);
                }
                case 0x68:
                {
                    Byte();
                    int n = Byte();
                    return new SqlValue(n == 0 ? null : (object)(Byte() != 0), SqlKind.Bit);
                }
                case 0x24:
                {
                    Byte();
                    int n = Byte();
                    return new SqlValue(n == 0 ? null : (object)new Guid(Take(16)), SqlKind.Guid);
                }
                case 0x6D:
                {
                    Byte();
                    int n = Byte();
                    byte[] b = Take(n);
                    return new SqlValue(n == 0 ? null : n == 4 ? (double)BitConverter.ToSingle(b, 0) : (object)BitConverter.ToDouble(b, 0), SqlKind.Float);
                }
                case 0x6E:
                {
                    Byte();
                    int n = Byte();
                    return new SqlValue(n == 0 ? null : (object)MoneyOf(Take(n)), SqlKind.Decimal);
                }
                case 0x6F:
                {
                    Byte();
                    int n = Byte();
                    return new SqlValue(n == 0 ? null : (object)DateTimeOf(Take(n)), SqlKind.DateTime);
                }
                case 0x6A:
                case 0x6C:
                {
                    Byte();
                    Byte();
                    byte scale = Byte();
                    int n = Byte();
                    if (n == 0) return new SqlValue(null, SqlKind.Decimal);
                    bool positive = Byte() == 1;
                    byte[] b = Take(n - 1);
                    var big = new BigInteger(b, isUnsigned: true);
                    decimal d = (decimal)big / (decimal)BigInteger.Pow(10, scale);
                    return new SqlValue(positive ? d : -d, SqlKind.Decimal);
                }
                case 0x28:
                {
                    int n = Byte();
                    return new SqlValue(n == 0 ? null : (object)new DateTime(Days(Take(3)) * TimeSpan.TicksPerDay), SqlKind.DateTime);
                }
                case 0x29:
                {
                    byte scale = Byte();
                    int n = Byte();
                    return new SqlValue(n == 0 ? null : (object)new TimeSpan(Ticks(Take(n), scale)), SqlKind.Time);
                }
                case 0x2A:
                case 0x2B:
                {
                    byte scale = Byte();
                    int n = Byte();
                    if (n == 0) return new SqlValue(null, SqlKind.DateTime);
                    int timeLength = scale <= 2 ? 3 : scale <= 4 ? 4 : 5;
                    long ticks = Ticks(Take(timeLength), scale);
                    long days = Days(Take(3));
                    var d = new DateTime(days * TimeSpan.TicksPerDay + ticks);
                    // The datetimeoffset offset is folded into a plain DateTime and the offset
                    // itself is dropped, while SQL Server keeps it as a datetimeoffset value.
                    if (type == 0x2B)
                    {
                        int offset = BitConverter.ToInt16(Take(2), 0);
                        d = d.AddMinutes(offset);
                    }
                    return new SqlValue(d, SqlKind.DateTime);
                }
                case 0xE7:
                case 0xEF:
                case 0xA7:
                case 0xAF:
                case 0xA5:
                case 0xAD:
                {
                    int max = UShort();
                    bool unicode = type == 0xE7 || type == 0xEF;
                    bool binary = type == 0xA5 || type == 0xAD;
                    // The five collation bytes are skipped, and non-Unicode text is always decoded
                    // as Windows-1252, while SQL Server decodes it with the collation that was
                    // sent.
                    if (!binary) Take(5);
                    byte[] data;
                    if (max == 0xFFFF)
                    {
                        data = Plp();
                    }
                    else
                    {
                        int n = UShort();
                        data = n == 0xFFFF ? null : Take(n);
                    }
                    return Bytes(data, unicode, binary);
                }
                case 0x63:
                case 0x23:
                case 0x22:
                {
                    Int();
                    if (type != 0x22) Take(5);
                    int n = Int();
                    byte[] data = n == -1 ? null : Take(n);
                    return Bytes(data, type == 0x63, type == 0x22);
                }
                default:
                    // The exception ends the whole session, since Run catches it and closes the
                    // connection. SQL Server accepts these types, and for a bad parameter it
                    // answers with an error token and keeps the connection.
                    throw new NotSupportedException("parameter type 0x" + type.ToString("X2") + " is not supported by the SQL Server stand-in");
            }
        }

        static readonly Encoding Windows1252 = CodePagesEncodingProvider.Instance.GetEncoding(1252);

        static SqlValue Bytes(byte[] data, bool unicode, bool binary)
        {
            if (binary) return new SqlValue(data, SqlKind.VarBinary);
            if (data == null) return new SqlValue(null, SqlKind.NVarChar);
            return new SqlValue(unicode ? Encoding.Unicode.GetString(data) : Windows1252.GetString(data), SqlKind.NVarChar);
        }

        byte[] Plp()
        {
            long total = BitConverter.ToInt64(Take(8), 0);
            if (total == -1) return null;
            var m = new MemoryStream();
            while (true)
            {
                int n = Int();
                if (n == 0) break;
                m.Write(p, pos, n);
                pos += n;
            }
            return m.ToArray();
        }

        static long Days(byte[] b) => b[0] | (b[1] << 8) | (b[2] << 16);

        static long Ticks(byte[] b, byte scale)
        {
            long v = 0;
            for (int i = b.Length - 1; i >= 0; i--) v = (v << 8) | b[i];
            for (int i = scale; i < 7; i++) v *= 10;
            return v;
        }

        static DateTime DateTimeOf(byte[] b)
        {
            if (b.Length == 4)
            {
                return new DateTime(1900, 1, 1).AddDays(BitConverter.ToUInt16(b, 0)).AddMinutes(BitConverter.ToUInt16(b, 2));
            }
            int days = BitConverter.ToInt32(b, 0);
            uint ticks300 = BitConverter.ToUInt32(b, 4);
            return new DateTime(1900, 1, 1).AddDays(days).AddTicks((long)Math.Round(ticks300 * (double)TimeSpan.TicksPerSecond / 300.0 / 10000.0) * 10000);
        }

        static decimal MoneyOf(byte[] b)
        {
            long v = b.Length == 4 ? BitConverter.ToInt32(b, 0) : ((long)BitConverter.ToInt32(b, 0) << 32) | BitConverter.ToUInt32(b, 4);
            return v / 10000m;
        }
    }
}
