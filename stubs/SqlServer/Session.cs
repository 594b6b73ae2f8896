// 代替 SQL Server（stands in for SQL Server）：一个客户端连接上的 TDS 7.4 会话（MS-TDS）。
// PRELOGIN（不加密）、LOGIN7（任何登录都接受）、SQL 批、RPC（sp_executesql）、事务管理请求、attention；
// 结果集以 COLMETADATA/ROW/DONE 返回，出错以 ERROR + 带错误位的 DONE 返回。
using System.Globalization;
using System.Numerics;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

class Session
{
    // Chinese_PRC_CI_AS：LCID 0x0804，不分大小写/假名/全半角
    static readonly byte[] Collation = { 0x04, 0x08, 0xD0, 0x00, 0x00 };
    readonly Stream net;
    readonly SqliteConnection db;
    int packetSize = 4096, loginPacketSize = 4096;
    long tranId;
    bool failed;
    string lastError;
    BinaryWriter w = new BinaryWriter(new MemoryStream());

    public Session(Stream net, SqliteConnection db)
    {
        this.net = net;
        this.db = db;
    }

    public void Run()
    {
        try
        {
            while (true)
            {
                byte type, status;
                byte[] data = ReadMessage(out type, out status);
                if (data == null) return;
                if ((status & 0x18) != 0) Rollback(); // 连接池复用时的重置：回滚未完成的事务
                var buffer = new MemoryStream();
                w = new BinaryWriter(buffer, Encoding.Unicode);
                switch (type)
                {
                    case 18: PreLogin(); break;
                    case 16: Login(data); break;
                    case 1: Batch(data); break;
                    case 3: Rpc(data); break;
                    case 14: Transaction(data); break;
                    // Attention is only acknowledged. Each request has finished before the next
                    // message is read, so nothing is cancelled, unlike SQL Server, which stops the
                    // running request.
                    case 6: Done(0xFD, 0x20, 0, 0); break; // attention：确认取消
                    default: Error("unsupported TDS packet type " + type); Done(0xFD, 2, 0, 0); break;
                }
                Send(buffer.ToArray());
                if (type == 16) packetSize = loginPacketSize;
            }
        }
        catch (IOException) { }
        finally
        {
            Rollback();
            db.Dispose();
        }
    }

    // 建库脚本的一批：返回错误信息，没有错误返回 null
    public string RunScript(string batch)
    {
        w = new BinaryWriter(new MemoryStream(), Encoding.Unicode);
        Execute(batch, new List<KeyValuePair<string, object>>(), false);
        return failed ? lastError : null;
    }

    byte[] ReadMessage(out byte type, out byte status)
    {
        var msg = new MemoryStream();
        var header = new byte[8];
        type = status = 0;
        do
        {
            int n = net.Read(header, 0, 8);
            if (n == 0) return null;
            net.ReadExactly(header, n, 8 - n);
            if (msg.Length == 0) { type = header[0]; status = header[1]; }
            var body = new byte[(header[2] << 8 | header[3]) - 8];
            net.ReadExactly(body);
            msg.Write(body);
        } while ((header[1] & 1) == 0);
        return msg.ToArray();
    }

    void Send(byte[] payload)
    {
        int off = 0;
        byte id = 1;
        do
        {
            int n = Math.Min(packetSize - 8, payload.Length - off);
            var packet = new byte[n + 8];
            packet[0] = 4;
            packet[1] = (byte)(off + n >= payload.Length ? 1 : 0);
            packet[2] = (byte)((n + 8) >> 8);
            packet[3] = (byte)(n + 8);
            packet[5] = 51;
            packet[6] = id++;
            Array.Copy(payload, off, packet, 8, n);
            net.Write(packet);
            off += n;
        } while (off < payload.Length);
    }

    void PreLogin()
    {
        // 选项表：VERSION、ENCRYPTION（2 = ENCRYPT_NOT_SUP，整个会话明文）、INSTOPT、MARS，然后是数据
        byte[] options = { 0, 0, 21, 0, 6, 1, 0, 27, 0, 1, 2, 0, 28, 0, 1, 4, 0, 29, 0, 1, 0xFF };
        w.Write(options);
        w.Write(new byte[] { 10, 0, 0x06, 0x40, 0, 0, 2, 0, 0 });
    }

    /// <summary>
    /// Any login and password are accepted, and the requested database name is only echoed in the
    /// ENVCHANGE, so every name reaches the same SQLite file. SQL Server authenticates the login
    /// and rejects an unknown database.
    /// </summary>
    void Login(byte[] data)
    {
        int size = BitConverter.ToInt32(data, 8);
        if (size >= 512 && size <= 32767) loginPacketSize = size;
        int dbOffset = BitConverter.ToUInt16(data, 68), dbLength = BitConverter.ToUInt16(data, 70);
        string database = dbLength > 0 ? Encoding.Unicode.GetString(data, dbOffset, dbLength * 2) : "master";
        EnvString(1, database, "master");
        EnvBytes(7, Collation, new byte[0]);
        // LOGINACK：SQL_TSQL，TDS 7.4，版本 10.0.1600（SQL Server 2008，LINQ to SQL 选用 2008 提供程序）
        string name = "Microsoft SQL Server";
        w.Write((byte)0xAD);
        w.Write((ushort)(1 + 4 + 1 + name.Length * 2 + 4));
        w.Write((byte)1);
        w.Write(new byte[] { 0x74, 0, 0, 4 });
        BVarChar(name);
        w.Write(new byte[] { 10, 0, 0x06, 0x40 });
        EnvString(4, loginPacketSize.ToString(), "4096");
        Done(0xFD, 0, 0, 0);
    }

    void Batch(byte[] data)
    {
        int headers = BitConverter.ToInt32(data, 0);
        Execute(Encoding.Unicode.GetString(data, headers, data.Length - headers), new List<KeyValuePair<string, object>>(), false);
    }

    void Rpc(byte[] data)
    {
        var r = new BinaryReader(new MemoryStream(data), Encoding.Unicode);
        r.BaseStream.Position = r.ReadInt32();
        int nameLength = r.ReadUInt16();
        string proc = nameLength == 0xFFFF ? (r.ReadUInt16() == 10 ? "sp_executesql" : "") : new string(r.ReadChars(nameLength));
        r.ReadUInt16(); // option flags
        var args = new List<KeyValuePair<string, object>>();
        while (r.BaseStream.Position < data.Length && data[r.BaseStream.Position] < 0x80)
        {
            string name = new string(r.ReadChars(r.ReadByte()));
            // Status flags, including the output-parameter bit, are ignored and no RETURNVALUE
            // token is written, so output parameters never come back, unlike with SQL Server.
            r.ReadByte(); // status flags
            args.Add(new KeyValuePair<string, object>(name.ToLowerInvariant(), Values.Read(r)));
        }
        if (!proc.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase) || args.Count == 0)
        {
            Error("Could not find stored procedure '" + proc + "'.");
            Done(0xFE, 2, 0, 0);
            return;
        }
        // The second argument, the parameter declaration list, is skipped. Values are therefore
        // bound as decoded rather than converted to their declared types, as SQL Server does.
        Execute((string)args[0].Value, args.Skip(2).ToList(), true);
    }

    // 事务管理请求：5 开始、7 提交、8 回滚；ENVCHANGE 带回 8 字节的事务描述符
    void Transaction(byte[] data)
    {
        // Only begin, commit and rollback are handled. The isolation level sent with a begin
        // request is not read, since BEGIN IMMEDIATE is always used, and other requests such as
        // save points return an error.
        int request = BitConverter.ToUInt16(data, BitConverter.ToInt32(data, 0));
        try
        {
            if (request == 5)
            {
                Exec("BEGIN IMMEDIATE");
                EnvBytes(8, BitConverter.GetBytes(++tranId), new byte[0]);
            }
            else if (request == 7 || request == 8)
            {
                Exec(request == 7 ? "COMMIT" : "ROLLBACK");
                EnvBytes((byte)(request == 7 ? 9 : 10), new byte[0], BitConverter.GetBytes(tranId));
            }
            else throw new NotSupportedException("unsupported transaction request " + request);
            Done(0xFD, 0, 0, 0);
        }
        catch (Exception e)
        {
            Error(e.Message);
            Done(0xFD, 2, 0, 0);
        }
    }

    void Rollback()
    {
        if (SQLitePCL.raw.sqlite3_get_autocommit(db.Handle) == 0) Exec("ROLLBACK");
    }

    void Exec(string sql)
    {
        using (var cmd = db.CreateCommand())
        {
            cmd.CommandText = sql;
            cmd.ExecuteNonQuery();
        }
    }

    // 执行一批语句：每条语句一个结果（DONE 或 DONEINPROC），出错就停下
    void Execute(string batch, List<KeyValuePair<string, object>> args, bool rpc)
    {
        byte done = (byte)(rpc ? 0xFF : 0xFD);
        failed = false;
        try
        {
            foreach (string sql in TSql.Statements(batch))
                Statement(sql, args, done);
        }
        catch (Exception e)
        {
            failed = true;
            lastError = e.Message;
            Error(e.Message);
        }
        if (rpc)
        {
            w.Write((byte)0x79); // RETURNSTATUS 0
            w.Write(0);
            Done(0xFE, (ushort)(failed ? 2 : 0), 0, 0);
        }
        else Done(0xFD, (ushort)(failed ? 2 : 0), 0, 0);
    }

    void Statement(string sql, List<KeyValuePair<string, object>> args, byte done)
    {
        using (var cmd = db.CreateCommand())
        {
            cmd.CommandText = sql;
            foreach (var a in args) cmd.Parameters.AddWithValue(a.Key, a.Value ?? DBNull.Value);
            var rows = new List<object[]>();
            int fieldCount;
            var types = new List<string>();
            var names = new List<string>();
            int changes;
            using (var r = cmd.ExecuteReader())
            {
                fieldCount = r.FieldCount;
                for (int i = 0; i < fieldCount; i++)
                {
                    names.Add(r.GetName(i));
                    types.Add(r.GetDataTypeName(i));
                }
                while (r.Read())
                {
                    var row = new object[fieldCount];
                    r.GetValues(row);
                    rows.Add(row);
                }
                r.Close();
                changes = r.RecordsAffected;
            }
            string verb = sql.TrimStart().Split(' ', '\r', '\n', '\t')[0].ToLowerInvariant();
            if (fieldCount > 0)
            {
                var cols = new List<Column>();
                for (int i = 0; i < fieldCount; i++) cols.Add(Column.For(names[i], types[i], rows, i));
                ColMetadata(cols);
                foreach (object[] row in rows)
                {
                    w.Write((byte)0xD1);
                    for (int i = 0; i < fieldCount; i++) cols[i].WriteValue(w, row[i]);
                }
                Done(done, 0x11, 0xC1, rows.Count);
            }
            else if (verb == "insert" || verb == "update" || verb == "delete")
                Done(done, 0x11, (ushort)(verb == "insert" ? 0xC3 : verb == "delete" ? 0xC4 : 0xC5), Math.Max(changes, 0));
            else Done(done, 0x01, 0, 0);
        }
    }

    void ColMetadata(List<Column> cols)
    {
        w.Write((byte)0x81);
        w.Write((ushort)cols.Count);
        foreach (Column c in cols)
        {
            w.Write(0);          // UserType
            w.Write((ushort)1);  // Flags: nullable
            switch (c.Kind)
            {
                case 'i': w.Write((byte)0x26); w.Write((byte)c.Size); break;
                case 'b': w.Write((byte)0x68); w.Write((byte)1); break;
                // Decimals always declare the 17-byte maximum length, whereas SQL Server picks 5,
                // 9, 13 or 17 bytes from the precision.
                case 'd': w.Write((byte)0x6A); w.Write((byte)17); w.Write(c.Precision); w.Write(c.Scale); break;
                case 't': w.Write((byte)0x6F); w.Write((byte)8); break;
                case 'f': w.Write((byte)0x6D); w.Write((byte)c.Size); break;
                case 'g': w.Write((byte)0x24); w.Write((byte)16); break;
                case 'x': w.Write((byte)0xA5); w.Write((ushort)0xFFFF); break;
                // Every other declared type, including varchar, char and text, is sent as
                // nvarchar(max), so clients see Unicode strings of unlimited length instead of the
                // declared type.
                default: w.Write((byte)0xE7); w.Write((ushort)0xFFFF); w.Write(Collation); break; // nvarchar(max)
            }
            BVarChar(c.Name.Length > 128 ? c.Name.Substring(0, 128) : c.Name);
        }
    }

    void Done(byte token, ushort status, ushort command, long count)
    {
        w.Write(token);
        w.Write(status);
        w.Write(command);
        w.Write(count);
    }

    void Error(string message)
    {
        string server = "SqlServer";
        w.Write((byte)0xAA);
        w.Write((ushort)(4 + 1 + 1 + 2 + message.Length * 2 + 1 + server.Length * 2 + 1 + 4));
        w.Write(50000);     // Number
        w.Write((byte)1);   // State
        w.Write((byte)16);  // Class
        w.Write((ushort)message.Length);
        w.Write(Encoding.Unicode.GetBytes(message));
        BVarChar(server);
        BVarChar("");
        w.Write(1);         // LineNumber
    }

    void EnvString(byte type, string newValue, string oldValue)
    {
        w.Write((byte)0xE3);
        w.Write((ushort)(3 + (newValue.Length + oldValue.Length) * 2));
        w.Write(type);
        BVarChar(newValue);
        BVarChar(oldValue);
    }

    void EnvBytes(byte type, byte[] newValue, byte[] oldValue)
    {
        w.Write((byte)0xE3);
        w.Write((ushort)(3 + newValue.Length + oldValue.Length));
        w.Write(type);
        w.Write((byte)newValue.Length);
        w.Write(newValue);
        w.Write((byte)oldValue.Length);
        w.Write(oldValue);
    }

    void BVarChar(string s)
    {
        w.Write((byte)s.Length);
        w.Write(Encoding.Unicode.GetBytes(s));
    }
}

// 结果集的一列：按声明类型（没有声明类型时按值）选 TDS 类型
class Column
{
    public string Name;
    public char Kind;   // i 整数 b bit d decimal t datetime f float g uniqueidentifier s nvarchar(max) x varbinary(max)
    public int Size;
    public byte Precision, Scale;

    public static Column For(string name, string declared, List<object[]> rows, int i)
    {
        var c = new Column { Name = name, Kind = 's' };
        string d = declared.ToLowerInvariant();
        // Metadata here depends on this result's values, unlike SQL Server. An INTEGER column,
        // identity columns included, is int while every value fits and bigint once one falls
        // outside int range. With no non-null values, it is sent as nvarchar(max).
        if (declared == "INTEGER" || declared == "REAL" || declared == "TEXT" || declared == "BLOB" || d == "")
        {
            // 表达式列：SQLite 只给出值的类型，按所有行的值决定
            var vals = rows.Select(r => r[i]).Where(v => !(v is DBNull)).ToList();
            if (vals.Count > 0 && vals.All(v => v is string && Regex.IsMatch((string)v, @"^\d{4}-\d\d-\d\d \d\d:\d\d:\d\d\.\d{3}$")))
                c.Kind = 't'; // getdate()、max(日期列) 之类
            else if (vals.Count == 0 || vals.Any(v => v is string)) c.Kind = 's';
            else if (vals.Any(v => v is byte[])) c.Kind = 'x';
            else if (vals.Any(v => v is double)) { c.Kind = 'f'; c.Size = 8; }
            else { c.Kind = 'i'; c.Size = vals.All(v => (long)v >= int.MinValue && (long)v <= int.MaxValue) ? 4 : 8; }
        }
        else if (d.StartsWith("decimal") || d.StartsWith("numeric") || d.Contains("money"))
        {
            string[] ps = d.Split('_');
            c.Kind = 'd';
            c.Precision = (byte)(ps.Length == 3 ? int.Parse(ps[1]) : d.Contains("money") ? 19 : 18);
            c.Scale = (byte)(ps.Length == 3 ? int.Parse(ps[2]) : d.Contains("money") ? 4 : 0);
        }
        else if (d.Contains("int")) { c.Kind = 'i'; c.Size = d.Contains("big") ? 8 : d.Contains("small") ? 2 : d.Contains("tiny") ? 1 : 4; }
        else if (d == "bit") c.Kind = 'b';
        else if (d.Contains("date") || d.Contains("time")) c.Kind = 't';
        else if (d.Contains("float") || d.Contains("double")) { c.Kind = 'f'; c.Size = 8; }
        else if (d == "real") { c.Kind = 'f'; c.Size = 4; }
        else if (d == "uniqueidentifier") c.Kind = 'g';
        else if (d.Contains("binary") || d == "image") c.Kind = 'x';
        return c;
    }

    public void WriteValue(BinaryWriter w, object v)
    {
        CultureInfo inv = CultureInfo.InvariantCulture;
        if (v is DBNull)
        {
            if (Kind == 's' || Kind == 'x') w.Write(ulong.MaxValue); // PLP NULL
            else w.Write((byte)0);
            return;
        }
        switch (Kind)
        {
            case 'i':
                long n = Convert.ToInt64(v, inv);
                w.Write((byte)Size);
                if (Size == 1) w.Write((byte)n);
                else if (Size == 2) w.Write((short)n);
                else if (Size == 4) w.Write(checked((int)n));
                else w.Write(n);
                break;
            case 'b':
                w.Write((byte)1);
                w.Write((byte)(Convert.ToDouble(v, inv) != 0 ? 1 : 0));
                break;
            case 'f':
                w.Write((byte)Size);
                if (Size == 4) w.Write((float)Convert.ToDouble(v, inv));
                else w.Write(Convert.ToDouble(v, inv));
                break;
            case 'd':
                decimal m = Math.Round(Convert.ToDecimal(v, inv), Scale, MidpointRounding.AwayFromZero);
                byte[] digits = new BigInteger(Math.Abs(m) * (decimal)Math.Pow(10, Scale)).ToByteArray();
                w.Write((byte)17);
                w.Write((byte)(m < 0 ? 0 : 1));
                w.Write(digits, 0, Math.Min(digits.Length, 16));
                w.Write(new byte[16 - Math.Min(digits.Length, 16)]);
                break;
            case 't':
                DateTime t = Values.ParseDate(v);
                long ticks = (long)Math.Round(t.TimeOfDay.Ticks * 300.0 / TimeSpan.TicksPerSecond);
                w.Write((byte)8);
                w.Write((t.Date - new DateTime(1900, 1, 1)).Days + (int)(ticks / 25920000));
                w.Write((uint)(ticks % 25920000));
                break;
            case 'g':
                w.Write((byte)16);
                w.Write((v is byte[] ? new Guid((byte[])v) : Guid.Parse(v.ToString())).ToByteArray());
                break;
            default:
                byte[] b = v is byte[] ? (byte[])v : Kind == 'x' ? Encoding.UTF8.GetBytes(Convert.ToString(v, inv)) : Encoding.Unicode.GetBytes(Convert.ToString(v, inv));
                w.Write((ulong)b.Length); // PLP：总长度，一个块，结束符
                if (b.Length > 0) { w.Write(b.Length); w.Write(b); }
                w.Write(0);
                break;
        }
    }
}

// RPC 参数（TYPE_INFO + 值）-> SQLite 参数值；日期时间统一存成 'yyyy-MM-dd HH:mm:ss.fff' 文本
static class Values
{
    public static string FormatDate(DateTime d)
    {
        // 先对齐到 datetime 的 1/300 秒精度，读回、再作为参数发来时文本不变
        double ms = Math.Round(Math.Round(d.TimeOfDay.Ticks / 10000.0 * 0.3) / 0.3);
        return d.Date.AddMilliseconds(ms).ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture);
    }

    public static DateTime ParseDate(object v)
    {
        return v is string ? DateTime.Parse((string)v, CultureInfo.InvariantCulture) : Convert.ToDateTime(v, CultureInfo.InvariantCulture);
    }

    public static object Read(BinaryReader r)
    {
        byte type = r.ReadByte();
        switch (type)
        {
            case 0x26: case 0x68: case 0x6D: case 0x6E: case 0x6F: case 0x24: // INTN BITN FLTN MONEYN DATETIMN GUID
                {
                    r.ReadByte();
                    int n = r.ReadByte();
                    if (n == 0) return null;
                    byte[] b = r.ReadBytes(n);
                    if (type == 0x26) return n == 1 ? b[0] : n == 2 ? BitConverter.ToInt16(b, 0) : n == 4 ? BitConverter.ToInt32(b, 0) : BitConverter.ToInt64(b, 0);
                    if (type == 0x68) return b[0] != 0 ? 1L : 0L;
                    if (type == 0x6D) return n == 4 ? BitConverter.ToSingle(b, 0) : BitConverter.ToDouble(b, 0);
                    if (type == 0x6E) return (double)((n == 4 ? BitConverter.ToInt32(b, 0) : (long)BitConverter.ToInt32(b, 0) << 32 | BitConverter.ToUInt32(b, 4)) / 10000m);
                    if (type == 0x24) return new Guid(b).ToString().ToUpperInvariant();
                    DateTime day = new DateTime(1900, 1, 1);
                    return FormatDate(n == 4 ? day.AddDays(BitConverter.ToUInt16(b, 0)).AddMinutes(BitConverter.ToUInt16(b, 2))
                        : day.AddDays(BitConverter.ToInt32(b, 0)).AddTicks((long)Math.Round(BitConverter.ToUInt32(b, 4) * (TimeSpan.TicksPerSecond / 300.0))));
                }
            case 0x6A: case 0x6C: // DECIMALN NUMERICN
                {
                    r.ReadByte(); r.ReadByte();
                    int scale = r.ReadByte();
                    int n = r.ReadByte();
                    if (n == 0) return null;
                    bool positive = r.ReadByte() == 1;
                    var bytes = r.ReadBytes(n - 1).Concat(new byte[] { 0 }).ToArray();
                    decimal d = (decimal)new BigInteger(bytes) / (decimal)Math.Pow(10, scale);
                    // Decimal parameters, like money above, reach SQLite as double, so digits past
                    // double precision are lost, whereas SQL Server keeps exact values.
                    return (double)(positive ? d : -d);
                }
            case 0x28: case 0x29: case 0x2A: case 0x2B: // DATE TIME DATETIME2 DATETIMEOFFSET
                {
                    int scale = type == 0x28 ? 0 : r.ReadByte();
                    int n = r.ReadByte();
                    if (n == 0) return null;
                    byte[] b = r.ReadBytes(n);
                    int timeLength = type == 0x28 ? 0 : scale <= 2 ? 3 : scale <= 4 ? 4 : 5;
                    long time = 0;
                    for (int i = timeLength - 1; i >= 0; i--) time = time << 8 | b[i];
                    TimeSpan tod = TimeSpan.FromTicks(time * (long)Math.Pow(10, 7 - scale));
                    if (type == 0x29) return tod.ToString();
                    DateTime date = new DateTime(1, 1, 1).AddDays(b[timeLength] | b[timeLength + 1] << 8 | b[timeLength + 2] << 16) + tod;
                    // The offset is added to the UTC value and then dropped, so only local clock
                    // time is stored, whereas SQL Server keeps the offset.
                    if (type == 0x2B) date = date.AddMinutes(BitConverter.ToInt16(b, timeLength + 3));
                    return FormatDate(date);
                }
            case 0xE7: case 0xEF: case 0xA7: case 0xAF: case 0xA5: case 0xAD: // N/VARCHAR N/CHAR VARBINARY BINARY
                {
                    int max = r.ReadUInt16();
                    bool text = type != 0xA5 && type != 0xAD;
                    byte[] collation = text ? r.ReadBytes(5) : null;
                    byte[] b;
                    if (max == 0xFFFF) // PLP
                    {
                        if (r.ReadUInt64() == ulong.MaxValue) return null;
                        var ms = new MemoryStream();
                        for (int chunk = r.ReadInt32(); chunk > 0; chunk = r.ReadInt32()) ms.Write(r.ReadBytes(chunk));
                        b = ms.ToArray();
                    }
                    else
                    {
                        int n = r.ReadUInt16();
                        if (n == 0xFFFF) return null;
                        b = r.ReadBytes(n);
                    }
                    if (!text) return b;
                    if (type == 0xE7 || type == 0xEF) return Encoding.Unicode.GetString(b);
                    // Only two code pages are used, GBK (936) for LCID 0x0804 and Windows-1252 for
                    // every other collation, whereas SQL Server takes the code page from each
                    // collation.
                    return Encoding.GetEncoding((collation[0] | collation[1] << 8 | (collation[2] & 0x0F) << 16) == 0x0804 ? 936 : 1252).GetString(b);
                }
            case 0x63: case 0x23: case 0x22: // NTEXT TEXT IMAGE
                {
                    r.ReadInt32();
                    byte[] collation = type != 0x22 ? r.ReadBytes(5) : null;
                    int n = r.ReadInt32();
                    if (n == -1) return null;
                    byte[] b = r.ReadBytes(n);
                    if (type == 0x22) return b;
                    return type == 0x63 ? Encoding.Unicode.GetString(b) : Encoding.GetEncoding((collation[0] | collation[1] << 8) == 0x0804 ? 936 : 1252).GetString(b);
                }
            default:
                throw new NotSupportedException("unsupported parameter type 0x" + type.ToString("X2"));
        }
    }
}
