// Stand-in for SQL Server: writes the TDS tokens of a reply (login, result sets, counts, errors)
// and reads RPC parameter values. Not the real server: columns go out only as BIT, INT/BIGINT,
// FLOAT, DATETIME or NVARCHAR(MAX).
using System;
using System.Globalization;
using System.IO;
using System.Text;

namespace SqlServerStub
{
    class Tokens
    {
        readonly MemoryStream ms = new MemoryStream();
        public readonly BinaryWriter W;
        static readonly DateTime Epoch = new DateTime(1900, 1, 1);
        public static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };   // Latin1, code page 1252

        public Tokens() { W = new BinaryWriter(ms); }

        public byte[] ToArray() { W.Flush(); return ms.ToArray(); }

        public static void BVarchar(BinaryWriter b, string s)
        {
            if (s.Length > 255) s = s.Substring(0, 255);
            b.Write((byte)s.Length);
            b.Write(Encoding.Unicode.GetBytes(s));
        }

        /// <summary>A token with a USHORT length before its body.</summary>
        public void Token(byte type, Action<BinaryWriter> body)
        {
            var inner = new MemoryStream();
            var b = new BinaryWriter(inner);
            body(b);
            b.Flush();
            W.Write(type);
            W.Write((ushort)inner.Length);
            W.Write(inner.ToArray());
        }

        /// <summary>PRELOGIN answer: version 12.0.2000, encryption not supported, no MARS.</summary>
        public void PreLogin()
        {
            // Options (token, offset, length) with big-endian USHORTs, then 0xFF, then the data.
            W.Write(new byte[] {
                0, 0, 21, 0, 6,   1, 0, 27, 0, 1,   2, 0, 28, 0, 1,   4, 0, 29, 0, 1,   0xFF,
                12, 0, 0x07, 0xD0, 0, 0,   2,   0,   0 });
        }

        public void Done(byte token, ushort status, ushort command, long count)
        {
            W.Write(token);
            W.Write(status);
            W.Write(command);
            W.Write(count);
        }

        /// <summary>An ERROR token, severity 16, which SqlClient raises as SqlException.</summary>
        public void Error(string message)
        {
            if (message.Length > 4000) message = message.Substring(0, 4000);
            Token(0xAA, b =>
            {
                b.Write(50000);
                b.Write((byte)1);   // state
                b.Write((byte)16);  // class
                b.Write((ushort)message.Length);
                b.Write(Encoding.Unicode.GetBytes(message));
                BVarchar(b, "SQL Server stand-in");
                BVarchar(b, "");
                b.Write(1);         // line
            });
        }

        enum Kind { None, Bit, Int, Float, Date, Text }

        static Kind KindOf(object v)
        {
            if (v == null || v is DBNull) return Kind.None;
            if (v is bool) return Kind.Bit;
            if (v is long || v is int || v is short || v is byte || v is sbyte || v is ushort || v is uint) return Kind.Int;
            if (v is double || v is float || v is decimal) return Kind.Float;
            if (v is DateTime) return Kind.Date;
            return Kind.Text;
        }

        /// <summary>One statement's reply: COLMETADATA and ROWs then DONE, or DONE with the row count.</summary>
        public void Result(Result r, byte done)
        {
            if (r.Names == null)
            {
                if (r.Count >= 0) Done(done, 0x11, 0xC3, r.Count);   // more, count; not a SELECT
                else Done(done, 0x01, 0, 0);
                return;
            }
            int n = r.Names.Length;
            var kinds = new Kind[n];
            var wide = new bool[n];
            foreach (var row in r.Rows)
                for (int i = 0; i < n; i++)
                {
                    var k = KindOf(row[i]);
                    if (k == Kind.Int && Math.Abs(Convert.ToDouble(row[i])) > int.MaxValue) wide[i] = true;
                    if (k == Kind.None || k == kinds[i]) continue;
                    // Column types are guessed from the row values, not taken from a schema. Mixed
                    // numeric kinds widen, Int up to Float, and any other mix becomes text; SQL
                    // Server instead reports each column's declared type.
                    kinds[i] = kinds[i] == Kind.None ? k
                        : (k <= Kind.Float && kinds[i] <= Kind.Float) ? (Kind)Math.Max((int)k, (int)kinds[i]) : Kind.Text;
                }
            W.Write((byte)0x81);
            W.Write((ushort)n);
            for (int i = 0; i < n; i++)
            {
                if (kinds[i] == Kind.None) kinds[i] = Kind.Text;
                W.Write(0);                // user type
                W.Write((ushort)1);        // nullable
                switch (kinds[i])
                {
                    case Kind.Bit: W.Write(new byte[] { 0x68, 1 }); break;
                    case Kind.Int: W.Write(new byte[] { 0x26, (byte)(wide[i] ? 8 : 4) }); break;
                    case Kind.Float: W.Write(new byte[] { 0x6D, 8 }); break;
                    case Kind.Date: W.Write(new byte[] { 0x6F, 8 }); break;
                    default: W.Write((byte)0xE7); W.Write((ushort)0xFFFF); W.Write(Collation); break;
                }
                BVarchar(W, r.Names[i]);
            }
            foreach (var row in r.Rows)
            {
                W.Write((byte)0xD1);
                for (int i = 0; i < n; i++) Value(kinds[i], wide[i], row[i]);
            }
            Done(done, 0x11, 0xC1, r.Rows.Count);   // more, count; SELECT
        }

        void Value(Kind kind, bool wide, object v)
        {
            bool isNull = v == null || v is DBNull;
            if (kind == Kind.Text)
            {
                if (isNull) { W.Write(ulong.MaxValue); return; }
                var bytes = Encoding.Unicode.GetBytes(v is DateTime ? ((DateTime)v).ToString("yyyy-MM-dd HH:mm:ss")
                    : Convert.ToString(v, CultureInfo.InvariantCulture));
                W.Write((ulong)bytes.Length);   // PLP: total, one chunk, terminator
                if (bytes.Length > 0) { W.Write(bytes.Length); W.Write(bytes); }
                W.Write(0);
                return;
            }
            if (isNull) { W.Write((byte)0); return; }
            switch (kind)
            {
                case Kind.Bit: W.Write((byte)1); W.Write(Convert.ToBoolean(v) ? (byte)1 : (byte)0); break;
                case Kind.Int:
                    if (wide) { W.Write((byte)8); W.Write(Convert.ToInt64(v)); }
                    else { W.Write((byte)4); W.Write(Convert.ToInt32(v)); }
                    break;
                case Kind.Float: W.Write((byte)8); W.Write(Convert.ToDouble(v, CultureInfo.InvariantCulture)); break;
                default:
                    var d = (DateTime)v;
                    W.Write((byte)8);
                    W.Write((d.Date - Epoch).Days);
                    W.Write((uint)Math.Round(d.TimeOfDay.TotalMilliseconds * 0.3));
                    break;
            }
        }

        /// <summary>An RPC parameter's TYPE_INFO and value; dates become ISO text for SQLite.</summary>
        public static object ReadValue(BinaryReader b)
        {
            byte type = b.ReadByte();
            switch (type)
            {
                case 0x26: case 0x68: case 0x6D: case 0x6F:   // INTN, BITN, FLTN, DATETIMN
                {
                    b.ReadByte();
                    int len = b.ReadByte();
                    if (len == 0) return null;
                    if (type == 0x26) return len == 1 ? b.ReadByte() : len == 2 ? b.ReadInt16() : len == 4 ? b.ReadInt32() : b.ReadInt64();
                    if (type == 0x68) return (long)b.ReadByte();
                    if (type == 0x6D) return len == 4 ? b.ReadSingle() : b.ReadDouble();
                    var d = len == 4 ? Epoch.AddDays(b.ReadUInt16()).AddMinutes(b.ReadUInt16())
                        : Epoch.AddDays(b.ReadInt32()).AddMilliseconds(Math.Round(b.ReadUInt32() / 0.3));
                    return d.ToString(d.TimeOfDay == TimeSpan.Zero ? "yyyy-MM-dd" : "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
                }
                case 0x6A: case 0x6C:   // DECIMALN, NUMERICN
                {
                    b.ReadBytes(2);
                    int scale = b.ReadByte(), len = b.ReadByte();
                    if (len == 0) return null;
                    bool negative = b.ReadByte() == 0;
                    var m = new byte[16];
                    b.Read(m, 0, len - 1);
                    // DECIMAL and NUMERIC parameters come back as double, losing digits beyond
                    // double precision, whereas SQL Server keeps the exact decimal.
                    return (double)new decimal(BitConverter.ToInt32(m, 0), BitConverter.ToInt32(m, 4), BitConverter.ToInt32(m, 8), negative, (byte)scale);
                }
                case 0xE7: case 0xEF: case 0xA7: case 0xAF:   // NVARCHAR, NCHAR, VARCHAR, CHAR
                {
                    int max = b.ReadUInt16();
                    b.ReadBytes(5);   // collation
                    byte[] data;
                    if (max == 0xFFFF)
                    {
                        if (b.ReadUInt64() == ulong.MaxValue) return null;
                        var all = new MemoryStream();
                        for (int n; (n = b.ReadInt32()) != 0; ) all.Write(b.ReadBytes(n), 0, n);
                        data = all.ToArray();
                    }
                    else
                    {
                        int n = b.ReadUInt16();
                        if (n == 0xFFFF) return null;
                        data = b.ReadBytes(n);
                    }
                    return (type >= 0xE7 ? Encoding.Unicode : Encoding.GetEncoding(28591)).GetString(data);
                }
                default:
                    // Only integer, bit, float, datetime, decimal and character parameters are
                    // read. Any other type, such as VARBINARY, throws NotSupportedException here,
                    // where SQL Server would accept it.
                    throw new NotSupportedException("Parameter type 0x" + type.ToString("X2") + " is not supported by the SQL Server stand-in.");
            }
        }
    }
}
