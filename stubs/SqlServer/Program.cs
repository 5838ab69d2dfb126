// Stand-in for Microsoft SQL Server. The program reaches SQL Server through System.Data.SqlClient
// (directly, through Dapper and through SqlHelper); this small TDS server accepts those
// connections on 127.0.0.1 and runs the T-SQL they send on SQLite, in one data file.
// Start: dotnet SqlServer.dll --port N --data FILE [--trace]
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace SqlServerStandIn
{
    static class Program
    {
        static int Main(string[] args)
        {
            int port = 0;
            string data = null;
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "--port" && i + 1 < args.Length) port = int.Parse(args[++i]);
                else if (args[i] == "--data" && i + 1 < args.Length) data = args[++i];
                else if (args[i] == "--trace") Database.Trace = true;
            }
            if (port <= 0 || string.IsNullOrEmpty(data))
            {
                Console.Error.WriteLine("usage: SqlServer --port N --data FILE");
                return 2;
            }
            var db = new Database(data);
            var listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Console.WriteLine("SQL Server stand-in listening on 127.0.0.1:" + port + ", data " + data);
            int spid = 50;
            while (true)
            {
                var client = listener.AcceptTcpClient();
                client.NoDelay = true;
                var session = new TdsSession(client, db, Interlocked.Increment(ref spid));
                new Thread(session.Run) { IsBackground = true }.Start();
            }
        }
    }
}
