// Stand-in for SQL Server: the TDS 7.x wire protocol as SQL Server's client speaks it (pre-login
// without encryption, LOGIN7, SQL batches, RPC sp_executesql with typed parameters, result sets,
// row counts and errors as tokens).
using System.Buffers.Binary;
using System.Net.Sockets;
using System.Text;

namespace SqlServerStandIn;

/// <summary>A result set: columns typed as SQL Server would type them, rows as CLR values.</summary>
public sealed class ResultSet
{
    public List<(string Name, SqlType Type)> Columns { get; } = new();
    public List<object[]> Rows { get; } = new();
}

/// <summary>What the engine hands the protocol for each statement it ran.</summary>
public interface IResultSink
{
    void Rows(ResultSet result);
    void Done(int command, long? rowCount);
    void Info(string message, int number = 0, byte severity = 0);
    void DatabaseChanged(string newName, string oldName);
}

/// <summary>One client connection.</summary>
public sealed class TdsConnection : IResultSink
{
    const byte PacketSqlBatch = 1, PacketRpc = 3, PacketReply = 4, PacketAttention = 6,
        PacketTransaction = 14, PacketLogin7 = 16, PacketPreLogin = 18;
    const ushort DoneMore = 0x1, DoneError = 0x2, DoneCount = 0x10, DoneAttention = 0x20;
    static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 }; // SQL_Latin1_General_CP1_CI_AS

    readonly NetworkStream _net;
    readonly Server _server;
    int _packetSize = 4096;
    Session _session;
    TokenWriter _out;
    bool _inRpc;

    public TdsConnection(TcpClient client, Server server)
    {
        _net = client.GetStream();
        _server = server;
    }

    public void Run()
    {
        try
        {
            while (ReadMessage(out byte type, out byte status, out byte[] data))
            {
                switch (type)
                {
                    case PacketPreLogin: PreLogin(); break;
                    case PacketLogin7: Login(data); break;
                    case PacketSqlBatch: Request(status, () => SqlBatch(data)); break;
                    case PacketRpc: Request(status, () => Rpc(data)); break;
                    case PacketTransaction: Request(status, () => TransactionRequest(data)); break;
                    case PacketAttention:
                        _out = new TokenWriter();
                        _out.Done(0xFD, DoneAttention, 0, 0);
                        Send(_out);
                        break;
                    default: return;
                }
            }
        }
        catch (IOException) { }
        catch (SocketException) { }
        catch (Exception e)
        {
            // A malformed request ends this connection only, not the server.
            Console.WriteLine($"Connection closed after an error: {e.Message}");
        }
        finally
        {
            _session?.Dispose();
            _net.Dispose();
        }
    }

    bool ReadMessage(out byte type, out byte status, out byte[] data)
    {
        var body = new MemoryStream();
        type = 0; status = 0; data = null;
        var header = new byte[8];
        bool first = true;
        while (true)
        {
            if (!ReadExactly(header, 8)) return false;
            if (first || header[0] == PacketAttention)
            {
                // An attention sent in the middle of a request cancels it: the part read so far
                // is dropped and the attention is the message.
                type = header[0]; status = header[1]; first = false;
                body.SetLength(0);
            }
            int length = BinaryPrimitives.ReadUInt16BigEndian(header.AsSpan(2));
            var part = new byte[length - 8];
            if (!ReadExactly(part, part.Length)) return false;
            body.Write(part);
            if ((header[1] & 0x01) != 0) break;
        }
        data = body.ToArray();
        return true;
    }

    bool ReadExactly(byte[] buffer, int count)
    {
        int read = 0;
        while (read < count)
        {
            int n = _net.Read(buffer, read, count - read);
            if (n == 0) return false;
            read += n;
        }
        return true;
    }

    void Send(TokenWriter writer) => SendMessage(PacketReply, writer.ToArray());

    void SendMessage(byte type, byte[] payload)
    {
        int chunk = _packetSize - 8, offset = 0;
        byte packetId = 1;
        do
        {
            int n = Math.Min(chunk, payload.Length - offset);
            var packet = new byte[n + 8];
            packet[0] = type;
            packet[1] = (byte)(offset + n >= payload.Length ? 1 : 0);
            BinaryPrimitives.WriteUInt16BigEndian(packet.AsSpan(2), (ushort)(n + 8));
            packet[6] = packetId++;
            Array.Copy(payload, offset, packet, 8, n);
            _net.Write(packet);
            offset += n;
        } while (offset < payload.Length);
    }

    void PreLogin()
    {
        // VERSION, ENCRYPTION = not supported, INSTOPT, THREADID, MARS off.
        var options = new (byte Token, byte[] Value)[]
        {
            (0, new byte[] { 15, 0, 0x07, 0xD0, 0, 0 }), (1, new byte[] { 2 }), (2, new byte[] { 0 }),
            (3, Array.Empty<byte>()), (4, new byte[] { 0 })
        };
        var ms = new MemoryStream();
        int offset = options.Length * 5 + 1;
        foreach (var (token, value) in options)
        {
            ms.WriteByte(token);
            ms.WriteByte((byte)(offset >> 8)); ms.WriteByte((byte)offset);
            ms.WriteByte((byte)(value.Length >> 8)); ms.WriteByte((byte)value.Length);
            offset += value.Length;
        }
        ms.WriteByte(0xFF);
        foreach (var (_, value) in options) ms.Write(value);
        SendMessage(PacketReply, ms.ToArray());
    }

    void Login(byte[] data)
    {
        uint tdsVersion = BinaryPrimitives.ReadUInt32LittleEndian(data.AsSpan(4));
        int packetSize = BinaryPrimitives.ReadInt32LittleEndian(data.AsSpan(8));
        string Field(int index)
        {
            int at = 36 + index * 4;
            int offset = BinaryPrimitives.ReadUInt16LittleEndian(data.AsSpan(at));
            int length = BinaryPrimitives.ReadUInt16LittleEndian(data.AsSpan(at + 2));
            return Encoding.Unicode.GetString(data, offset, length * 2);
        }
        // Only the user name and database are read here, and the user name is only logged; no
        // password is read and the session is built from the database alone, whereas SQL Server
        // authenticates the login and rejects bad credentials.
        string user = Field(1), database = Field(8);
        if (string.IsNullOrEmpty(database)) database = "master";
        _out = new TokenWriter();
        try
        {
            _session = new Session(_server, database, this);
        }
        catch (SqlError e)
        {
            _out.Error(e.Number, e.State, e.Class, e.Message, _server.Name, 1, info: false);
            _out.Done(0xFD, DoneError, 0, 0);
            Send(_out);
            return;
        }
        if (packetSize >= 512 && packetSize <= 32767) _packetSize = packetSize;
        _out.EnvChange(1, _session.Database, "master");
        _out.Info($"Changed database context to '{_session.Database}'.", 5701, 0, _server.Name);
        _out.EnvChangeCollation();
        _out.EnvChange(2, "us_english", "");
        _out.EnvChange(4, _packetSize.ToString(), "4096");
        _out.LoginAck(tdsVersion >= 0x74000004 ? 0x74000004u : tdsVersion);
        _out.Done(0xFD, 0, 0, 0);
        Send(_out);
        Console.WriteLine($"login {user} -> {_session.Database}");
    }

    void Request(byte status, Action handler)
    {
        _out = new TokenWriter();
        if ((status & 0x08) != 0 || (status & 0x10) != 0)
        {
            // reset connection (pooled connection reused)
            string old = _session.Database;
            _session.Reset();
            _out.EnvChangeReset();
            if (!string.Equals(old, _session.Database, StringComparison.OrdinalIgnoreCase))
                _out.EnvChange(1, _session.Database, old);
        }
        handler();
        Send(_out);
    }

    static int SkipHeaders(byte[] data)
    {
        // ALL_HEADERS (TDS 7.2+): total length first
        if (data.Length >= 4)
        {
            int total = BinaryPrimitives.ReadInt32LittleEndian(data);
            if (total >= 4 && total <= data.Length && total < 1024) return total;
        }
        return 0;
    }

    void SqlBatch(byte[] data)
    {
        int start = SkipHeaders(data);
        string sql = Encoding.Unicode.GetString(data, start, data.Length - start);
        Execute(sql, null);
    }

    void Execute(string sql, Dictionary<string, (SqlType, object)> parameters)
    {
        try
        {
            _session.ExecuteBatch(sql, parameters);
            if (_inRpc) return;
            _out.Done(0xFD, 0, 0, 0);
        }
        catch (SqlError e)
        {
            Console.WriteLine($"error {e.Number}: {e.Message}\n  in: {Shorten(sql)}");
            _out.Error(e.Number, e.State, e.Class, e.Message, _server.Name, 1, info: false);
            if (!_inRpc) _out.Done(0xFD, DoneError, 0, 0);
            else throw;
        }
    }

    static string Shorten(string sql) => sql.Length > 2000 ? sql.Substring(0, 2000) + "..." : sql;

    void Rpc(byte[] data)
    {
        var r = new TdsReader(data, SkipHeaders(data));
        while (r.Remaining > 0)
        {
            int nameLength = r.UInt16();
            string procName;
            if (nameLength == 0xFFFF)
            {
                int procId = r.UInt16();
                procName = procId switch { 10 => "sp_executesql", 13 => "sp_prepexec", 15 => "sp_unprepare", _ => "proc" + procId };
            }
            else procName = r.Unicode(nameLength);
            r.UInt16(); // option flags
            var args = new List<(string Name, SqlType Type, object Value)>();
            while (r.Remaining > 0 && r.Peek() != 0x80 && r.Peek() != 0xFF && r.Peek() != 0xFE)
            {
                string name = r.Unicode(r.Byte());
                // The status flags are dropped, so output parameters are treated as plain inputs
                // and no RETURNVALUE tokens are sent back, whereas SQL Server returns the values
                // of output parameters.
                r.Byte(); // status flags
                var (type, value) = r.TypedValue();
                args.Add((name, type, value));
            }
            if (r.Remaining > 0) r.Byte(); // batch separator
            _inRpc = true;
            bool failed = false;
            try
            {
                // Only sp_executesql runs; sp_prepexec, sp_unprepare and any stored procedure end
                // in error 2812 here, whereas SQL Server executes them.
                if (procName.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase) && args.Count > 0)
                {
                    var parameters = new Dictionary<string, (SqlType, object)>(StringComparer.OrdinalIgnoreCase);
                    // The second argument, the parameter declaration list, is skipped, and each
                    // parameter keeps the type sent in its TYPE_INFO. SQL Server parses that list
                    // and checks the arguments against it.
                    for (int i = 2; i < args.Count; i++)
                        parameters[args[i].Name.TrimStart('@')] = (args[i].Type, args[i].Value);
                    Execute(Convert.ToString(args[0].Value), parameters);
                }
                else
                {
                    throw new SqlError(2812, $"Could not find stored procedure '{procName}'.");
                }
            }
            catch (SqlError e)
            {
                failed = true;
                if (!_out.HasError) _out.Error(e.Number, e.State, e.Class, e.Message, _server.Name, 1, info: false);
            }
            _inRpc = false;
            _out.ReturnStatus(failed ? -6 : 0);
            _out.Done(0xFE, (ushort)((failed ? DoneError : 0) | (r.Remaining > 0 ? DoneMore : 0)), 0, 0);
        }
    }

    void TransactionRequest(byte[] data)
    {
        var r = new TdsReader(data, SkipHeaders(data));
        int request = r.UInt16();
        try
        {
            switch (request)
            {
                // The begin reply always gives transaction descriptor 1, whereas SQL Server hands
                // out a distinct descriptor per transaction.
                case 5: _session.BeginTransaction(); _out.EnvChangeTransaction(8, 1); break;
                case 7: _session.CommitTransaction(); _out.EnvChangeTransaction(9, 0); break;
                case 8: _session.RollbackTransaction(); _out.EnvChangeTransaction(10, 0); break;
                // Savepoints and distributed transactions are rejected with an error here, whereas
                // SQL Server supports them.
                default: throw new SqlError(628, "Savepoints and distributed transactions are not supported by the SQL Server stand-in.");
            }
            _out.Done(0xFD, 0, 0, 0);
        }
        catch (SqlError e)
        {
            _out.Error(e.Number, e.State, e.Class, e.Message, _server.Name, 1, info: false);
            _out.Done(0xFD, DoneError, 0, 0);
        }
    }

    // IResultSink
    public void Rows(ResultSet result)
    {
        _out.ColMetadata(result.Columns);
        foreach (var row in result.Rows) _out.Row(result.Columns, row);
    }

    public void Done(int command, long? rowCount) =>
        _out.Done((byte)(_inRpc ? 0xFF : 0xFD), (ushort)(DoneMore | (rowCount.HasValue ? DoneCount : 0)), (ushort)command, rowCount ?? 0);

    public void Info(string message, int number, byte severity) => _out.Info(message, number, severity, _server.Name);

    public void DatabaseChanged(string newName, string oldName)
    {
        _out.EnvChange(1, newName, oldName);
        _out.Info($"Changed database context to '{newName}'.", 5701, 0, _server.Name);
    }

    /// <summary>Builds the token stream of one reply.</summary>
    sealed class TokenWriter
    {
        readonly MemoryStream _ms = new();
        public bool HasError { get; private set; }
        public byte[] ToArray() => _ms.ToArray();

        void U8(int v) => _ms.WriteByte((byte)v);
        void U16(int v) { U8(v); U8(v >> 8); }
        void U32(uint v) { Span<byte> b = stackalloc byte[4]; BinaryPrimitives.WriteUInt32LittleEndian(b, v); _ms.Write(b); }
        void I32(int v) => U32((uint)v);
        void U64(ulong v) { Span<byte> b = stackalloc byte[8]; BinaryPrimitives.WriteUInt64LittleEndian(b, v); _ms.Write(b); }
        void Bytes(byte[] b) => _ms.Write(b);
        void BVarChar(string s) { s ??= ""; U8(s.Length); Bytes(Encoding.Unicode.GetBytes(s)); }
        void UsVarChar(string s) { s ??= ""; U16(s.Length); Bytes(Encoding.Unicode.GetBytes(s)); }

        public void EnvChange(byte type, string newValue, string oldValue)
        {
            var nv = Encoding.Unicode.GetBytes(newValue);
            var ov = Encoding.Unicode.GetBytes(oldValue);
            U8(0xE3); U16(3 + nv.Length + ov.Length); U8(type);
            U8(newValue.Length); Bytes(nv); U8(oldValue.Length); Bytes(ov);
        }

        public void EnvChangeCollation()
        {
            U8(0xE3); U16(1 + 1 + Collation.Length + 1); U8(7); U8(Collation.Length); Bytes(Collation); U8(0);
        }

        public void EnvChangeReset() { U8(0xE3); U16(3); U8(18); U8(0); U8(0); }

        public void EnvChangeTransaction(byte type, long descriptor)
        {
            U8(0xE3);
            if (type == 8) { U16(1 + 1 + 8 + 1); U8(type); U8(8); U64((ulong)descriptor); U8(0); }
            else { U16(1 + 1 + 1 + 8); U8(type); U8(0); U8(8); U64(1); }
        }

        public void LoginAck(uint tdsVersion)
        {
            const string prog = "Microsoft SQL Server";
            U8(0xAD); U16(1 + 4 + 1 + prog.Length * 2 + 4);
            U8(1);
            U8((int)(tdsVersion >> 24)); U8((int)(tdsVersion >> 16)); U8((int)(tdsVersion >> 8)); U8((int)tdsVersion);
            BVarChar(prog);
            U8(15); U8(0); U8(0x07); U8(0xD0);
        }

        public void Error(int number, byte state, byte severity, string message, string server, int line, bool info)
        {
            if (!info) HasError = true;
            var msg = Encoding.Unicode.GetBytes(message);
            var srv = Encoding.Unicode.GetBytes(server);
            U8(info ? 0xAB : 0xAA);
            U16(4 + 1 + 1 + 2 + msg.Length + 1 + srv.Length + 1 + 4);
            I32(number); U8(state); U8(severity);
            U16(message.Length); Bytes(msg);
            U8(server.Length); Bytes(srv);
            U8(0);
            I32(line);
        }

        public void Info(string message, int number, byte severity, string server) => Error(number, 1, severity, message, server, 1, info: true);

        public void Done(byte token, ushort status, ushort command, long rows)
        {
            U8(token); U16(status); U16(command); U64((ulong)rows);
        }

        public void ReturnStatus(int value) { U8(0x79); I32(value); }

        public void ColMetadata(List<(string Name, SqlType Type)> columns)
        {
            U8(0x81); U16(columns.Count);
            foreach (var (name, type) in columns)
            {
                U32(0); // user type
                // Every column is reported as nullable whatever its definition, whereas SQL Server
                // reports each column's real nullability.
                U16(0x0001 | 0x0008); // nullable, updateable unknown
                TypeInfo(type);
                BVarChar(name ?? "");
            }
        }

        void TypeInfo(SqlType t)
        {
            switch (t.Kind)
            {
                case Kind.Bit: U8(0x68); U8(1); break;
                case Kind.TinyInt: U8(0x26); U8(1); break;
                case Kind.SmallInt: U8(0x26); U8(2); break;
                case Kind.Int: case Kind.Null: U8(0x26); U8(4); break;
                case Kind.BigInt: U8(0x26); U8(8); break;
                case Kind.Decimal: U8(0x6A); U8(17); U8(DecPrecision(t)); U8(t.Scale); break;
                case Kind.Money: U8(0x6E); U8(8); break;
                case Kind.Float: U8(0x6D); U8(8); break;
                case Kind.Real: U8(0x6D); U8(4); break;
                case Kind.Guid: U8(0x24); U8(16); break;
                case Kind.DateTime: U8(0x6F); U8(8); break;
                case Kind.Date: U8(0x28); break;
                case Kind.Time: U8(0x29); U8(7); break;
                // Datetimeoffset columns go out as datetime2 with no offset, whereas SQL Server
                // sends them as datetimeoffset.
                case Kind.DateTime2: case Kind.DateTimeOffset: U8(0x2A); U8(7); break;
                case Kind.Binary: U8(0xA5); U16(t.Length == -1 ? 0xFFFF : 8000); break;
                // Every non-max string column is declared as nvarchar with a maximum of 8000 bytes
                // and the fixed collation, whatever its declared length or type. SQL Server
                // reports each column's own type, length and collation.
                default: U8(0xE7); U16(t.Length == -1 ? 0xFFFF : 8000); Bytes(Collation); break;
            }
        }

        static byte DecPrecision(SqlType t) => (byte)Math.Clamp((int)t.Precision, Math.Max(1, (int)t.Scale), 38);

        public void Row(List<(string Name, SqlType Type)> columns, object[] values)
        {
            U8(0xD1);
            for (int i = 0; i < columns.Count; i++) Value(columns[i].Type, values[i]);
        }

        void Value(SqlType t, object v)
        {
            switch (t.Kind)
            {
                case Kind.Bit: if (v == null) U8(0); else { U8(1); U8((bool)v ? 1 : 0); } break;
                case Kind.TinyInt: if (v == null) U8(0); else { U8(1); U8((byte)v); } break;
                case Kind.SmallInt: if (v == null) U8(0); else { U8(2); U16((short)v); } break;
                case Kind.Int: case Kind.Null: if (v == null) U8(0); else { U8(4); I32((int)v); } break;
                case Kind.BigInt: if (v == null) U8(0); else { U8(8); U64((ulong)(long)v); } break;
                case Kind.Float: if (v == null) U8(0); else { U8(8); U64((ulong)BitConverter.DoubleToInt64Bits((double)v)); } break;
                case Kind.Real: if (v == null) U8(0); else { U8(4); I32(BitConverter.SingleToInt32Bits((float)v)); } break;
                case Kind.Money:
                    if (v == null) U8(0);
                    else
                    {
                        long m = (long)Math.Round((decimal)v * 10000m);
                        U8(8); I32((int)(m >> 32)); I32((int)m);
                    }
                    break;
                case Kind.Decimal:
                    if (v == null) { U8(0); break; }
                    {
                        decimal d = Math.Round((decimal)v, t.Scale, MidpointRounding.AwayFromZero);
                        var scaled = new System.Numerics.BigInteger(Math.Abs(d) * Pow10(t.Scale));
                        var bytes = new byte[16];
                        scaled.TryWriteBytes(bytes, out _, isUnsigned: true);
                        U8(17); U8(d < 0 ? 0 : 1); Bytes(bytes);
                    }
                    break;
                case Kind.Guid: if (v == null) U8(0); else { U8(16); Bytes(((Guid)v).ToByteArray()); } break;
                case Kind.DateTime:
                    if (v == null) { U8(0); break; }
                    {
                        var d = (DateTime)v;
                        var epoch = new DateTime(1900, 1, 1);
                        int days = (int)(d.Date - epoch).TotalDays;
                        uint ticks = (uint)Math.Round((d - d.Date).TotalMilliseconds * 0.3);
                        if (ticks >= 25920000) { ticks = 0; days++; }
                        U8(8); I32(days); U32(ticks);
                    }
                    break;
                case Kind.Date:
                    if (v == null) { U8(0); break; }
                    { int days = ((DateTime)v).Date.Subtract(DateTime.MinValue).Days; U8(3); U8(days); U8(days >> 8); U8(days >> 16); }
                    break;
                case Kind.Time:
                    if (v == null) { U8(0); break; }
                    { U8(5); Time5(((TimeSpan)v).Ticks); }
                    break;
                case Kind.DateTime2: case Kind.DateTimeOffset:
                    if (v == null) { U8(0); break; }
                    {
                        var d = (DateTime)v;
                        int days = d.Date.Subtract(DateTime.MinValue).Days;
                        U8(8); Time5(d.TimeOfDay.Ticks); U8(days); U8(days >> 8); U8(days >> 16);
                    }
                    break;
                case Kind.Binary:
                    {
                        var b = (byte[])v;
                        if (t.Length == -1) Plp(b);
                        else if (b == null) U16(0xFFFF);
                        else { U16(b.Length); Bytes(b); }
                    }
                    break;
                default:
                    {
                        var b = v == null ? null : Encoding.Unicode.GetBytes((string)v);
                        if (t.Length == -1) Plp(b);
                        else if (b == null) U16(0xFFFF);
                        else { U16(b.Length); Bytes(b); }
                    }
                    break;
            }
        }

        void Time5(long ticks) { for (int i = 0; i < 5; i++) U8((int)(ticks >> (8 * i))); }

        static decimal Pow10(int n) { decimal r = 1; for (int i = 0; i < n; i++) r *= 10; return r; }

        void Plp(byte[] b)
        {
            if (b == null) { U64(ulong.MaxValue); return; }
            U64((ulong)b.Length);
            if (b.Length > 0) { I32(b.Length); Bytes(b); }
            I32(0);
        }
    }
}

/// <summary>Reads the typed values of an RPC request.</summary>
public sealed class TdsReader
{
    readonly byte[] _data;
    int _pos;

    public TdsReader(byte[] data, int start) { _data = data; _pos = start; }
    public int Remaining => _data.Length - _pos;
    public byte Peek() => _data[_pos];
    public byte Byte() => _data[_pos++];
    public int UInt16() { int v = BinaryPrimitives.ReadUInt16LittleEndian(_data.AsSpan(_pos)); _pos += 2; return v; }
    public int Int32() { int v = BinaryPrimitives.ReadInt32LittleEndian(_data.AsSpan(_pos)); _pos += 4; return v; }
    public long Int64() { long v = BinaryPrimitives.ReadInt64LittleEndian(_data.AsSpan(_pos)); _pos += 8; return v; }
    public byte[] Bytes(int n) { var b = _data.AsSpan(_pos, n).ToArray(); _pos += n; return b; }
    public string Unicode(int chars) { var s = Encoding.Unicode.GetString(_data, _pos, chars * 2); _pos += chars * 2; return s; }

    /// <summary>Reads TYPE_INFO and then the value.</summary>
    public (SqlType, object) TypedValue()
    {
        byte token = Byte();
        switch (token)
        {
            case 0x1F: return (SqlType.Null, null);
            case 0x30: return (new SqlType(Kind.TinyInt, "tinyint"), (object)Byte());
            case 0x32: return (SqlType.Bit, Byte() != 0);
            case 0x34: return (new SqlType(Kind.SmallInt, "smallint"), (short)UInt16());
            case 0x38: return (SqlType.Int, Int32());
            case 0x7F: return (SqlType.BigInt, Int64());
            case 0x3E: return (SqlType.Float, BitConverter.Int64BitsToDouble(Int64()));
            case 0x3B: return (new SqlType(Kind.Real, "real"), BitConverter.Int32BitsToSingle(Int32()));
            case 0x3D: return (SqlType.DateTime, DateTime8());
            case 0x26: // INTN
                {
                    int max = Byte(), len = Byte();
                    SqlType t = max switch { 1 => new SqlType(Kind.TinyInt, "tinyint"), 2 => new SqlType(Kind.SmallInt, "smallint"), 8 => SqlType.BigInt, _ => SqlType.Int };
                    object v = len switch { 0 => null, 1 => Byte(), 2 => (short)UInt16(), 4 => Int32(), _ => Int64() };
                    return (t, v);
                }
            case 0x68: { Byte(); int len = Byte(); return (SqlType.Bit, len == 0 ? null : Byte() != 0); }
            case 0x6D:
                {
                    int max = Byte(), len = Byte();
                    object v = len == 0 ? null : len == 4 ? BitConverter.Int32BitsToSingle(Int32()) : BitConverter.Int64BitsToDouble(Int64());
                    return (max == 4 ? new SqlType(Kind.Real, "real") : SqlType.Float, v);
                }
            case 0x6A: case 0x6C:
                {
                    Byte(); byte precision = Byte(), scale = Byte();
                    int len = Byte();
                    object v = null;
                    if (len > 0)
                    {
                        bool positive = Byte() == 1;
                        var mag = new System.Numerics.BigInteger(Bytes(len - 1), isUnsigned: true);
                        decimal d = (decimal)mag;
                        for (int i = 0; i < scale; i++) d /= 10;
                        v = positive ? d : -d;
                    }
                    return (new SqlType(Kind.Decimal, "decimal", 0, precision, scale), v);
                }
            case 0x6E:
                {
                    int max = Byte(), len = Byte();
                    object v = null;
                    if (len == 8) { long hi = Int32(); long lo = (uint)Int32(); v = ((hi << 32) | lo) / 10000m; }
                    else if (len == 4) v = Int32() / 10000m;
                    return (new SqlType(Kind.Money, "money", 0, 19, 4), v);
                }
            case 0x6F:
                {
                    Byte(); int len = Byte();
                    object v = len == 0 ? null : len == 8 ? DateTime8() : new DateTime(1900, 1, 1).AddDays(UInt16()).AddMinutes(UInt16());
                    return (SqlType.DateTime, v);
                }
            case 0x28: { int len = Byte(); return (SqlType.Date, len == 0 ? null : Date3()); }
            case 0x29: { int scale = Byte(); int len = Byte(); return (new SqlType(Kind.Time, "time"), len == 0 ? null : new TimeSpan(TimeTicks(len, scale))); }
            case 0x2A:
                {
                    int scale = Byte(); int len = Byte();
                    if (len == 0) return (new SqlType(Kind.DateTime2, "datetime2"), null);
                    long t = TimeTicks(len - 3, scale);
                    return (new SqlType(Kind.DateTime2, "datetime2"), Date3().AddTicks(t));
                }
            case 0x2B:
                {
                    int scale = Byte(); int len = Byte();
                    if (len == 0) return (new SqlType(Kind.DateTimeOffset, "datetimeoffset"), null);
                    long t = TimeTicks(len - 5, scale);
                    var utc = Date3().AddTicks(t);
                    short offset = (short)UInt16();
                    // The offset is added to the time and then dropped, leaving a plain DateTime,
                    // whereas SQL Server keeps the offset with a datetimeoffset value.
                    return (new SqlType(Kind.DateTimeOffset, "datetimeoffset"), utc.AddMinutes(offset));
                }
            case 0x24: { Byte(); int len = Byte(); return (SqlType.Guid, len == 0 ? null : new Guid(Bytes(16))); }
            case 0xE7: case 0xEF: case 0xA7: case 0xAF:
                {
                    int max = UInt16(); Bytes(5);
                    bool unicode = token == 0xE7 || token == 0xEF;
                    byte[] raw = max == 0xFFFF ? PlpBytes() : ShortBytes();
                    object v = raw == null ? null : unicode ? Encoding.Unicode.GetString(raw) : Encoding.Latin1.GetString(raw);
                    return (new SqlType(Kind.String, unicode ? "nvarchar" : "varchar", max == 0xFFFF ? -1 : unicode ? max / 2 : max), v);
                }
            case 0xA5: case 0xAD:
                {
                    int max = UInt16();
                    byte[] raw = max == 0xFFFF ? PlpBytes() : ShortBytes();
                    return (new SqlType(Kind.Binary, "varbinary", max == 0xFFFF ? -1 : max), raw);
                }
            case 0x63: case 0x23: case 0x22: // ntext, text, image
                {
                    Int32();
                    if (token != 0x22) Bytes(5);
                    int len = Int32();
                    byte[] raw = len == -1 ? null : Bytes(len);
                    object v = raw == null ? null : token == 0x63 ? Encoding.Unicode.GetString(raw) : token == 0x23 ? Encoding.Latin1.GetString(raw) : raw;
                    return (token == 0x22 ? SqlType.VarBinaryMax : SqlType.NVarCharMax, v);
                }
            case 0xF1: // xml
                {
                    if (Byte() != 0) { Unicode(Byte()); Unicode(Byte()); Unicode(UInt16()); }
                    var raw = PlpBytes();
                    return (SqlType.NVarCharMax, raw == null ? null : Encoding.Unicode.GetString(raw));
                }
            default:
                throw new SqlError(8009, $"The incoming tabular data stream (TDS) remote procedure call (RPC) protocol stream is incorrect. Unsupported type 0x{token:X2}.");
        }
    }

    byte[] ShortBytes() { int len = UInt16(); return len == 0xFFFF ? null : Bytes(len); }

    byte[] PlpBytes()
    {
        long total = Int64();
        if (total == -1) return null;
        var ms = new MemoryStream();
        while (true)
        {
            int chunk = Int32();
            if (chunk == 0) break;
            ms.Write(Bytes(chunk));
        }
        return ms.ToArray();
    }

    DateTime DateTime8()
    {
        int days = Int32(); uint ticks = (uint)Int32();
        return new DateTime(1900, 1, 1).AddDays(days).AddMilliseconds(Math.Round(ticks / 0.3));
    }

    DateTime Date3() { int days = Byte() | Byte() << 8 | Byte() << 16; return DateTime.MinValue.AddDays(days); }

    long TimeTicks(int len, int scale)
    {
        long v = 0;
        for (int i = 0; i < len; i++) v |= (long)Byte() << (8 * i);
        for (int i = scale; i < 7; i++) v *= 10;
        return v;
    }
}
