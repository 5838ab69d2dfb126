/*
 * Calls a remote HTTP service that requires a logon. TestConnectionAsync posts the login and
 * password and keeps the returned token. AddMovements and GetEmployees log on first when no token
 * is held and send the token in the Authorization header. A 401 reply clears the token, so the
 * next call logs on again. The HttpClient is static, so all instances share it and its headers,
 * and each constructor replaces it. The nested classes are JSON shapes. GetEmployees returns the
 * raw response text and leaves parsing to the caller.
 */
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using track.infrastructure.logging;

namespace time.track.logic
{
    public class TalentiaApi
    {
        /// <summary>
        /// Null or empty means no logon is held. TestConnectionAsync and a 401 reply both reset it.
        /// </summary>
        public string Token;
        private readonly Logic _logic;

        //============================================================================================

        private static HttpClient client;
        readonly HttpMessageHandler handler = new HttpClientHandler();

        private readonly string _url;
        private readonly string Login;
        private readonly string Password;

        public TalentiaApi(Logic logic, string url, string login, string password)
        {
            _logic = logic;
            _url = url;

            // A trailing slash makes relative paths such as "interop/logon" append to the base
            // path. Without it, URI resolution would replace the base's last segment.
            if (!_url.EndsWith("/"))
            {
                _url = _url + "/";
            }

            client = new HttpClient(handler)
            {
                BaseAddress = new System.Uri(_url),
                Timeout = new System.TimeSpan(0, 1, 0),
            };

            client.DefaultRequestHeaders.Add("ContentType", "application/json");

            Login = login;
            Password = password;
        }

        /// <summary>
        /// Posts {UserName, Password} as JSON. On success the token comes from the response's
        /// "token" field. On any other status the token is set to "". Network errors and timeouts
        /// are not caught here and reach the caller.
        /// </summary>
        public async Task<bool> TestConnectionAsync()
        {
            var body = JsonConvert.SerializeObject(new { UserName = Login, Password = Password });
            var content = new StringContent(body, Encoding.UTF8, "application/json");
            var response = await client.PostAsync("interop/logon", content);

            if (response.IsSuccessStatusCode)
            {
                var str = await response.Content.ReadAsStringAsync().ConfigureAwait(false);

                var ret = JsonConvert.DeserializeObject<LogonResponse>(str);

                Token = ret.token;
            }
            else
                Token = "";

            return response.IsSuccessStatusCode;
        }

        public class LogonResponse
        {
            public string token { get; set; }
        }

        public class COMPANYRELATIONSHIP
        {
            public int PERSON_ID { get; set; }
            public System.DateTime DataDeAdimissao { get; set; }
            public System.DateTime DataDeInativacao { get; set; }
        }

        public class Data
        {
            public List<PERSON> PERSON { get; set; }
        }

        public class PERSON
        {
            public int PERSON_ID { get; set; }
            public string NomeDeColaborador { get; set; }
            public string Genero { get; set; }
            public System.DateTime DataDeNascimento { get; set; }
            public string NumeroDeFuncionario { get; set; }
            public List<COMPANYRELATIONSHIP> _COMPANYRELATIONSHIP { get; set; }
        }

        public class Root
        {
            public Data data { get; set; }
        }

        public class Movements
        {
            public string UserIdentifier { get; set; }
            public string Startdate { get; set; }
            public string Enddate { get; set; }
        }

        /// <summary>
        /// Add Movements: submits the movements as json.
        /// POST interop/skill/V1/LAACCB_TimeTrackerZalranex?r=0
        /// </summary>
        public async Task<bool> AddMovements(Movements movements)
        {
            try
            {
                // Logs on only when no token is held. A token the service refuses is cleared, so the
                // next call logs on again.
                if (string.IsNullOrEmpty(Token))
                {
                    if (await TestConnectionAsync())
                    {
                        //set the bearer
                        client.DefaultRequestHeaders.Remove("Authorization");
                        // Removing the header first stops a stale token from staying beside the
                        // new one after a re-logon.
                        client.DefaultRequestHeaders.Add("Authorization", "TalentiaBearer " + Token);
                    }
                    else
                        return false;
                }
                else if (!client.DefaultRequestHeaders.Contains("Authorization"))
                {
                    // Covers a token that is held while the shared client lacks the header, such
                    // as after a constructor built a new client.
                    client.DefaultRequestHeaders.Add("Authorization", "TalentiaBearer " + Token);
                }

                if (!string.IsNullOrEmpty(Token))
                {
                    var json = JsonConvert.SerializeObject(movements);

                    var content = new StringContent(json, Encoding.UTF8, "application/json");
                    var rawMessage = await client.PostAsync("interop/skill/V1/LAACCB_TimeTrackerZalranex?r=0", content).ConfigureAwait(false);
                    var rawMsg = await rawMessage.Content.ReadAsStringAsync().ConfigureAwait(false);

                    AppLog.Log.Debug("Message (json): " + json);
                    AppLog.Log.Debug("Response message: " + rawMsg);

                    // Only a 401 clears the token. Other failures keep it and simply return false.
                    if (rawMessage.StatusCode == HttpStatusCode.Unauthorized)
                        Token = "";

                    return rawMessage.IsSuccessStatusCode;
                }
            }
            catch { }

            return false;
        }

        /// <summary>
        /// Uses the same logon steps as AddMovements, but exceptions are not caught here. Returns
        /// the raw response JSON, or "" when the logon fails, no token is held or the request
        /// fails.
        /// </summary>
        public async Task<string> GetEmployees()
        {
            if (string.IsNullOrEmpty(Token))
            {
                if (await TestConnectionAsync())
                {
                    //set the bearer
                    client.DefaultRequestHeaders.Remove("Authorization");
                    client.DefaultRequestHeaders.Add("Authorization", "TalentiaBearer " + Token);
                }
                else
                    return "";
            }
            else if (!client.DefaultRequestHeaders.Contains("Authorization"))
            {
                client.DefaultRequestHeaders.Add("Authorization", "TalentiaBearer " + Token);
            }

            if (!string.IsNullOrEmpty(Token))
            {
                // Sends a page size of 999999 in a single request. No further pages are requested.
                var content = new StringContent("{ \"PageSize\": 999999 }", Encoding.UTF8, "application/json");
                var response = await client.PostAsync("interop/skill/V1/LAACCB_TimeTrackerGetPerson_Zalranex", content);

                if (response.IsSuccessStatusCode)
                    return await response.Content.ReadAsStringAsync();

                if (response.StatusCode == HttpStatusCode.Unauthorized)
                    Token = "";
            }

            return "";
        }
    }
}
