// Stand-in for SQL Server: listens on 127.0.0.1 and speaks just enough TDS 7.4 (PRELOGIN without
// encryption, LOGIN7, SQL batches, RPC) for Mono's System.Data.SqlClient, handing every statement
// to SqlEngine (SQLite). Not the real server: no TLS, no authentication, no transactions.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

namespace SqlServerStub
{
    public class TdsServer
    {
        const int PacketSize = 4096;
        readonly SqlEngine engine;
        readonly object gate = new object();
        TcpListener listener;

        /// <summary>Opens (or makes) the SQLite database file.</summary>
        public TdsServer(string dbFile) { engine = new SqlEngine(dbFile); }

        /// <summary>Listens on 127.0.0.1 at port (0: any free port) and returns the port.</summary>
        public int Start(int port)
        {
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            new Thread(Accept) { IsBackground = true }.Start();
            return ((IPEndPoint)listener.LocalEndpoint).Port;
        }

        /// <summary>Stops listening and closes the database file.</summary>
        public void Stop()
        {
            if (listener != null) listener.Stop();
            lock (gate) engine.Dispose();
        }

        /// <summary>Runs a script: batches separated by lines holding only GO.</summary>
        public void RunScript(string script)
        {
            lock (gate)
                foreach (var batch in Regex.Split(script, @"^\s*GO\s*$", RegexOptions.Multiline | RegexOptions.IgnoreCase))
                    engine.Run(batch, new Dictionary<string, object>(), r => { });
        }

        void Accept()
        {
            while (true)
            {
                TcpClient client;
                try { client = listener.AcceptTcpClient(); }
                catch (Exception) { return; }   // stopped
                new Thread(() => Serve(client)) { IsBackground = true }.Start();
            }
        }

        void Serve(TcpClient client)
        {
            using (client)
            {
                try
                {
                    var s = client.GetStream();
                    byte type;
                    byte[] msg;
                    while ((msg = Read(s, out type)) != null)
                    {
                        var t = new Tokens();
                        if (type == 0x12) t.PreLogin();
                        else if (type == 0x10) Login(t, msg);
                        else if (type == 0x01) Batch(t, msg);
                        else if (type == 0x03) Rpc(t, msg);
                        else t.Done(0xFD, 0x20, 0, 0);   // attention: acknowledge
                        Send(s, t.ToArray());
                    }
                }
                catch (IOException) { }
                catch (SocketException) { }
                catch (ObjectDisposedException) { }
            }
        }

        /// <summary>One message: packets up to the one marked end-of-message, headers dropped.</summary>
        static byte[] Read(Stream s, out byte type)
        {
            var body = new MemoryStream();
            var head = new byte[8];
            type = 0;
            do
            {
                if (!Fill(s, head)) return null;
                type = head[0];
                var part = new byte[((head[2] << 8) | head[3]) - 8];
                if (!Fill(s, part)) return null;
                body.Write(part, 0, part.Length);
            } while ((head[1] & 1) == 0);
            return body.ToArray();
        }

        static bool Fill(Stream s, byte[] buf)
        {
            for (int n = 0, got; n < buf.Length; n += got)
                if ((got = s.Read(buf, n, buf.Length - n)) == 0) return false;
            return true;
        }

        /// <summary>Sends a reply as tabular-result packets of at most PacketSize bytes.</summary>
        static void Send(Stream s, byte[] data)
        {
            int at = 0, id = 1;
            do
            {
                int n = Math.Min(PacketSize - 8, data.Length - at), len = n + 8;
                var packet = new byte[len];
                packet[0] = 4;
                packet[1] = (byte)(at + n == data.Length ? 1 : 0);
                packet[2] = (byte)(len >> 8);
                packet[3] = (byte)len;
                packet[6] = (byte)id++;
                Array.Copy(data, at, packet, 8, n);
                s.Write(packet, 0, len);
                at += n;
            } while (at < data.Length);
        }

        static void Login(Tokens t, byte[] msg)
        {
            // LOGIN7: ibDatabase and cchDatabase sit at offsets 68 and 70.
            int offset = BitConverter.ToUInt16(msg, 68), chars = BitConverter.ToUInt16(msg, 70);
            // The name is only echoed back in the environment change, and every query still goes
            // to the one SQLite file. In SQL Server it selects the database.
            var database = chars > 0 ? Encoding.Unicode.GetString(msg, offset, chars * 2) : "master";
            t.Token(0xE3, b => { b.Write((byte)1); Tokens.BVarchar(b, database); Tokens.BVarchar(b, "master"); });
            t.Token(0xE3, b => { b.Write((byte)7); b.Write((byte)5); b.Write(Tokens.Collation); b.Write((byte)0); });
            t.Token(0xE3, b => { b.Write((byte)4); Tokens.BVarchar(b, PacketSize.ToString()); Tokens.BVarchar(b, PacketSize.ToString()); });
            t.Token(0xAD, b =>
            {
                b.Write((byte)1);                             // interface: T-SQL
                b.Write(new byte[] { 0x74, 0, 0, 4 });        // TDS 7.4
                Tokens.BVarchar(b, "SQL Server stand-in");
                b.Write(new byte[] { 12, 0, 0x07, 0xD0 });    // version 12.0.2000
            });
            t.Done(0xFD, 0, 0, 0);
        }

        void Batch(Tokens t, byte[] msg)
        {
            int skip = BitConverter.ToInt32(msg, 0);   // ALL_HEADERS
            var sql = Encoding.Unicode.GetString(msg, skip, msg.Length - skip);
            Execute(t, false, each => engine.Run(sql, new Dictionary<string, object>(), each));
        }

        void Rpc(Tokens t, byte[] msg)
        {
            var b = new BinaryReader(new MemoryStream(msg));
            b.BaseStream.Position = b.ReadInt32();   // ALL_HEADERS
            int nameLength = b.ReadUInt16();
            // Of the numbered special procedures, only sp_executesql (10) is handled. Any other id
            // gives the name "?", which then fails in RunProcedure as a procedure that can't be
            // found; SQL Server runs sp_prepare, sp_execute and the others.
            string name = nameLength == 0xFFFF ? (b.ReadUInt16() == 10 ? "sp_executesql" : "?")
                : Encoding.Unicode.GetString(b.ReadBytes(nameLength * 2));
            b.ReadUInt16();   // option flags
            var values = new List<KeyValuePair<string, object>>();
            try
            {
                while (b.BaseStream.Position < msg.Length && msg[b.BaseStream.Position] < 0x80)
                {
                    var param = Encoding.Unicode.GetString(b.ReadBytes(b.ReadByte() * 2)).ToLowerInvariant();
                    b.ReadByte();   // status flags
                    values.Add(new KeyValuePair<string, object>(param.StartsWith("@") ? param : "@" + param, Tokens.ReadValue(b)));
                }
            }
            catch (Exception e)
            {
                Execute(t, true, each => { throw e; });
                return;
            }
            bool executeSql = name.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase);
            var args = new Dictionary<string, object>();
            for (int i = executeSql ? 2 : 0; i < values.Count; i++) args[values[i].Key] = values[i].Value;
            if (executeSql)
                Execute(t, true, each => engine.Run((string)values[0].Value, args, each));
            else
                Execute(t, true, each => engine.RunProcedure(name, args, each));
        }

        /// <summary>Writes each statement's results, or the error that stopped the batch.</summary>
        void Execute(Tokens t, bool rpc, Action<Action<Result>> run)
        {
            byte done = rpc ? (byte)0xFF : (byte)0xFD;
            try
            {
                lock (gate) run(r => t.Result(r, done));
            }
            catch (Exception e)
            {
                t.Error(e.Message.Replace("\r", "").Replace("\n", ": "));
                t.Done(done, 0x02, 0, 0);
            }
            if (rpc)
            {
                // The return status is always 0 here, whereas SQL Server sends the value the
                // procedure returned.
                t.W.Write((byte)0x79);   // RETURNSTATUS 0
                t.W.Write(0);
                t.Done(0xFE, 0, 0, 0);
            }
            else t.Done(0xFD, 0, 0, 0);
        }
    }
}
