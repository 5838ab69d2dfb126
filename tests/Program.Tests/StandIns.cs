using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;

namespace Program.Tests
{
    /// <summary>
    /// Starts a stand-in of stubs/ (stubs/NAME/bin/Debug/net10.0/NAME.dll) on a free port of
    /// 127.0.0.1 with the given data file, and waits until it listens.
    /// </summary>
    public static class StandIns
    {
        public static Process Start(string name, string dataFile, out int port)
        {
            string repo = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(repo, "Program.sln")))
                repo = Path.GetDirectoryName(repo.TrimEnd(Path.DirectorySeparatorChar));
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            var server = Process.Start(new ProcessStartInfo("dotnet",
                $"\"{Path.Combine(repo, "stubs", name, "bin", "Debug", "net10.0", name + ".dll")}\" --port {port} --data \"{dataFile}\"")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
            });
            string line;
            while ((line = server.StandardOutput.ReadLine()) != null && !line.Contains("listening")) { }
            return server;
        }

        /// <summary>The connection string of a SQL Server stand-in on that port.</summary>
        public static string SqlConnectionString(int port)
        {
            return $"Data Source=127.0.0.1,{port};Initial Catalog=timetrack;User ID=sa;Password=stand-in";
        }
    }
}
