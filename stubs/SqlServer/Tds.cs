// A stand-in for Microsoft SQL Server, written for this project (not Microsoft's code).
// The TDS 7.4 side of one connection: PRELOGIN, LOGIN7, SQL batches, RPC (sp_executesql and
// procedures by name), transaction manager requests; answers as COLMETADATA, ROW, DONE, ERROR.
using System.Globalization;
using System.Net.Sockets;
using System.Numerics;
using System.Text;

namespace SqlServerStandIn;

class Tds
{
    const int PacketSize = 4096;
    static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 }; // SQL_Latin1_General_CP1_CI_AS
    static long _transactions;

    readonly TcpClient _client;
    readonly NetworkStream _stream;
    readonly string _file;
    Session _session;
    MemoryStream _out = new();
    byte[] _in;
    int _pos;

    public Tds(TcpClient client, string file)
    {
        _client = client;
        _stream = client.GetStream();
        _file = file;
    }

    public void Serve()
    {
        try
        {
            while (ReadMessage(out byte type))
            {
                try
                {
                    switch (type)
                    {
                        case 0x12: PreLogin(); break;
                        case 0x10: Login(); break;
                        case 0x01: Batch(); break;
                        case 0x03: Rpc(); break;
                        case 0x0E: TransactionRequest(); break;
                        case 0x06: Done(0xFD, 0x0020, 0); Send(0x04); break;
                        default: throw new InvalidDataException("TDS packet type " + type + " is not served");
                    }
                }
                catch (Exception e) when (e is not IOException && e is not SocketException && e is not InvalidDataException)
                {
                    // a request that the stand-in cannot carry out is answered as SQL Server answers a failed one
                    _out = new MemoryStream();
                    Error(e.Message);
                    Done(0xFD, 0x0002, 0);
                    Send(0x04);
                }
            }
        }
        catch (Exception e) when (e is IOException || e is SocketException || e is InvalidDataException)
        {
            if (e is InvalidDataException) Console.Error.WriteLine(e.Message);
        }
        finally
        {
            _session?.Dispose();
            _client.Close();
        }
    }

    // ---- reading ----

    bool ReadMessage(out byte type)
    {
        type = 0;
        var message = new MemoryStream();
        var header = new byte[8];
        while (true)
        {
            if (!Fill(header)) return false;
            type = header[0];
            var body = new byte[((header[2] << 8) | header[3]) - 8];
            if (!Fill(body)) return false;
            message.Write(body);
            if ((header[1] & 0x01) != 0) break;
        }
        _in = message.ToArray();
        _pos = 0;
        return true;
    }

    bool Fill(byte[] buffer)
    {
        int read = 0;
        while (read < buffer.Length)
        {
            int n = _stream.Read(buffer, read, buffer.Length - read);
            if (n == 0) return false;
            read += n;
        }
        return true;
    }

    byte B() => _in[_pos++];
    ushort U16() { ushort v = BitConverter.ToUInt16(_in, _pos); _pos += 2; return v; }
    uint U32() { uint v = BitConverter.ToUInt32(_in, _pos); _pos += 4; return v; }
    byte[] Bytes(int n) { var v = _in.AsSpan(_pos, n).ToArray(); _pos += n; return v; }
    string Unicode(int chars) => Encoding.Unicode.GetString(Bytes(chars * 2));
    void SkipAllHeaders() => _pos += (int)BitConverter.ToUInt32(_in, _pos);

    // ---- the requests ----

    void PreLogin()
    {
        // The fixed PRELOGIN answer gives encryption as not supported (0x02), so TLS is never set
        // up, unlike SQL Server, which can encrypt the login or the whole connection.
        byte[][] options = { new byte[] { 16, 0, 0x07, 0xD0, 0, 0 }, new byte[] { 0x02 }, new byte[] { 0 }, new byte[4], new byte[] { 0 } };
        int offset = options.Length * 5 + 1;
        var w = new BinaryWriter(_out);
        for (int i = 0; i < options.Length; i++)
        {
            w.Write((byte)i);
            w.Write((byte)(offset >> 8)); w.Write((byte)offset);
            w.Write((byte)0); w.Write((byte)options[i].Length);
            offset += options[i].Length;
        }
        w.Write((byte)0xFF);
        foreach (var o in options) w.Write(o);
        Send(0x04);
    }

    void Login()
    {
        // The LOGIN7 body is never read: the database the client asks for is ignored and the fixed
        // name below is reported, unlike SQL Server, which switches to the requested database.
        _session = new Session(_file);
        EnvChange(1, BVarChar("BridaRel"), BVarChar("master"));
        EnvChange(7, BVarByte(Collation), BVarByte(Array.Empty<byte>()));
        EnvChange(4, BVarChar(PacketSize.ToString()), BVarChar(PacketSize.ToString()));
        var ack = new MemoryStream();
        ack.WriteByte(1);
        ack.Write(new byte[] { 0x74, 0x00, 0x00, 0x04 });
        ack.Write(BVarChar("Microsoft SQL Server"));
        ack.Write(new byte[] { 16, 0, 0, 1 });
        Token(0xAD, ack.ToArray());
        Done(0xFD, 0, 0);
        Send(0x04);
    }

    void Batch()
    {
        SkipAllHeaders();
        string sql = Encoding.Unicode.GetString(_in, _pos, _in.Length - _pos);
        try { Results(_session.ExecuteBatch(sql, new Dictionary<string, object>()), 0xFD); Done(0xFD, 0, 0); }
        catch (SqlError e) { Error(e.Message); Done(0xFD, 0x0002, 0); }
        Send(0x04);
    }

    void Rpc()
    {
        SkipAllHeaders();
        ushort length = U16();
        // Of the RPC ProcIDs only 10 is recognized; any other, such as that of sp_prepare, becomes
        // '?' and fails as an unknown procedure, unlike SQL Server, which serves all of them.
        string procedure = length == 0xFFFF ? (U16() == 10 ? "sp_executesql" : "?") : Unicode(length);
        U16();
        var parameters = new List<(string Name, object Value)>();
        while (_pos < _in.Length)
        {
            string name = Unicode(B()).ToLowerInvariant();
            if (name != "" && name[0] != '@') name = "@" + name;
            // The status flags are skipped, so OUTPUT parameters are never sent back, unlike SQL
            // Server, which returns each one as a RETURNVALUE token.
            B();
            parameters.Add((name, Session.Stored(ReadValue())));
        }
        try
        {
            if (procedure == "sp_executesql")
                Results(_session.ExecuteBatch((string)parameters[0].Value, parameters.Skip(2).ToDictionary(p => p.Name, p => p.Value)), 0xFF);
            else
                Results(_session.ExecuteProcedure(procedure, parameters.Where(p => p.Name != "").ToDictionary(p => p.Name, p => p.Value),
                    parameters.Where(p => p.Name == "").Select(p => p.Value).ToList()), 0xFF);
            // The RETURNSTATUS is always 0, unlike SQL Server, which sends the value the procedure
            // returns.
            Token(0x79, BitConverter.GetBytes(0), withLength: false);
            Done(0xFE, 0, 0);
        }
        catch (SqlError e) { Error(e.Message); Done(0xFE, 0x0002, 0); }
        Send(0x04);
    }

    void TransactionRequest()
    {
        SkipAllHeaders();
        ushort request = U16();
        byte[] descriptor = BitConverter.GetBytes(Interlocked.Increment(ref _transactions));
        try
        {
            switch (request)
            {
                case 5: _session.Begin(); EnvChange(8, BVarByte(descriptor), BVarByte(Array.Empty<byte>())); break;
                case 7: _session.Commit(); EnvChange(9, BVarByte(Array.Empty<byte>()), BVarByte(descriptor)); break;
                case 8: _session.Rollback(); EnvChange(10, BVarByte(Array.Empty<byte>()), BVarByte(descriptor)); break;
                // Only begin, commit and rollback are served; other requests, such as a save
                // point, fail here, unlike SQL Server.
                default: throw new SqlError("Transaction manager request " + request + " is not served.");
            }
            Done(0xFD, 0, 0);
        }
        catch (SqlError e) { Error(e.Message); Done(0xFD, 0x0002, 0); }
        Send(0x04);
    }

    // A parameter's value, as its TYPE_INFO says.
    object ReadValue()
    {
        byte type = B();
        switch (type)
        {
            case 0x26:
            case 0x68:
            case 0x6D:
            case 0x6F:
                {
                    B();
                    int n = B();
                    if (n == 0) return null;
                    if (type == 0x6F) { int days = (int)U32(); uint ticks = U32(); return new DateTime(1900, 1, 1).AddDays(days).AddMilliseconds(Math.Round(ticks * 10 / 3.0)); }
                    if (type == 0x68) return B() != 0;
                    if (type == 0x6D) { double v = n == 4 ? BitConverter.ToSingle(_in, _pos) : BitConverter.ToDouble(_in, _pos); _pos += n; return v; }
                    long i = n switch { 1 => _in[_pos], 2 => BitConverter.ToInt16(_in, _pos), 4 => BitConverter.ToInt32(_in, _pos), _ => BitConverter.ToInt64(_in, _pos) };
                    _pos += n;
                    return n == 8 ? i : (object)(int)i;
                }
            case 0x6A:
            case 0x6C:
                {
                    B(); B();
                    int scale = B(), n = B();
                    if (n == 0) return null;
                    bool positive = B() == 1;
                    var magnitude = new BigInteger(Bytes(n - 1), isUnsigned: true);
                    decimal d = (decimal)magnitude / (decimal)BigInteger.Pow(10, scale);
                    return positive ? d : -d;
                }
            case 0xE7:
            case 0xEF:
                {
                    ushort max = U16();
                    _pos += 5;
                    byte[] data;
                    if (max == 0xFFFF)
                    {
                        ulong total = BitConverter.ToUInt64(_in, _pos); _pos += 8;
                        if (total == ulong.MaxValue) return null;
                        var plp = new MemoryStream();
                        for (uint chunk = U32(); chunk != 0; chunk = U32()) plp.Write(Bytes((int)chunk));
                        data = plp.ToArray();
                    }
                    else
                    {
                        ushort n = U16();
                        if (n == 0xFFFF) return null;
                        data = Bytes(n);
                    }
                    return Encoding.Unicode.GetString(data);
                }
        }
        // Other parameter types, among them date, datetime2, uniqueidentifier and varbinary, are
        // refused here, unlike SQL Server.
        throw new SqlError("Parameter type 0x" + type.ToString("X2") + " is not served.");
    }

    // ---- writing ----

    enum Col { Int, BigInt, SmallInt, Bit, Decimal, Float, DateTime, NVarChar }

    /// <summary>
    /// Text columns, varchar included, are all sent as nvarchar with a 2-byte length, and money and
    /// date columns come out as decimal(19,4) and datetime, unlike SQL Server, which keeps each
    /// declared type.
    /// </summary>
    static (Col Kind, byte Precision, byte Scale) ColumnType(string declared, List<object[]> rows, int column)
    {
        string d = (declared ?? "").ToUpperInvariant();
        int at = d.IndexOf("DECIMAL_", StringComparison.Ordinal);
        if (at >= 0)
        {
            var ps = d.Substring(at + 8).Split('_');
            return (Col.Decimal, byte.Parse(ps[0]), byte.Parse(ps[1]));
        }
        if (d.Contains("DATETIME") || d == "DATE") return (Col.DateTime, 0, 0);
        if (d == "BIGINT") return (Col.BigInt, 0, 0);
        if (d == "SMALLINT") return (Col.SmallInt, 0, 0);
        if (d == "BIT") return (Col.Bit, 0, 0);
        if (d == "INT" || d == "INTEGER") return (Col.Int, 0, 0);
        if (d == "FLOAT") return (Col.Float, 0, 0);
        if (d.Contains("CHAR")) return (Col.NVarChar, 0, 0);
        // no declared type: the values say
        var values = rows.Select(r => r[column]).Where(v => v != null && v is not DBNull).ToList();
        if (values.Count == 0) return (Col.NVarChar, 0, 0);
        if (values.All(v => v is long)) return values.All(v => (long)v >= int.MinValue && (long)v <= int.MaxValue) ? (Col.Int, (byte)0, (byte)0) : (Col.BigInt, (byte)0, (byte)0);
        if (values.All(v => v is long || v is double))
            return (Col.Decimal, (byte)38, (byte)Math.Min(10, values.Max(v => Scale(ToDecimal(v, 10)))));
        if (values.All(v => v is string s && s.Length == TSql.DateFormat.Length && TSql.NormalizeDate(s) == s)) return (Col.DateTime, 0, 0);
        return (Col.NVarChar, 0, 0);
    }

    static int Scale(decimal d) => (decimal.GetBits(d / 1.0000000000000000000000000000m)[3] >> 16) & 0xFF;

    static decimal ToDecimal(object v, int scale)
    {
        decimal d = v switch
        {
            double x => (decimal)x,
            string s => decimal.Parse(s, NumberStyles.Float, CultureInfo.InvariantCulture),
            _ => Convert.ToDecimal(v, CultureInfo.InvariantCulture),
        };
        return Math.Round(d, scale, MidpointRounding.AwayFromZero);
    }

    void Results(List<Result> results, byte doneToken)
    {
        foreach (var r in results)
        {
            if (r.Names == null)
            {
                if (r.RowCount >= 0) Done(doneToken, 0x0011, r.RowCount, 0xC5);
                continue;
            }
            var types = Enumerable.Range(0, r.Names.Length).Select(i => ColumnType(r.Types[i], r.Rows, i)).ToArray();
            var meta = new BinaryWriter(_out);
            meta.Write((byte)0x81);
            meta.Write((ushort)r.Names.Length);
            for (int i = 0; i < r.Names.Length; i++)
            {
                meta.Write(0u);
                meta.Write((ushort)0x0009);
                switch (types[i].Kind)
                {
                    case Col.Int: meta.Write((byte)0x26); meta.Write((byte)4); break;
                    case Col.BigInt: meta.Write((byte)0x26); meta.Write((byte)8); break;
                    case Col.SmallInt: meta.Write((byte)0x26); meta.Write((byte)2); break;
                    case Col.Bit: meta.Write((byte)0x68); meta.Write((byte)1); break;
                    case Col.Float: meta.Write((byte)0x6D); meta.Write((byte)8); break;
                    case Col.DateTime: meta.Write((byte)0x6F); meta.Write((byte)8); break;
                    case Col.Decimal: meta.Write((byte)0x6A); meta.Write((byte)17); meta.Write(types[i].Precision); meta.Write(types[i].Scale); break;
                    default: meta.Write((byte)0xE7); meta.Write((ushort)8000); meta.Write(Collation); break;
                }
                meta.Write(BVarChar(r.Names[i]));
            }
            foreach (var row in r.Rows)
            {
                meta.Write((byte)0xD1);
                for (int i = 0; i < row.Length; i++) WriteValue(meta, types[i], row[i]);
            }
            Done(doneToken, 0x0011, r.Rows.Count);
        }
    }

    static void WriteValue(BinaryWriter w, (Col Kind, byte Precision, byte Scale) type, object v)
    {
        bool isNull = v == null || v is DBNull;
        if (type.Kind == Col.NVarChar)
        {
            if (isNull) { w.Write((ushort)0xFFFF); return; }
            byte[] text = Encoding.Unicode.GetBytes(v is double x ? x.ToString(CultureInfo.InvariantCulture) : Convert.ToString(v, CultureInfo.InvariantCulture));
            w.Write((ushort)text.Length); w.Write(text);
            return;
        }
        if (isNull) { w.Write((byte)0); return; }
        switch (type.Kind)
        {
            case Col.Int: w.Write((byte)4); w.Write(Convert.ToInt32(v, CultureInfo.InvariantCulture)); break;
            case Col.BigInt: w.Write((byte)8); w.Write(Convert.ToInt64(v, CultureInfo.InvariantCulture)); break;
            case Col.SmallInt: w.Write((byte)2); w.Write(Convert.ToInt16(v, CultureInfo.InvariantCulture)); break;
            case Col.Bit: w.Write((byte)1); w.Write((byte)(v is string s ? (s == "" || s == "0" || s.Equals("false", StringComparison.OrdinalIgnoreCase) ? 0 : 1) : Convert.ToInt64(v) != 0 ? 1 : 0)); break;
            case Col.Float: w.Write((byte)8); w.Write(Convert.ToDouble(v, CultureInfo.InvariantCulture)); break;
            case Col.DateTime:
                {
                    DateTime d = DateTime.Parse(Convert.ToString(v, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
                    var days = (d.Date - new DateTime(1900, 1, 1)).Days;
                    w.Write((byte)8); w.Write(days); w.Write((uint)Math.Round(d.TimeOfDay.TotalMilliseconds * 0.3));
                    break;
                }
            case Col.Decimal:
                {
                    decimal d = ToDecimal(v, type.Scale);
                    var magnitude = new BigInteger(Math.Abs(d) * (decimal)BigInteger.Pow(10, type.Scale));
                    var bytes = new byte[16];
                    magnitude.ToByteArray(isUnsigned: true).CopyTo(bytes, 0);
                    w.Write((byte)17); w.Write((byte)(d < 0 ? 0 : 1)); w.Write(bytes);
                    break;
                }
        }
    }

    // curCmd 0xC1 (SELECT) tells the client that the count is of rows read, 0xC5 (UPDATE) of rows changed
    void Done(byte token, ushort status, long rows, ushort curCmd = 0xC1)
    {
        var w = new BinaryWriter(_out);
        w.Write(token); w.Write(status); w.Write(curCmd); w.Write(rows);
    }

    void Error(string message)
    {
        var e = new MemoryStream();
        var w = new BinaryWriter(e);
        // Every error carries number 50000, state 1 and class 16, unlike SQL Server, which sends
        // the real error number, such as 208 for an unknown object.
        w.Write(50000); w.Write((byte)1); w.Write((byte)16);
        w.Write((ushort)message.Length); w.Write(Encoding.Unicode.GetBytes(message));
        w.Write(BVarChar("SqlServerStandIn")); w.Write(BVarChar("")); w.Write(1);
        Token(0xAA, e.ToArray());
    }

    void EnvChange(byte type, byte[] newValue, byte[] oldValue)
    {
        var e = new MemoryStream();
        e.WriteByte(type); e.Write(newValue); e.Write(oldValue);
        Token(0xE3, e.ToArray());
    }

    void Token(byte token, byte[] data, bool withLength = true)
    {
        _out.WriteByte(token);
        if (withLength) _out.Write(BitConverter.GetBytes((ushort)data.Length));
        _out.Write(data);
    }

    static byte[] BVarChar(string s) => new[] { (byte)s.Length }.Concat(Encoding.Unicode.GetBytes(s)).ToArray();
    static byte[] BVarByte(byte[] b) => new[] { (byte)b.Length }.Concat(b).ToArray();

    // The answer, cut into packets.
    void Send(byte type)
    {
        byte[] data = _out.ToArray();
        _out = new MemoryStream();
        int offset = 0;
        byte id = 1;
        do
        {
            int n = Math.Min(PacketSize - 8, data.Length - offset);
            bool last = offset + n >= data.Length;
            var header = new byte[] { type, (byte)(last ? 1 : 0), (byte)((n + 8) >> 8), (byte)(n + 8), 0, 0, id++, 0 };
            _stream.Write(header);
            _stream.Write(data, offset, n);
            offset += n;
        } while (offset < data.Length);
        _stream.Flush();
    }
}
