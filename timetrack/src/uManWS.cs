using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace time.track
{
    /// <summary>
    /// Client of the HR ("uMan") web API that the service imports departments and employees from.
    /// It logs on with a login and password at "api/login", keeps the returned token and sends it
    /// as a bearer token on "api/employees". The address is the one given to the constructor.
    /// </summary>
    public class uManWS
    {
        private readonly HttpClient _client;
        private readonly string _login;
        private readonly string _password;
        private string _token;

        private static readonly JsonSerializerSettings JsonSettings = new JsonSerializerSettings
        {
            // A null date in the reply (no resignation yet) leaves the field at its default.
            NullValueHandling = NullValueHandling.Ignore
        };

        public uManWS(string apiUrl, string login, string password)
        {
            // A trailing slash keeps the relative routes under the base path.
            string url = (apiUrl ?? "").Trim();
            if (!url.EndsWith("/"))
            {
                url += "/";
            }

            _client = new HttpClient
            {
                BaseAddress = new Uri(url),
                Timeout = TimeSpan.FromMinutes(1)
            };
            _login = login;
            _password = password;
        }

        /// <summary>
        /// Logs on and keeps the token. False on any failure (bad address, refused login, no token).
        /// </summary>
        public async Task<bool> TestConnection()
        {
            _token = null;
            try
            {
                string body = JsonConvert.SerializeObject(new LoginRequest { login = _login, password = _password });
                using (var content = new StringContent(body, Encoding.UTF8, "application/json"))
                using (var response = await _client.PostAsync("api/login", content).ConfigureAwait(false))
                {
                    if (!response.IsSuccessStatusCode)
                    {
                        return false;
                    }

                    string text = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                    var reply = JsonConvert.DeserializeObject<LoginResponse>(text);
                    _token = reply?.token;
                    return !string.IsNullOrEmpty(_token);
                }
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Returns the employees whose id, name or department contains filter (empty: all) and who
        /// are active or left in the last days days. Null when the log-on or the request fails.
        /// </summary>
        public async Task<List<EmployeeUMan>> GetEmployees(string filter, int days)
        {
            try
            {
                if (string.IsNullOrEmpty(_token) && !await TestConnection().ConfigureAwait(false))
                {
                    return null;
                }

                string route = "api/employees?filter=" + Uri.EscapeDataString(filter ?? "") + "&days=" + days;
                using (var request = new HttpRequestMessage(HttpMethod.Get, route))
                {
                    request.Headers.Add("Authorization", "Bearer " + _token);
                    using (var response = await _client.SendAsync(request).ConfigureAwait(false))
                    {
                        if (!response.IsSuccessStatusCode)
                        {
                            return null;
                        }

                        string text = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                        return JsonConvert.DeserializeObject<List<EmployeeUMan>>(text, JsonSettings);
                    }
                }
            }
            catch (Exception)
            {
                return null;
            }
        }

        private class LoginRequest
        {
            public string login { get; set; }
            public string password { get; set; }
        }

        private class LoginResponse
        {
            public string token { get; set; }
        }

        /// <summary>
        /// One employee as the HR API returns it.
        /// </summary>
        public class EmployeeUMan
        {
            public string employeeId { get; set; }
            public string name { get; set; }
            public string departmentId { get; set; }
            public string departmentDescription { get; set; }
            public DateTime admissionDate { get; set; }
            public DateTime resignationDate { get; set; }
            public string companyToken { get; set; }
        }
    }
}
