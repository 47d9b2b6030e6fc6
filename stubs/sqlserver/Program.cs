// Stand-in for Microsoft SQL Server: a small server that speaks SQL Server's wire protocol
// (TDS 7.4) on 127.0.0.1 to the site's System.Data.SqlClient and hands the work to SQLite.
// It does only what the site's callers use (see Sql.cs for the T-SQL it understands).
// Usage: SqlServer <port> <dataDir> <scriptsDir>
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

static class Program
{
    public static string DataDir, ScriptsDir;

    static int Main(string[] a)
    {
        if (a.Length < 3) { Console.Error.WriteLine("usage: SqlServer <port> <dataDir> <scriptsDir>"); return 2; }
        Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
        DataDir = Path.GetFullPath(a[1]); ScriptsDir = Path.GetFullPath(a[2]);
        Directory.CreateDirectory(DataDir);
        var l = new TcpListener(IPAddress.Loopback, int.Parse(a[0]));
        l.Start();
        Console.WriteLine("listening on " + a[0]);
        while (true)
        {
            var c = l.AcceptTcpClient();
            new Thread(() => new Session(c).Run()) { IsBackground = true }.Start();
        }
    }
}

// One client connection: reads TDS messages, answers them.
class Session
{
    static readonly Encoding Gbk = Encoding.GetEncoding(936);
    readonly TcpClient client;
    readonly NetworkStream ns;
    int packetSize = 4096;
    Db db;

    public Session(TcpClient c) { client = c; ns = c.GetStream(); }

    public void Run()
    {
        try
        {
            byte[] m;
            int type;
            while ((m = Read(out type)) != null)
            {
                switch (type)
                {
                    case 0x12: PreLogin(); break;
                    case 0x10: Login(m); break;
                    case 0x01: Batch(m); break;
                    case 0x03: Rpc(m); break;
                    case 0x06: var w = new W(); w.Done(0xFD, 0x20, 0, 0); Send(w); break;
                    default: var e = new W(); e.Error("unsupported TDS message " + type); e.Done(0xFD, 2, 0, 0); Send(e); break;
                }
            }
        }
        catch (IOException) { }
        catch (SocketException) { }
        catch (Exception e) { Console.Error.WriteLine(e); }
        finally { db?.Dispose(); client.Dispose(); }
    }

    byte[] Read(out int type)
    {
        var ms = new MemoryStream();
        var h = new byte[8];
        type = 0;
        while (true)
        {
            if (!Full(h)) return null;
            type = h[0];
            var body = new byte[(h[2] << 8 | h[3]) - 8];
            if (!Full(body)) return null;
            ms.Write(body, 0, body.Length);
            if ((h[1] & 1) != 0) return ms.ToArray();
        }
    }

    bool Full(byte[] b)
    {
        for (int n = 0, r; n < b.Length; n += r)
            if ((r = ns.Read(b, n, b.Length - n)) <= 0) return false;
        return true;
    }

    void Send(W w)
    {
        var d = w.ToArray();
        int max = packetSize - 8, id = 1;
        for (int off = 0; off < d.Length || off == 0; off += max)
        {
            int n = Math.Min(max, d.Length - off);
            var p = new byte[n + 8];
            p[0] = 4; p[1] = (byte)(off + n >= d.Length ? 1 : 0);
            p[2] = (byte)((n + 8) >> 8); p[3] = (byte)(n + 8); p[6] = (byte)id++;
            Buffer.BlockCopy(d, off, p, 8, n);
            ns.Write(p, 0, p.Length);
            if (n == 0) break;
        }
    }

    void PreLogin()
    {
        // options: VERSION, ENCRYPTION (NOT_SUP), INSTOPT, MARS; then terminator and data
        var w = new W();
        // Encryption is given as 2 (not supported), so nothing is encrypted. SQL Server, by
        // contrast, can encrypt the login and the session.
        byte[][] opts = { new byte[] { 11, 0, 0x0B, 0xB8, 0, 0 }, new byte[] { 2 }, new byte[] { 0 }, new byte[] { 0 } };
        byte[] ids = { 0, 1, 2, 4 };
        int off = opts.Length * 5 + 1;
        for (int i = 0; i < opts.Length; i++)
        {
            w.B(ids[i]); w.B((byte)(off >> 8)); w.B((byte)off); w.B(0); w.B((byte)opts[i].Length);
            off += opts[i].Length;
        }
        w.B(0xFF);
        foreach (var o in opts) w.Write(o);
        Send(w);
    }

    void Login(byte[] m)
    {
        // The login's user name and password are never read or checked here, unlike SQL Server.
        int size = BitConverter.ToInt32(m, 8);
        int ib = BitConverter.ToUInt16(m, 68), cch = BitConverter.ToUInt16(m, 70);
        string name = Encoding.Unicode.GetString(m, ib, cch * 2);
        // An empty name, or one with characters other than word characters and "-", opens master.
        // SQL Server would open the named database or refuse the login.
        if (!System.Text.RegularExpressions.Regex.IsMatch(name, @"^[\w\-]+$")) name = "master";
        var w = new W();
        try { db = Db.Open(name); }
        catch (Exception e) { w.Error("cannot open database " + name + ": " + e.Message); w.Done(0xFD, 2, 0, 0); Send(w); return; }
        w.Env(1, name, "master");
        w.B(0xE3); w.U16(1 + 1 + 5 + 1); w.B(7); w.B(5); w.Write(W.Collation); w.B(0);
        var prog = "Microsoft SQL Server";
        w.B(0xAD); w.U16(1 + 4 + 1 + prog.Length * 2 + 4);
        w.B(1); w.Write(new byte[] { 0x74, 0, 0, 4 }); w.BStr(prog); w.Write(new byte[] { 11, 0, 0x0B, 0xB8 });
        int newSize = size >= 512 && size <= 32767 ? size : 4096;
        w.Env(4, newSize.ToString(), packetSize.ToString());
        w.Done(0xFD, 0, 0, 0);
        Send(w);
        packetSize = newSize;
    }

    static int SkipHeaders(byte[] m)
    {
        int n = m.Length >= 4 ? BitConverter.ToInt32(m, 0) : 0;
        return n >= 4 && n <= m.Length ? n : 0;
    }

    void Batch(byte[] m)
    {
        int p = SkipHeaders(m);
        string sql = Encoding.Unicode.GetString(m, p, m.Length - p);
        var res = new List<Result>();
        if (db == null) res.Add(new Result { Error = "not logged in" });
        else db.Batch(sql, res);
        var w = new W();
        for (int i = 0; i < res.Count; i++) w.Result(res[i], 0xFD, i < res.Count - 1);
        if (res.Count == 0) w.Done(0xFD, 0, 0, 0);
        Send(w);
    }

    void Rpc(byte[] m)
    {
        int p = SkipHeaders(m);
        var w = new W();
        while (p < m.Length)
        {
            string name;
            int nl = BitConverter.ToUInt16(m, p); p += 2;
            if (nl == 0xFFFF) { int id = BitConverter.ToUInt16(m, p); p += 2; name = id == 10 ? "sp_executesql" : "#" + id; }
            else { name = Encoding.Unicode.GetString(m, p, nl * 2); p += nl * 2; }
            p += 2; // option flags
            var args = new List<KeyValuePair<string, object>>();
            while (p < m.Length && m[p] != 0xFF && m[p] != 0x80 && m[p] != 0xFE)
            {
                int len = m[p++];
                string pn = Encoding.Unicode.GetString(m, p, len * 2).TrimStart('@').ToLowerInvariant(); p += len * 2;
                p++; // status
                args.Add(new KeyValuePair<string, object>(pn, Value(m, ref p)));
            }
            if (p < m.Length) p++;
            var res = new List<Result>();
            if (db == null) res.Add(new Result { Error = "not logged in" });
            else db.Call(name, args, res);
            bool err = false;
            foreach (var r in res) { w.Result(r, 0xFF, true); err |= r.Error != null; }
            w.B(0x79); w.I32(0);
            w.Done(0xFE, (ushort)((p < m.Length ? 1 : 0) | (err ? 2 : 0)), 0, 0);
        }
        Send(w);
    }

    // Reads one parameter value (TYPE_INFO then value) of the types the site's callers send.
    static object Value(byte[] m, ref int p)
    {
        byte t = m[p++];
        int len;
        switch (t)
        {
            case 0x30: return (long)m[p++];
            case 0x34: p += 2; return (long)BitConverter.ToInt16(m, p - 2);
            case 0x38: p += 4; return (long)BitConverter.ToInt32(m, p - 4);
            case 0x7F: p += 8; return BitConverter.ToInt64(m, p - 8);
            case 0x32: return (long)m[p++];
            case 0x3E: p += 8; return BitConverter.ToDouble(m, p - 8);
            case 0x3B: p += 4; return (double)BitConverter.ToSingle(m, p - 4);
            case 0x3D: p += 8; return Fixed(0x6F, m, p - 8, 8);
            case 0x3A: p += 4; return Fixed(0x6F, m, p - 4, 4);
            case 0x3C: p += 8; return Fixed(0x6E, m, p - 8, 8);
            case 0x7A: p += 4; return Fixed(0x6E, m, p - 4, 4);
            case 0x26: case 0x68: case 0x6D: case 0x6E: case 0x6F:
                p++; len = m[p++]; p += len;
                return len == 0 ? null : Fixed(t, m, p - len, len);
            case 0x6A: case 0x6C:
                {
                    int scale = m[p + 2]; p += 3; len = m[p++];
                    if (len == 0) return null;
                    var mag = new System.Numerics.BigInteger(new ReadOnlySpan<byte>(m, p + 1, len - 1), true);
                    double v = (double)mag / Math.Pow(10, scale);
                    p += len;
                    return m[p - len] == 0 ? -v : v;
                }
            case 0xA7: case 0xAF: case 0xE7: case 0xEF: case 0xA5: case 0xAD:
                {
                    int max = BitConverter.ToUInt16(m, p); p += 2;
                    if (t != 0xA5 && t != 0xAD) p += 5;
                    byte[] b;
                    if (max == 0xFFFF) b = Plp(m, ref p);
                    else { len = BitConverter.ToUInt16(m, p); p += 2; if (len == 0xFFFF) return null; b = Sub(m, p, len); p += len; }
                    return b == null ? null : t == 0xA5 || t == 0xAD ? b : (object)(t >= 0xE7 ? Encoding.Unicode : Gbk).GetString(b);
                }
            case 0x23: case 0x63: case 0x22:
                {
                    p += 4; if (t != 0x22) p += 5;
                    len = BitConverter.ToInt32(m, p); p += 4;
                    if (len < 0) return null;
                    var b = Sub(m, p, len); p += len;
                    return t == 0x22 ? b : (object)(t == 0x63 ? Encoding.Unicode : Gbk).GetString(b);
                }
            default: throw new NotSupportedException("parameter type 0x" + t.ToString("X2"));
        }
    }

    static byte[] Sub(byte[] m, int p, int n) { var b = new byte[n]; Buffer.BlockCopy(m, p, b, 0, n); return b; }

    static byte[] Plp(byte[] m, ref int p)
    {
        ulong total = BitConverter.ToUInt64(m, p); p += 8;
        if (total == ulong.MaxValue) return null;
        var ms = new MemoryStream();
        for (int n; (n = BitConverter.ToInt32(m, p)) != 0; p += n) { p += 4; ms.Write(m, p, n); }
        p += 4;
        return ms.ToArray();
    }

    static object Fixed(byte t, byte[] m, int p, int len)
    {
        switch (t)
        {
            case 0x26: return len == 1 ? m[p] : len == 2 ? BitConverter.ToInt16(m, p) : len == 4 ? BitConverter.ToInt32(m, p) : BitConverter.ToInt64(m, p);
            case 0x68: return (long)(m[p] != 0 ? 1 : 0);
            case 0x6D: return len == 4 ? BitConverter.ToSingle(m, p) : BitConverter.ToDouble(m, p);
            case 0x6E: return (len == 4 ? BitConverter.ToInt32(m, p) : ((long)BitConverter.ToInt32(m, p) << 32 | BitConverter.ToUInt32(m, p + 4))) / 10000.0;
            default:
                return len == 4
                    ? new DateTime(1900, 1, 1).AddDays(BitConverter.ToUInt16(m, p)).AddMinutes(BitConverter.ToUInt16(m, p + 2))
                    : new DateTime(1900, 1, 1).AddDays(BitConverter.ToInt32(m, p)).AddMilliseconds(Math.Round(BitConverter.ToUInt32(m, p + 4) / 0.3));
        }
    }
}

// Response writer: TDS tokens into one message.
class W : MemoryStream
{
    public static readonly byte[] Collation = { 0x04, 0x08, 0xD0, 0x00, 0x00 }; // LCID 2052 (code page 936), CI, sort id 0
    public void B(byte b) => WriteByte(b);
    public void U16(int v) { B((byte)v); B((byte)(v >> 8)); }
    public void I32(int v) => Write(BitConverter.GetBytes(v));
    public void BStr(string s) { B((byte)s.Length); Write(Encoding.Unicode.GetBytes(s)); }
    public void UStr(string s) { U16(s.Length); Write(Encoding.Unicode.GetBytes(s)); }

    public void Env(byte type, string nv, string ov)
    {
        B(0xE3); U16(3 + 2 * (nv.Length + ov.Length)); B(type); BStr(nv); BStr(ov);
    }

    public void Done(byte token, ushort status, ushort cmd, long count)
    {
        B(token); U16(status); U16(cmd); Write(BitConverter.GetBytes(count));
    }

    public void Error(string msg)
    {
        if (msg.Length > 4000) msg = msg.Substring(0, 4000);
        string srv = "sqlserver";
        B(0xAA); U16(4 + 1 + 1 + 2 + msg.Length * 2 + 1 + srv.Length * 2 + 1 + 4);
        // Every error goes out as number 50000, state 1, class 16. SQL Server sends the specific
        // number and severity of each error instead.
        I32(50000); B(1); B(16); UStr(msg); BStr(srv); BStr(""); I32(1);
    }

    // One statement's result: rows or a count, or an error; DONE/DONEINPROC after it.
    public void Result(Result r, byte done, bool more)
    {
        ushort m = (ushort)(more ? 1 : 0);
        if (r.Error != null) { Error(r.Error); Done(done, (ushort)(m | 2), 0, 0); return; }
        if (r.Names == null) { Done(done, (ushort)(m | (r.Count >= 0 ? 0x10 : 0)), r.Cmd, Math.Max(r.Count, 0)); return; }
        B(0x81); U16(r.Names.Length);
        for (int i = 0; i < r.Names.Length; i++)
        {
            I32(0); U16(1);
            switch (r.Kinds[i])
            {
                case 'i': B(0x26); B(4); break;
                case 'l': B(0x26); B(8); break;
                case 's': B(0x26); B(2); break;
                case 't': B(0x26); B(1); break;
                case 'b': B(0x68); B(1); break;
                case 'f': B(0x6D); B(8); break;
                case 'd': B(0x6F); B(8); break;
                // Any kind not listed above, including binary data, is sent as nvarchar(max). SQL
                // Server sends each column's declared type.
                default: B(0xE7); U16(0xFFFF); Write(Collation); break; // nvarchar(max)
            }
            var n = r.Names[i].Length > 128 ? r.Names[i].Substring(0, 128) : r.Names[i];
            BStr(n);
        }
        foreach (var row in r.Rows)
        {
            B(0xD1);
            for (int i = 0; i < row.Length; i++) Val(r.Kinds[i], row[i]);
        }
        Done(done, (ushort)(m | 0x10), 0xC1, r.Rows.Count);
    }

    void Val(char k, object v)
    {
        if (k == 'n')
        {
            if (v == null || v is DBNull) { Write(BitConverter.GetBytes(ulong.MaxValue)); return; }
            var s = v as string ?? (v is byte[] bb ? Encoding.UTF8.GetString(bb) : Convert.ToString(v, CultureInfo.InvariantCulture));
            var b = Encoding.Unicode.GetBytes(s);
            Write(BitConverter.GetBytes((ulong)b.Length));
            if (b.Length > 0) { I32(b.Length); Write(b); }
            I32(0);
            return;
        }
        if (k == 'd')
        {
            var d = Db.ToDate(v);
            if (d == null) { B(0); return; }
            var t = d.Value;
            int days = (t.Date - new DateTime(1900, 1, 1)).Days;
            long ticks = (long)Math.Round(t.TimeOfDay.TotalMilliseconds * 0.3);
            if (ticks >= 300L * 86400) { days++; ticks = 0; }
            B(8); I32(days); I32((int)(uint)ticks);
            return;
        }
        double? x = Db.ToNum(v);
        if (x == null) { B(0); return; }
        switch (k)
        {
            case 'f': B(8); Write(BitConverter.GetBytes(x.Value)); break;
            case 'b': B(1); B((byte)(x.Value != 0 ? 1 : 0)); break;
            case 'l': B(8); Write(BitConverter.GetBytes((long)x.Value)); break;
            case 's': B(2); U16((short)x.Value); break;
            case 't': B(1); B((byte)x.Value); break;
            default: B(4); I32((int)(long)x.Value); break;
        }
    }
}
