// Stand-in for the outside HTTP services the program calls, so that they can be run and tested here:
//   /uman/...      the HR "uMan" API of the service (client: timetrack/src/uManWS.cs)
//   /sap...        the SAP web service, SOAP over HTTP with Basic auth (time.track.logic/src/time/track/logic/SAP.cs)
//   /talentia/...  the Talentia "interop" API (time.track.logic/src/time/track/logic/TalentiaApi.cs)
//   /sgm/...       the SGM work-order API (time.track.logic/src/time/track/logic/SGMApi.cs)
//   /geocode/...   reverse geocoding for the street names of track_portal/src/AllMovements.aspx.cs
// Started as: dotnet ExternalApis.dll --port N --data FILE. It listens on 127.0.0.1 only. FILE is a
// JSON file read at start (created if missing); what it serves comes from it and what clients
// send is stored back into it.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading.Tasks;
using System.Xml.Linq;

namespace ExternalApis
{
    public static class Program
    {
        private const string SapUrn = "urn:sap-com:document:sap:soap:functions:mc-style";

        // SAP list operations and the data-file key under "sap" whose rows they return.
        private static readonly Dictionary<string, string> SapLists = new Dictionary<string, string>
        {
            { "ZhrWsListagemHorarios", "schedules" },
            { "ZhrWsListagemAusencias", "absences" }
        };

        // SAP export operations: their items are stored under "sap" -> "received".
        private static readonly HashSet<string> SapExports = new HashSet<string>
        {
            "ZhrWsFaltas", "ZhrWsHorasextra", "ZhrWsAfetacaocustos", "ZhrWsSubDeslocacao"
        };

        // Accented names stay readable in replies and in the data file.
        private static readonly JsonSerializerOptions JsonOut = new JsonSerializerOptions { WriteIndented = false, Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
        private static readonly JsonSerializerOptions JsonFile = new JsonSerializerOptions { WriteIndented = true, Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

        private static readonly object Sync = new object();
        private static readonly HashSet<string> Tokens = new HashSet<string>();
        private static JsonObject data;
        private static string dataFile;

        public static int Main(string[] args)
        {
            int port = 0;
            for (int i = 0; i + 1 < args.Length; i++)
            {
                if (args[i] == "--port") port = int.Parse(args[i + 1]);
                if (args[i] == "--data") dataFile = args[i + 1];
            }
            if (port <= 0 || string.IsNullOrEmpty(dataFile))
            {
                Console.Error.WriteLine("usage: ExternalApis --port N --data FILE");
                return 2;
            }

            if (File.Exists(dataFile))
            {
                data = JsonNode.Parse(File.ReadAllText(dataFile)).AsObject();
            }
            else
            {
                data = new JsonObject();
                Save();
            }

            var listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            Console.WriteLine("ExternalApis listening on http://127.0.0.1:" + port + "/, data " + dataFile);
            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                Task.Run(() => Handle(context));
            }
        }

        private static void Handle(HttpListenerContext context)
        {
            HttpListenerRequest request = context.Request;
            string path = request.Url.AbsolutePath.TrimEnd('/');
            string body = "";
            using (var reader = new StreamReader(request.InputStream, Encoding.UTF8))
            {
                body = reader.ReadToEnd();
            }

            Reply reply;
            try
            {
                if (Is(request, "POST", path, "/uman/api/login")) reply = UManLogin(body);
                else if (Is(request, "GET", path, "/uman/api/employees")) reply = UManEmployees(request);
                else if (request.HttpMethod == "POST" && (Same(path, "/sap") || path.StartsWith("/sap/", StringComparison.OrdinalIgnoreCase))) reply = Sap(request, body);
                else if (Is(request, "POST", path, "/talentia/interop/logon")) reply = TalentiaLogon(body);
                else if (Is(request, "POST", path, "/talentia/interop/skill/V1/LAACCB_TimeTrackerZalranex")) reply = TalentiaMovements(request, body);
                else if (Is(request, "POST", path, "/talentia/interop/skill/V1/LAACCB_TimeTrackerGetPerson_Zalranex")) reply = TalentiaPersons(request, body);
                else if (Is(request, "POST", path, "/sgm/api/WorkOrderEmployeeTimes/Multiple")) reply = SgmTimes(body);
                else if (Is(request, "GET", path, "/geocode/reverse")) reply = Geocode(request);
                else reply = Json(404, new JsonObject { ["error"] = "no route " + request.HttpMethod + " " + path });
            }
            catch (Exception ex)
            {
                // Unreadable JSON or XML, or a value of the wrong type.
                reply = Json(400, new JsonObject { ["error"] = ex.Message });
            }

            Console.WriteLine(request.HttpMethod + " " + request.Url.PathAndQuery + " -> " + reply.Status);
            HttpListenerResponse response = context.Response;
            response.StatusCode = reply.Status;
            response.ContentType = reply.ContentType;
            if (reply.Status == 401 && path.StartsWith("/sap", StringComparison.OrdinalIgnoreCase))
            {
                response.AddHeader("WWW-Authenticate", "Basic realm=\"SAP\"");
            }
            byte[] bytes = Encoding.UTF8.GetBytes(reply.Body);
            response.ContentLength64 = bytes.Length;
            response.OutputStream.Write(bytes, 0, bytes.Length);
            response.Close();
        }

        // ---------------------------------------------------------------- uMan (HR API)

        private static Reply UManLogin(string body)
        {
            JsonNode sent = JsonNode.Parse(body);
            if (!CredentialsMatch("uman", Text(sent?["login"]), Text(sent?["password"])))
            {
                return Json(401, new JsonObject { ["error"] = "invalid login" });
            }
            return Json(200, new JsonObject { ["token"] = NewToken("uman") });
        }

        private static Reply UManEmployees(HttpListenerRequest request)
        {
            if (!HasToken(request, "uman", "Bearer "))
            {
                return Json(401, new JsonObject { ["error"] = "invalid token" });
            }

            // filter: text that the id, name or department must contain (empty: all);
            // days: those who left more than this many days ago are left out (absent: none).
            string filter = request.QueryString["filter"] ?? "";
            int days;
            bool byDays = int.TryParse(request.QueryString["days"], out days);
            var result = new JsonArray();
            lock (Sync)
            {
                foreach (JsonNode employee in Rows("uman", "employees"))
                {
                    string[] texts = { Text(employee["employeeId"]), Text(employee["name"]), Text(employee["departmentId"]), Text(employee["departmentDescription"]) };
                    if (filter != "" && !texts.Any(t => t != null && t.IndexOf(filter, StringComparison.OrdinalIgnoreCase) >= 0))
                    {
                        continue;
                    }
                    DateTime admission = Date(employee["admissionDate"]);
                    DateTime resignation = Date(employee["resignationDate"]);
                    if (byDays && resignation > admission && resignation < DateTime.Today.AddDays(-days))
                    {
                        continue;
                    }
                    result.Add(employee.DeepClone());
                }
            }
            return Json(200, result);
        }

        // ---------------------------------------------------------------- SAP (SOAP)

        private static Reply Sap(HttpListenerRequest request, string body)
        {
            if (!SapAuthorized(request.Headers["Authorization"]))
            {
                return new Reply(401, "text/xml; charset=utf-8", "<error>401 Unauthorized</error>");
            }

            XDocument document = XDocument.Parse(body);
            XNamespace envNs = document.Root.Name.Namespace;
            string contentType = envNs == "http://www.w3.org/2003/05/soap-envelope" ? "application/soap+xml; charset=utf-8" : "text/xml; charset=utf-8";
            XElement operation = document.Root.Elements().FirstOrDefault(e => e.Name.LocalName == "Body")?.Elements().FirstOrDefault();
            string name = operation?.Name.LocalName ?? "";

            var result = new XElement(XName.Get(name + "Response", SapUrn), new XAttribute(XNamespace.Xmlns + "n0", SapUrn));
            if (SapLists.ContainsKey(name))
            {
                // Rows are written as unprefixed <item> elements, one child per field.
                var list = new XElement("Result");
                lock (Sync)
                {
                    foreach (JsonNode row in Rows("sap", SapLists[name]))
                    {
                        list.Add(new XElement("item", row.AsObject().Select(p => new XElement(p.Key, Text(p.Value) ?? ""))));
                    }
                }
                result.Add(list);
            }
            else if (SapExports.Contains(name))
            {
                var items = new JsonArray();
                foreach (XElement item in operation.Descendants().Where(e => e.Name.LocalName == "item"))
                {
                    var row = new JsonObject();
                    foreach (XElement field in item.Elements())
                    {
                        row[field.Name.LocalName] = field.Value.Trim();
                    }
                    items.Add(row);
                }
                Store("sap", "received", new JsonObject { ["operation"] = name, ["receivedAt"] = Now(), ["items"] = items });
            }
            else
            {
                var fault = new XElement(envNs + "Fault", new XElement("faultstring", "unknown operation '" + name + "'"));
                return new Reply(500, contentType, Envelope(envNs, fault));
            }
            return new Reply(200, contentType, Envelope(envNs, result));
        }

        private static string Envelope(XNamespace envNs, XElement content)
        {
            var envelope = new XElement(envNs + "Envelope", new XAttribute(XNamespace.Xmlns + "soap", envNs.NamespaceName),
                new XElement(envNs + "Header"), new XElement(envNs + "Body", content));
            return envelope.ToString(SaveOptions.DisableFormatting);
        }

        private static bool SapAuthorized(string header)
        {
            if (header == null || !header.StartsWith("Basic ", StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }
            string pair;
            try
            {
                pair = Encoding.UTF8.GetString(Convert.FromBase64String(header.Substring(6).Trim()));
            }
            catch (FormatException)
            {
                return false;
            }
            int colon = pair.IndexOf(':');
            return colon > 0 && CredentialsMatch("sap", pair.Substring(0, colon), pair.Substring(colon + 1));
        }

        // ---------------------------------------------------------------- Talentia

        private static Reply TalentiaLogon(string body)
        {
            JsonNode sent = JsonNode.Parse(body);
            if (!CredentialsMatch("talentia", Text(sent?["UserName"]), Text(sent?["Password"])))
            {
                return Json(401, new JsonObject { ["error"] = "invalid user name or password" });
            }
            return Json(200, new JsonObject { ["token"] = NewToken("talentia") });
        }

        private static Reply TalentiaMovements(HttpListenerRequest request, string body)
        {
            if (!HasToken(request, "talentia", "TalentiaBearer "))
            {
                return Json(401, new JsonObject { ["error"] = "invalid token" });
            }
            JsonObject movement = JsonNode.Parse(body).AsObject();
            movement["receivedAt"] = Now();
            Store("talentia", "movements", movement);
            return Json(200, movement.DeepClone());
        }

        private static Reply TalentiaPersons(HttpListenerRequest request, string body)
        {
            if (!HasToken(request, "talentia", "TalentiaBearer "))
            {
                return Json(401, new JsonObject { ["error"] = "invalid token" });
            }
            int pageSize = int.MaxValue;
            JsonNode sent = string.IsNullOrWhiteSpace(body) ? null : JsonNode.Parse(body);
            if (sent?["PageSize"] != null)
            {
                pageSize = sent["PageSize"].GetValue<int>();
            }
            var persons = new JsonArray();
            lock (Sync)
            {
                foreach (JsonNode person in Rows("talentia", "persons").Take(pageSize))
                {
                    persons.Add(person.DeepClone());
                }
            }
            return Json(200, new JsonObject { ["data"] = new JsonObject { ["PERSON"] = persons } });
        }

        // ---------------------------------------------------------------- SGM

        private static Reply SgmTimes(string body)
        {
            // Each entry is echoed with its fields as text (the client matches them back as text)
            // and a responseData: "5" with a "closed" message when the work order is listed in
            // sgm.closedWorkOrders of the data file, else "0".
            JsonArray sent = JsonNode.Parse(body).AsArray();
            var answer = new JsonArray();
            lock (Sync)
            {
                var closed = new HashSet<string>(Rows("sgm", "closedWorkOrders").Select(Text));
                foreach (JsonNode entry in sent)
                {
                    string workOrderId = Text(entry["workOrderId"]);
                    bool isClosed = closed.Contains(workOrderId);
                    var response = new JsonObject
                    {
                        ["result"] = isClosed ? "5" : "0",
                        ["message"] = isClosed ? "Ordem de trabalho fechada" : "OK"
                    };
                    var item = new JsonObject
                    {
                        ["workOrderId"] = workOrderId,
                        ["date"] = Text(entry["date"]),
                        ["duration"] = Text(entry["duration"]),
                        ["employeeCode"] = Text(entry["employeeCode"]),
                        ["responseData"] = response
                    };
                    answer.Add(item);
                    JsonObject stored = item.DeepClone().AsObject();
                    stored["receivedAt"] = Now();
                    Rows("sgm", "received").Add(stored);
                }
                Save();
            }
            return Json(200, answer);
        }

        // ---------------------------------------------------------------- reverse geocoding

        private static Reply Geocode(HttpListenerRequest request)
        {
            double lat = double.Parse(request.QueryString["lat"] ?? "", CultureInfo.InvariantCulture);
            double lon = double.Parse(request.QueryString["lon"] ?? "", CultureInfo.InvariantCulture);
            JsonNode nearest = null;
            double best = double.MaxValue;
            lock (Sync)
            {
                foreach (JsonNode place in Rows("geocode", "places"))
                {
                    double distance = DistanceKm(lat, lon, place["lat"].GetValue<double>(), place["lon"].GetValue<double>());
                    if (distance < best)
                    {
                        best = distance;
                        nearest = place;
                    }
                }
            }
            if (nearest == null)
            {
                return Json(404, new JsonObject { ["error"] = "Unable to geocode" });
            }
            string road = Text(nearest["road"]) ?? "";
            return Json(200, new JsonObject
            {
                ["lat"] = lat.ToString(CultureInfo.InvariantCulture),
                ["lon"] = lon.ToString(CultureInfo.InvariantCulture),
                ["display_name"] = Text(nearest["displayName"]) ?? road,
                ["address"] = new JsonObject { ["road"] = road, ["city"] = Text(nearest["city"]) ?? "" }
            });
        }

        private static double DistanceKm(double lat1, double lon1, double lat2, double lon2)
        {
            double toRad = Math.PI / 180;
            double dLat = (lat2 - lat1) * toRad;
            double dLon = (lon2 - lon1) * toRad;
            double a = Math.Sin(dLat / 2) * Math.Sin(dLat / 2) + Math.Cos(lat1 * toRad) * Math.Cos(lat2 * toRad) * Math.Sin(dLon / 2) * Math.Sin(dLon / 2);
            return 6371 * 2 * Math.Atan2(Math.Sqrt(a), Math.Sqrt(1 - a));
        }

        // ---------------------------------------------------------------- helpers

        private static bool CredentialsMatch(string service, string login, string password)
        {
            lock (Sync)
            {
                string expectedLogin = Text(Section(service)["login"]);
                string expectedPassword = Text(Section(service)["password"]) ?? "";
                return !string.IsNullOrEmpty(expectedLogin) && login == expectedLogin && (password ?? "") == expectedPassword;
            }
        }

        private static string NewToken(string service)
        {
            string token = Guid.NewGuid().ToString("N");
            lock (Sync)
            {
                Tokens.Add(service + ":" + token);
            }
            return token;
        }

        private static bool HasToken(HttpListenerRequest request, string service, string scheme)
        {
            string header = request.Headers["Authorization"];
            if (header == null || !header.StartsWith(scheme, StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }
            lock (Sync)
            {
                return Tokens.Contains(service + ":" + header.Substring(scheme.Length).Trim());
            }
        }

        private static JsonObject Section(string name)
        {
            if (!(data[name] is JsonObject section))
            {
                section = new JsonObject();
                data[name] = section;
            }
            return section;
        }

        private static JsonArray Rows(string section, string key)
        {
            JsonObject parent = Section(section);
            if (!(parent[key] is JsonArray array))
            {
                array = new JsonArray();
                parent[key] = array;
            }
            return array;
        }

        private static void Store(string section, string key, JsonNode value)
        {
            lock (Sync)
            {
                Rows(section, key).Add(value.DeepClone());
                Save();
            }
        }

        private static void Save()
        {
            string temp = dataFile + ".tmp";
            File.WriteAllText(temp, data.ToJsonString(JsonFile));
            File.Move(temp, dataFile, true);
        }

        private static string Text(JsonNode node)
        {
            if (node == null) return null;
            if (node is JsonValue value && value.TryGetValue(out string s)) return s;
            return node.ToJsonString();
        }

        private static DateTime Date(JsonNode node)
        {
            DateTime date;
            return DateTime.TryParse(Text(node), CultureInfo.InvariantCulture, DateTimeStyles.None, out date) ? date : DateTime.MinValue;
        }

        private static string Now()
        {
            return DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture);
        }

        private static bool Same(string a, string b)
        {
            return string.Equals(a, b, StringComparison.OrdinalIgnoreCase);
        }

        private static bool Is(HttpListenerRequest request, string method, string path, string route)
        {
            return request.HttpMethod == method && Same(path, route);
        }

        private static Reply Json(int status, JsonNode body)
        {
            return new Reply(status, "application/json; charset=utf-8", body.ToJsonString(JsonOut));
        }

        private sealed class Reply
        {
            public readonly int Status;
            public readonly string ContentType;
            public readonly string Body;

            public Reply(int status, string contentType, string body)
            {
                Status = status;
                ContentType = contentType;
                Body = body;
            }
        }
    }
}
