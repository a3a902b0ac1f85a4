// Stand-in for SQL Server: the command that starts it. Not the real server.
//   mono SqlServerStub.exe --port N --db FILE [--init FILE.sql]
// --init runs the script only when FILE does not exist yet; the script's batches are separated by
// lines holding only GO, and inside a batch statements are separated by semicolons.
using System;
using System.IO;
using System.Threading;

namespace SqlServerStub
{
    static class Program
    {
        static int Main(string[] args)
        {
            int port = -1;
            string db = null, init = null;
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                if (args[i] == "--port") port = int.Parse(args[i + 1]);
                else if (args[i] == "--db") db = args[i + 1];
                else if (args[i] == "--init") init = args[i + 1];
            }
            if (port < 0 || db == null)
            {
                Console.Error.WriteLine("usage: SqlServerStub --port N --db FILE [--init FILE.sql]");
                return 2;
            }
            bool isNew = !File.Exists(db);
            var server = new TdsServer(db);
            if (isNew && init != null)
            {
                try { server.RunScript(File.ReadAllText(init)); }
                catch (Exception e)
                {
                    server.Stop();
                    File.Delete(db);
                    Console.Error.WriteLine("--init failed: " + e.Message);
                    return 1;
                }
            }
            port = server.Start(port);
            Console.WriteLine("SQL Server stand-in listening on 127.0.0.1:" + port);
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }
    }
}
