using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using Xunit;

namespace Program.Tests
{
    /// <summary>
    /// Starts the SQL Server stand-in of stubs/SqlServer on a free port of 127.0.0.1 with a fresh
    /// data file, and installs the database there through the data layer's CheckDatabaseVersion, as
    /// the programs do at their start.
    /// </summary>
    public sealed class DatabaseFixture : IDisposable
    {
        public const string AppVersion = "1.0.0";
        private readonly Process _server;

        public string ConnectionString { get; }

        /// <summary>The program folder: the test's output, which holds Database\ with the install scripts.</summary>
        public string RootPath { get; } = AppDomain.CurrentDomain.BaseDirectory;

        public DatabaseFixture()
        {
            string repo = RootPath;
            while (!File.Exists(Path.Combine(repo, "Program.sln")))
                repo = Path.GetDirectoryName(repo.TrimEnd(Path.DirectorySeparatorChar));
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            string data = Path.Combine(Path.GetTempPath(), "tt-db-" + Guid.NewGuid().ToString("N") + ".sqlite");
            _server = Process.Start(new ProcessStartInfo("dotnet",
                $"\"{Path.Combine(repo, "stubs", "SqlServer", "bin", "Debug", "net10.0", "SqlServer.dll")}\" --port {port} --data \"{data}\"")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
            });
            string line;
            while ((line = _server.StandardOutput.ReadLine()) != null && !line.Contains("listening")) { }
            ConnectionString = $"Data Source=127.0.0.1,{port};Initial Catalog=timetrack;User ID=sa;Password=stand-in";
            new DataLayer.DataLayer("", RootPath, ConnectionString, false, "").CheckDatabaseVersion(RootPath, "PT", AppVersion);
        }

        public void Dispose()
        {
            if (!_server.HasExited) _server.Kill();
        }
    }

    [CollectionDefinition("database")]
    public class DatabaseCollection : ICollectionFixture<DatabaseFixture> { }
}
