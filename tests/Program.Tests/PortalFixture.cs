using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Xunit;

namespace Program.Tests
{
    /// <summary>
    /// Serves the portal as README says, through track_portal/serve.sh on free ports of
    /// 127.0.0.1 with a temporary run folder (the SQL Server and outside-services stand-ins,
    /// mono-fastcgi-server4 and nginx with its generated configuration), and installs the
    /// database there with the program's own CheckDatabaseVersion. The outside services answer
    /// one street for reverse geocoding.
    /// </summary>
    public sealed class PortalFixture : IDisposable
    {
        public const string Street = "Rua Augusta";
        private readonly Process _host;
        private readonly string _run;

        public string Url { get; }

        public string ConnectionString { get; }

        /// <summary>The test's folder, which holds Database\ with the install scripts.</summary>
        public string RootPath { get; } = AppDomain.CurrentDomain.BaseDirectory;

        /// <summary>The copy of the site the host serves.</summary>
        public string SitePath { get; }

        public PortalFixture()
        {
            string repo = RootPath;
            while (!File.Exists(Path.Combine(repo, "Program.sln")))
                repo = Path.GetDirectoryName(repo.TrimEnd(Path.DirectorySeparatorChar));
            string run = _run = Path.Combine(Path.GetTempPath(), "tt-portal-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(run);
            SitePath = Path.Combine(run, "site");
            File.WriteAllText(Path.Combine(run, "external-apis.json"),
                "{\"geocode\":{\"places\":[{\"lat\":38.7100,\"lon\":-9.1370,\"road\":\"" + Street + "\"}]}}");
            int port = FreePort(), sqlPort = FreePort();
            _host = Process.Start(new ProcessStartInfo("bash",
                $"\"{Path.Combine(repo, "track_portal", "serve.sh")}\" --port {port} --sql-port {sqlPort} --apis-port {FreePort()} --fastcgi-port {FreePort()} --dir \"{run}\"")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
            });
            string line;
            while ((line = _host.StandardOutput.ReadLine()) != null && !line.StartsWith("Portal:")) { }
            Url = "http://127.0.0.1:" + port;
            ConnectionString = $"Data Source=127.0.0.1,{sqlPort};Initial Catalog=timetrack;User ID=sa;Password=stand-in";
            for (int i = 0; i < 120 && !Answers(Url + "/Login.aspx"); i++)
                Thread.Sleep(500);
            new DataLayer.DataLayer("", RootPath, ConnectionString, false, "").CheckDatabaseVersion(RootPath, "PT", DatabaseFixture.AppVersion);
        }

        private static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        private static bool Answers(string url)
        {
            try
            {
                var request = (HttpWebRequest)WebRequest.Create(url);
                request.Timeout = 60000;
                using (var response = (HttpWebResponse)request.GetResponse())
                    return response.StatusCode == HttpStatusCode.OK;
            }
            catch (WebException)
            {
                return false;
            }
        }

        /// <summary>Stops the host as Ctrl-C would: serve.sh then stops what it started.</summary>
        public void Dispose()
        {
            if (!_host.HasExited)
            {
                Process.Start("kill", _host.Id.ToString()).WaitForExit();
                _host.WaitForExit(20000);
            }
            Directory.Delete(_run, true);
        }
    }

    [CollectionDefinition("portal")]
    public class PortalCollection : ICollectionFixture<PortalFixture> { }
}
