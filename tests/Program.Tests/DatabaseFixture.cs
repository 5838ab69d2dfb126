using System;
using System.Diagnostics;
using System.IO;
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
            string data = Path.Combine(Path.GetTempPath(), "tt-db-" + Guid.NewGuid().ToString("N") + ".sqlite");
            _server = StandIns.Start("SqlServer", data, out int port);
            ConnectionString = StandIns.SqlConnectionString(port);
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
