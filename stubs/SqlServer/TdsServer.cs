// Stand-in for Microsoft SQL Server: a TDS 7.4 listener on 127.0.0.1 that
// answers System.Data.SqlClient (PRELOGIN without encryption, LOGIN7 with any user, SQL batches, RPC for
// sp_executesql and stored procedures, transaction requests) and runs the SQL on SQLite through Engine.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

namespace SqlServerStandIn
{
    public sealed class TdsServer : IDisposable
    {
        static readonly Encoding Latin;
        static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };
        readonly string file;
        TcpListener listener;

        static TdsServer()
        {
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
            Latin = Encoding.GetEncoding(1252);
        }

        /// <summary>A server over one SQLite database file (created when missing).</summary>
        public TdsServer(string file) { this.file = file; }

        /// <summary>Runs a T-SQL script whose batches are split by lines holding only GO.</summary>
        public void RunScript(string script)
        {
            using (Engine engine = new Engine(file))
            {
                foreach (string batch in Regex.Split(script, @"^\s*GO\s*$", RegexOptions.Multiline | RegexOptions.IgnoreCase))
                {
                    if (batch.Trim().Length == 0) continue;
                    try
                    {
                        engine.RunBatch(batch, new Dictionary<string, Variable>(StringComparer.OrdinalIgnoreCase), new NullSink());
                    }
                    catch (TSqlException e)
                    {
                        throw new TSqlException(e.Message + " In batch: " + batch.Trim());
                    }
                }
            }
        }

        /// <summary>Listens on 127.0.0.1 (port 0: a free one) and returns the port.</summary>
        public int Start(int port)
        {
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            new Thread(Accept) { IsBackground = true }.Start();
            return ((IPEndPoint)listener.LocalEndpoint).Port;
        }

        public void Dispose() => listener?.Stop();

        void Accept()
        {
            while (true)
            {
                TcpClient client;
                try { client = listener.AcceptTcpClient(); }
                catch (Exception) { return; }
                new Thread(() => Serve(client)) { IsBackground = true }.Start();
            }
        }

        sealed class NullSink : IResultSink
        {
            public void Rows(ResultSet rs) { }
            public void Done(ushort command, long? count) { }
        }

        void Serve(TcpClient client)
        {
            using (client)
            using (NetworkStream stream = client.GetStream())
            using (Engine engine = new Engine(file))
            {
                Connection c = new Connection { Stream = stream, Engine = engine };
                try
                {
                    while (c.Next()) { }
                }
                catch (IOException) { }
                catch (ObjectDisposedException) { }
            }
        }

        sealed class Connection
        {
            public NetworkStream Stream;
            public Engine Engine;
            int packetSize = 4096;
            long transaction;
            byte[] m;
            int pos;

            /// <summary>Reads one request and answers it; false when the client has gone.</summary>
            public bool Next()
            {
                MemoryStream message = new MemoryStream();
                byte type = 0;
                byte[] header = new byte[8];
                while (true)
                {
                    if (!Fill(header)) return false;
                    type = header[0];
                    byte[] body = new byte[((header[2] << 8) | header[3]) - 8];
                    if (!Fill(body)) return false;
                    message.Write(body, 0, body.Length);
                    if ((header[1] & 0x01) != 0) break;
                }
                m = message.ToArray();
                pos = 0;
                Writer w = new Writer();
                switch (type)
                {
                    case 0x12: Prelogin(w); break;
                    case 0x10: Login(w); break;
                    case 0x01: Batch(w); break;
                    case 0x03: Rpc(w); break;
                    case 0x0E: TransactionRequest(w); break;
                    // Any other packet type ends the connection here, including an attention
                    // (cancel) packet, whereas SQL Server answers an attention by cancelling the
                    // running request and acknowledging it.
                    default: return false;
                }
                Send(0x04, w.ToArray());
                return true;
            }

            bool Fill(byte[] buffer)
            {
                int read = 0;
                while (read < buffer.Length)
                {
                    int n = Stream.Read(buffer, read, buffer.Length - read);
                    if (n == 0) return false;
                    read += n;
                }
                return true;
            }

            void Send(byte type, byte[] payload)
            {
                int chunk = packetSize - 8, offset = 0;
                byte id = 1;
                do
                {
                    int n = Math.Min(chunk, payload.Length - offset);
                    bool last = offset + n >= payload.Length;
                    byte[] packet = new byte[n + 8];
                    packet[0] = type;
                    packet[1] = (byte)(last ? 0x01 : 0x00);
                    packet[2] = (byte)((n + 8) >> 8);
                    packet[3] = (byte)(n + 8);
                    // The SPID bytes (4 and 5) and the window byte stay zero in every packet here,
                    // while SQL Server puts the session id into the header.
                    packet[6] = id++;
                    Array.Copy(payload, offset, packet, 8, n);
                    Stream.Write(packet, 0, packet.Length);
                    offset += n;
                } while (offset < payload.Length);
            }

            void Prelogin(Writer w)
            {
                byte[][] options =
                {
                    new byte[] { 0x0F, 0x00, 0x07, 0xD0, 0x00, 0x00 }, // VERSION
                    new byte[] { 0x02 },                                 // ENCRYPTION: not supported
                    new byte[] { 0x00 },                                 // INSTOPT
                    new byte[] { 0x00, 0x00, 0x00, 0x00 },               // THREADID
                    new byte[] { 0x00 },                                 // MARS off
                };
                int offset = options.Length * 5 + 1;
                for (int i = 0; i < options.Length; i++)
                {
                    w.Byte((byte)i);
                    w.UShortBE(offset);
                    w.UShortBE(options[i].Length);
                    offset += options[i].Length;
                }
                w.Byte(0xFF);
                foreach (byte[] o in options) w.Bytes(o);
            }

            void Login(Writer w)
            {
                packetSize = Math.Max(512, Math.Min(32767, BitConverter.ToInt32(m, 8)));
                int ib = BitConverter.ToUInt16(m, 68), cch = BitConverter.ToUInt16(m, 70);
                string database = cch > 0 ? Encoding.Unicode.GetString(m, ib, cch * 2) : "master";
                // The database named in LOGIN7 is only echoed back in the ENVCHANGE and is never
                // checked, so a database that does not exist still logs in here, unlike SQL
                // Server, which fails the login; every connection uses the same SQLite file.
                w.EnvChange(1, Writer.BVarChar(database), Writer.BVarChar("master"));
                w.EnvChange(7, Writer.BVarByte(Collation), Writer.BVarByte(new byte[0]));
                w.EnvChange(4, Writer.BVarChar(packetSize.ToString(CultureInfo.InvariantCulture)), Writer.BVarChar("4096"));
                string program = "Microsoft SQL Server";
                w.Byte(0xAD);
                w.UShort(1 + 4 + 1 + program.Length * 2 + 4);
                w.Byte(0x01);
                w.Bytes(new byte[] { 0x74, 0x00, 0x00, 0x04 });
                w.Bytes(Writer.BVarChar(program));
                w.Bytes(new byte[] { 0x0F, 0x00, 0x07, 0xD0 });
                w.Done(0xFD, 0, 0, 0);
            }

            void SkipAllHeaders()
            {
                // The ALL_HEADERS block, with its transaction descriptor, is skipped unread. Each
                // connection's Engine holds at most one transaction, whereas SQL Server uses the
                // descriptor to bind a request to a transaction.
                pos = BitConverter.ToInt32(m, 0);
            }

            void Batch(Writer w)
            {
                SkipAllHeaders();
                string sql = Encoding.Unicode.GetString(m, pos, m.Length - pos);
                Sink sink = new Sink(w, 0xFD);
                try
                {
                    Engine.RunBatch(sql, new Dictionary<string, Variable>(StringComparer.OrdinalIgnoreCase), sink);
                    w.Done(0xFD, 0, 0, 0);
                }
                catch (Exception e) when (IsSqlError(e))
                {
                    w.Error(e.Message);
                    w.Done(0xFD, 0x0002, 0, 0);
                }
            }

            sealed class Param
            {
                public string Name;
                public bool Output;
                public int TypeStart, TypeEnd;
                public byte Type;
                public int MaxLen, Scale;
                public object Value;
            }

            void Rpc(Writer w)
            {
                SkipAllHeaders();
                int nameLength = U16();
                string proc;
                if (nameLength == 0xFFFF)
                {
                    int id = U16();
                    // Only procedure id 10 is known here. Any other id throws IOException, which
                    // Serve swallows and then closes the connection, whereas SQL Server runs
                    // sp_prepare, sp_execute and the other special procedures by id.
                    if (id != 10) throw new IOException("unsupported RPC procedure id " + id);
                    proc = "sp_executesql";
                }
                else
                {
                    proc = Encoding.Unicode.GetString(m, pos, nameLength * 2);
                    pos += nameLength * 2;
                }
                U16();
                List<Param> ps = new List<Param>();
                Sink sink = new Sink(w, 0xFF);
                try
                {
                    while (pos < m.Length && m[pos] != 0x80 && m[pos] != 0xFF)
                    {
                        Param p = new Param();
                        int n = m[pos++];
                        p.Name = Encoding.Unicode.GetString(m, pos, n * 2);
                        pos += n * 2;
                        p.Output = (m[pos++] & 0x01) != 0;
                        ReadTypeInfo(p);
                        p.Value = ReadValue(p);
                        ps.Add(p);
                    }
                    Dictionary<string, object> result;
                    if (proc.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase))
                    {
                        Dictionary<string, string> declared = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                        if (ps.Count > 1)
                        {
                            foreach (string d in Regex.Split((string)ps[1].Value ?? "", @",(?![^(]*\))"))
                            {
                                Match dm = Regex.Match(d.Trim(), @"^(@\w+)\s+(\S+)");
                                if (dm.Success) declared[dm.Groups[1].Value] = dm.Groups[2].Value;
                            }
                        }
                        Dictionary<string, Variable> vars = new Dictionary<string, Variable>(StringComparer.OrdinalIgnoreCase);
                        foreach (Param p in ps.Skip(2))
                        {
                            string type = declared.TryGetValue(p.Name, out string t) ? t : "";
                            vars[p.Name] = new Variable { Type = type, Value = Engine.Coerce(type, p.Value) };
                        }
                        Engine.RunBatch((string)ps[0].Value, vars, sink);
                        result = vars.ToDictionary(v => v.Key, v => v.Value.Value, StringComparer.OrdinalIgnoreCase);
                    }
                    else
                    {
                        result = Engine.RunProc(proc, ps.Select(p => (p.Name, p.Value)).ToList(), sink);
                    }
                    w.Byte(0x79);
                    // The RETURNSTATUS token always carries 0 here, while SQL Server sends the
                    // value of the procedure's RETURN statement.
                    w.Int(0);
                    for (int i = 0; i < ps.Count; i++)
                    {
                        Param p = ps[i];
                        if (!p.Output) continue;
                        w.Byte(0xAC);
                        w.UShort(i);
                        w.Bytes(Writer.BVarChar(p.Name));
                        w.Byte(0x01);
                        w.Int(0);
                        w.UShort(0);
                        w.Bytes(m.Skip(p.TypeStart).Take(p.TypeEnd - p.TypeStart).ToArray());
                        WriteValue(w, p, result.TryGetValue(p.Name, out object v) ? v : null);
                    }
                    w.Done(0xFE, 0, 0, 0);
                }
                catch (Exception e) when (IsSqlError(e))
                {
                    w.Error(e.Message);
                    w.Done(0xFE, 0x0002, 0, 0);
                }
            }

            void TransactionRequest(Writer w)
            {
                SkipAllHeaders();
                int request = U16();
                byte[] descriptor = BitConverter.GetBytes(transaction);
                try
                {
                    switch (request)
                    {
                        case 5:
                            // Any isolation level and transaction name in the begin request are
                            // ignored here, whereas SQL Server applies the isolation level to the
                            // new transaction.
                            Engine.Begin();
                            descriptor = BitConverter.GetBytes(++transaction);
                            w.EnvChange(8, Writer.BVarByte(descriptor), Writer.BVarByte(new byte[0]));
                            break;
                        case 7:
                            Engine.Commit();
                            w.EnvChange(9, Writer.BVarByte(new byte[0]), Writer.BVarByte(descriptor));
                            break;
                        case 8:
                            Engine.Rollback();
                            w.EnvChange(10, Writer.BVarByte(new byte[0]), Writer.BVarByte(descriptor));
                            break;
                        default:
                            // Request types other than 5, 7 and 8 come back as an error here, for
                            // example save and promote. SQL Server accepts them.
                            throw new TSqlException("Unsupported transaction request " + request + ".");
                    }
                    w.Done(0xFD, 0, 0, 0);
                }
                catch (Exception e) when (IsSqlError(e))
                {
                    w.Error(e.Message);
                    w.Done(0xFD, 0x0002, 0, 0);
                }
            }

            /// <summary>Errors that go back to the client as a SQL error: the SQL's own, and values that do not convert.</summary>
            static bool IsSqlError(Exception e) => e is TSqlException || e is FormatException || e is InvalidCastException || e is OverflowException;

            int U16()
            {
                int v = BitConverter.ToUInt16(m, pos);
                pos += 2;
                return v;
            }

            void ReadTypeInfo(Param p)
            {
                p.TypeStart = pos;
                p.Type = m[pos++];
                switch (p.Type)
                {
                    case 0x26: case 0x68: case 0x6D:
                        p.MaxLen = m[pos++];
                        break;
                    case 0x2A:
                        p.Scale = m[pos++];
                        break;
                    case 0xE7: case 0xA7:
                        p.MaxLen = U16();
                        pos += 5;
                        break;
                    case 0x63:
                        pos += 4 + 5;
                        break;
                    default:
                        throw new TSqlException("Unsupported parameter type 0x" + p.Type.ToString("X2") + ".");
                }
                p.TypeEnd = pos;
            }

            byte[] ReadBytes(int n)
            {
                byte[] b = new byte[n];
                Array.Copy(m, pos, b, 0, n);
                pos += n;
                return b;
            }

            object ReadValue(Param p)
            {
                if (p.Type == 0xE7 || p.Type == 0xA7)
                {
                    byte[] data;
                    if (p.MaxLen == 0xFFFF)
                    {
                        ulong total = BitConverter.ToUInt64(m, pos);
                        pos += 8;
                        if (total == ulong.MaxValue) return null;
                        MemoryStream plp = new MemoryStream();
                        for (int n = BitConverter.ToInt32(m, pos); ; n = BitConverter.ToInt32(m, pos))
                        {
                            pos += 4;
                            if (n == 0) break;
                            plp.Write(m, pos, n);
                            pos += n;
                        }
                        data = plp.ToArray();
                    }
                    else
                    {
                        int n = U16();
                        if (n == 0xFFFF) return null;
                        data = ReadBytes(n);
                    }
                    return (p.Type == 0xE7 ? Encoding.Unicode : Latin).GetString(data);
                }
                if (p.Type == 0x63)
                {
                    int n = BitConverter.ToInt32(m, pos);
                    pos += 4;
                    return n < 0 ? null : Encoding.Unicode.GetString(ReadBytes(n));
                }
                int len = m[pos++];
                if (len == 0) return null;
                byte[] v = ReadBytes(len);
                switch (p.Type)
                {
                    case 0x26:
                        return len == 4 ? BitConverter.ToInt32(v, 0) : BitConverter.ToInt64(v, 0);
                    case 0x68:
                        return v[0] != 0 ? 1L : 0L;
                    case 0x6D:
                        return BitConverter.ToDouble(v, 0);
                    case 0x2A:
                        long units = 0;
                        for (int i = len - 4; i >= 0; i--) units = (units << 8) | v[i];
                        int days = v[len - 3] | (v[len - 2] << 8) | (v[len - 1] << 16);
                        return new DateTime(1, 1, 1).AddDays(days).AddTicks((long)(units * Math.Pow(10, 7 - p.Scale)));
                }
                return null;
            }

            /// <summary>An output parameter's value, as the varchar or nvarchar the client sent it as.</summary>
            void WriteValue(Writer w, Param p, object value)
            {
                // Output parameters of any type other than varchar or nvarchar fail here with a
                // SQL error, whereas SQL Server returns output values of every parameter type.
                if (p.Type != 0xE7 && p.Type != 0xA7) throw new TSqlException("Unsupported output parameter type.");
                if (value == null) { w.UShort(0xFFFF); return; }
                byte[] data = (p.Type == 0xE7 ? Encoding.Unicode : Latin).GetBytes(Convert.ToString(value, CultureInfo.InvariantCulture));
                w.UShort(data.Length);
                w.Bytes(data);
            }
        }

        /// <summary>Writes the tokens of one statement's results: ROWs under COLMETADATA, then DONE or DONEINPROC.</summary>
        sealed class Sink : IResultSink
        {
            readonly Writer w;
            readonly byte doneToken;

            public Sink(Writer w, byte doneToken) { this.w = w; this.doneToken = doneToken; }

            public void Rows(ResultSet rs)
            {
                w.Byte(0x81);
                w.UShort(rs.Names.Length);
                for (int i = 0; i < rs.Names.Length; i++)
                {
                    w.Int(0);
                    // Every column is reported here with user type 0 and as nullable, and every
                    // non-numeric, non-date column becomes nvarchar(max). SQL Server instead
                    // reports each column's real nullability, declared type and length.
                    w.UShort(0x0001);
                    switch (rs.Types[i])
                    {
                        case ColType.Int: w.Bytes(new byte[] { 0x26, 4 }); break;
                        case ColType.BigInt: w.Bytes(new byte[] { 0x26, 8 }); break;
                        case ColType.Bit: w.Bytes(new byte[] { 0x68, 1 }); break;
                        case ColType.Float: w.Bytes(new byte[] { 0x6D, 8 }); break;
                        case ColType.DateTime: w.Bytes(new byte[] { 0x6F, 8 }); break;
                        default: w.Bytes(new byte[] { 0xE7, 0xFF, 0xFF }); w.Bytes(Collation); break;
                    }
                    string name = rs.Names[i] ?? "";
                    w.Bytes(Writer.BVarChar(name.Length > 128 ? name.Substring(0, 128) : name));
                }
                foreach (object[] row in rs.Rows)
                {
                    w.Byte(0xD1);
                    for (int i = 0; i < row.Length; i++) w.Value(rs.Types[i], row[i]);
                }
            }

            public void Done(ushort command, long? count)
            {
                w.Done(doneToken, (ushort)(0x0001 | (count.HasValue ? 0x0010 : 0)), command, count ?? 0);
            }
        }

        sealed class Writer
        {
            readonly MemoryStream s = new MemoryStream();

            public byte[] ToArray() => s.ToArray();
            public void Byte(byte b) => s.WriteByte(b);
            public void Bytes(byte[] b) => s.Write(b, 0, b.Length);
            public void UShort(int v) => Bytes(BitConverter.GetBytes((ushort)v));
            public void UShortBE(int v) { Byte((byte)(v >> 8)); Byte((byte)v); }
            public void Int(int v) => Bytes(BitConverter.GetBytes(v));

            public static byte[] BVarChar(string v) => new[] { (byte)v.Length }.Concat(Encoding.Unicode.GetBytes(v)).ToArray();
            public static byte[] BVarByte(byte[] v) => new[] { (byte)v.Length }.Concat(v).ToArray();

            public void EnvChange(byte type, byte[] newValue, byte[] oldValue)
            {
                Byte(0xE3);
                UShort(1 + newValue.Length + oldValue.Length);
                Byte(type);
                Bytes(newValue);
                Bytes(oldValue);
            }

            public void Done(byte token, ushort status, ushort command, long count)
            {
                Byte(token);
                UShort(status);
                UShort(command);
                Bytes(BitConverter.GetBytes(count));
            }

            public void Error(string message)
            {
                Byte(0xAA);
                UShort(4 + 1 + 1 + 2 + message.Length * 2 + 1 + 1 + 4);
                Int(50000);
                Byte(1);
                Byte(16);
                UShort(message.Length);
                Bytes(Encoding.Unicode.GetBytes(message));
                Byte(0);
                Byte(0);
                Int(1);
            }

            public void Value(ColType type, object value)
            {
                if (value is DBNull) value = null;
                if (value == null)
                {
                    // A null is length 0 for the fixed-size types and the PLP null marker for nvarchar(max).
                    if (type == ColType.NVarChar) Bytes(BitConverter.GetBytes(ulong.MaxValue)); else Byte(0);
                    return;
                }
                switch (type)
                {
                    case ColType.Int:
                        Byte(4);
                        Int(Convert.ToInt32(value, CultureInfo.InvariantCulture));
                        return;
                    case ColType.BigInt:
                        Byte(8);
                        Bytes(BitConverter.GetBytes(Convert.ToInt64(value, CultureInfo.InvariantCulture)));
                        return;
                    case ColType.Bit:
                        Byte(1);
                        Byte((byte)(Convert.ToInt64(value, CultureInfo.InvariantCulture) != 0 ? 1 : 0));
                        return;
                    case ColType.Float:
                        Byte(8);
                        Bytes(BitConverter.GetBytes(Convert.ToDouble(value, CultureInfo.InvariantCulture)));
                        return;
                    case ColType.DateTime:
                        DateTime d = value is DateTime dt ? dt : DateTime.Parse((string)value, CultureInfo.InvariantCulture);
                        int days = (d.Date - new DateTime(1900, 1, 1)).Days;
                        long ticks = (long)Math.Round(d.TimeOfDay.Ticks / (TimeSpan.TicksPerSecond / 300.0));
                        if (ticks >= 25920000) { days++; ticks = 0; }
                        Byte(8);
                        Int(days);
                        Bytes(BitConverter.GetBytes((uint)ticks));
                        return;
                    default:
                        string str = value is double f ? f.ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(value, CultureInfo.InvariantCulture);
                        byte[] data = Encoding.Unicode.GetBytes(str);
                        Bytes(BitConverter.GetBytes((ulong)data.Length));
                        if (data.Length > 0) { Int(data.Length); Bytes(data); }
                        Int(0);
                        return;
                }
            }
        }
    }
}
