/*
 * Posts a login, password, client id and app name as JSON to a token-login endpoint and turns the
 * reply into an AiLoginResult. FromConfig builds the endpoint from the ApiUrl app setting, and
 * Login is a blocking wrapper over LoginAsync. Failures come back as a result with Success false
 * and an ErrorMessage rather than as an exception: a missing URL, a non-success status, an empty
 * or unparseable body, a missing userDto or access token, or a transport error. A login counts as
 * successful only when the reply carries a non-blank userDto.accessToken.
 */
using System;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Configuration;
using System.Net;


namespace time.track.logic
{
    /// <summary>
    /// Outcome of one login call. Token holds the same value as AccessToken in every branch.
    /// RawJson carries the response body whenever one was read, failures included.
    /// </summary>
    public class AiLoginResult
    {
        public bool Success { get; set; }
        public string Token { get; set; }
        public string AccessToken { get; set; }
        public string RefreshToken { get; set; }
        public string ErrorMessage { get; set; }
        public string RawJson { get; set; }
    }

    public class AiLoginService
    {
        /// <summary>
        /// Full endpoint URL that LoginAsync posts to; null or blank means the service was built
        /// without configuration.
        /// </summary>
        private readonly string _apiUrl;

        public AiLoginService(string apiUrl)
        {
            _apiUrl = apiUrl;
        }

        /// <summary>
        /// Trailing slashes are trimmed before the fixed path is appended, so a setting of 'base/'
        /// or 'base' both give 'base/api/TokenAuth/Login'. A missing or blank setting still yields
        /// a service, whose LoginAsync returns a 'not configured' failure instead of throwing.
        /// </summary>
        public static AiLoginService FromConfig()
        {
            string apiUrl = ConfigurationManager.AppSettings["ApiUrl"];
            if (string.IsNullOrWhiteSpace(apiUrl))
            {
                return new AiLoginService(null);
            }

            apiUrl = apiUrl.TrimEnd('/');
            return new AiLoginService(apiUrl + "/api/TokenAuth/Login");
        }

        /// <summary>
        /// Blocks the calling thread until LoginAsync finishes. The ConfigureAwait(false) awaits
        /// inside it resume off the caller's synchronization context, which lets this blocking wait
        /// complete when called from a UI thread.
        /// </summary>
        public AiLoginResult Login(string login, string password, string clientId, string appName = "time.track")
        {
            return LoginAsync(login, password, clientId, appName).GetAwaiter().GetResult();
        }

        public async Task<AiLoginResult> LoginAsync(string login, string password, string clientId, string appName = "time.track")
        {
            // Checked before any network work, so a service created without configuration fails
            // fast with a readable message.
            if (string.IsNullOrWhiteSpace(_apiUrl))
            {
                return new AiLoginResult
                {
                    Success = false,
                    ErrorMessage = "AI login API URL is not configured."
                };
            }

            // ServicePointManager.SecurityProtocol is process-wide, so the assignment below also
            // sets the allowed protocols for every other connection the process opens, and it is
            // reapplied on each call.
            try
            {
                // Define o protocolo de segurança para suportar versões mais recentes do TLS
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;

                // A new client is created and disposed for every login call.
                using (HttpClient httpClient = new HttpClient())
                {
                    var requestBody = new
                    {
                        login = login,
                        password = password,
                        clientId = clientId,
                        appName = appName
                    };

                    // The anonymous object serializes with its lower-case member names as the JSON
                    // keys the endpoint receives.
                    string jsonRequest = JsonConvert.SerializeObject(requestBody);
                    using (var requestContent = new StringContent(jsonRequest, Encoding.UTF8, "application/json"))
                    {
                        var httpResponse = await httpClient.PostAsync(_apiUrl, requestContent).ConfigureAwait(false);
                        // The body is read before the status check so that it can also be returned
                        // in RawJson on failure.
                        string responseContent = await httpResponse.Content.ReadAsStringAsync().ConfigureAwait(false);

                        // Any non-2xx status, or a 2xx reply with a blank body, is reported with
                        // the numeric status, e.g. 'status code 401'.
                        if (!httpResponse.IsSuccessStatusCode || string.IsNullOrWhiteSpace(responseContent))
                        {
                            return new AiLoginResult
                            {
                                Success = false,
                                ErrorMessage = $"AI login API call failed with status code {(int)httpResponse.StatusCode}.",
                                RawJson = responseContent
                            };
                        }

                        try
                        {
                            // Expected shape is an object whose userDto member holds accessToken
                            // and refreshToken; other top-level members are ignored.
                            JObject root = JObject.Parse(responseContent);
                            JToken userDto = root["userDto"];

                            if (userDto != null)
                            {
                                string accessToken = userDto["accessToken"]?.ToString();
                                string refreshToken = userDto["refreshToken"]?.ToString();
                                // Only the access token decides Success; a missing refreshToken
                                // leaves RefreshToken null but does not fail the login.
                                bool okAccess = !string.IsNullOrWhiteSpace(accessToken);

                                return new AiLoginResult
                                {
                                    Success = okAccess,
                                    AccessToken = accessToken,
                                    RefreshToken = refreshToken,
                                    Token = accessToken, // legacy alias
                                    ErrorMessage = okAccess ? null : "Access token not found in API response.",
                                    RawJson = responseContent
                                };
                            }
                            else
                            {
                                return new AiLoginResult
                                {
                                    Success = false,
                                    ErrorMessage = "userDto not found in API response.",
                                    RawJson = responseContent
                                };
                            }
                        }
                        catch (JsonException jsonEx)
                        {
                            // Malformed JSON raises a Newtonsoft JsonException (its reader
                            // exception derives from it) and is reported with the raw body kept.
                            return new AiLoginResult
                            {
                                Success = false,
                                ErrorMessage = "Failed to parse API response: " + jsonEx.Message,
                                RawJson = responseContent
                            };
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Transport errors, timeouts and any other exception end here, and RawJson is not
                // filled on this path.
                return new AiLoginResult
                {
                    Success = false,
                    ErrorMessage = "Exception while calling AI login API: " + ex.Message
                };
            }
        }
    }
}
