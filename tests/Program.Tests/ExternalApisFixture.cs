using System;
using System.Diagnostics;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Program.Tests
{
    /// <summary>
    /// Starts the outside-services stand-in of stubs/ExternalApis on a free port of 127.0.0.1 with a
    /// data file written here: the log-ins it accepts and what it serves. What clients send is
    /// stored back into that file, which Received reads.
    /// </summary>
    public sealed class ExternalApisFixture : IDisposable
    {
        public const string SapLogin = "sap-user", SapPassword = "sap-pass";
        public const string TalentiaLogin = "talentia-user", TalentiaPassword = "talentia-pass";
        private readonly Process _server;
        private readonly string _data;

        /// <summary>http://127.0.0.1:port, with no trailing slash.</summary>
        public string Url { get; }

        public ExternalApisFixture()
        {
            _data = Path.Combine(Path.GetTempPath(), "tt-apis-" + Guid.NewGuid().ToString("N") + ".json");
            File.WriteAllText(_data, new JObject
            {
                ["sap"] = new JObject
                {
                    ["login"] = SapLogin,
                    ["password"] = SapPassword,
                    ["absences"] = new JArray(new JObject { ["Moabw"] = "19", ["Subty"] = "0200", ["Begda"] = "2024-01-01", ["Endda"] = "9999-12-31", ["Atext"] = "Doença" })
                },
                ["talentia"] = new JObject
                {
                    ["login"] = TalentiaLogin,
                    ["password"] = TalentiaPassword,
                    ["persons"] = new JArray(new JObject { ["PERSON_ID"] = 7, ["NomeDeColaborador"] = "Rita Lopes", ["NumeroDeFuncionario"] = "0042", ["DataDeNascimento"] = "1990-05-02T00:00:00" })
                },
                ["sgm"] = new JObject { ["closedWorkOrders"] = new JArray("71002") }
            }.ToString());
            _server = StandIns.Start("ExternalApis", _data, out int port);
            // The stand-in logs each request: keep reading so that its output never fills up.
            System.Threading.Tasks.Task.Run(() => _server.StandardOutput.ReadToEnd());
            Url = "http://127.0.0.1:" + port;
        }

        /// <summary>What the stand-in has stored under section.key, e.g. ("sap", "received").</summary>
        public JArray Received(string section, string key)
        {
            var data = JsonConvert.DeserializeObject<JObject>(File.ReadAllText(_data), new JsonSerializerSettings { DateParseHandling = DateParseHandling.None });
            return (JArray)data[section]?[key] ?? new JArray();
        }

        public void Dispose()
        {
            if (!_server.HasExited) _server.Kill();
        }
    }
}
