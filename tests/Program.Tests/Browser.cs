using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;

namespace Program.Tests
{
    /// <summary>
    /// Uses the portal as a browser does: keeps its cookies, follows redirects, and posts a page's
    /// form back with what the form holds (hidden view state, text boxes, ticked boxes, chosen
    /// options) changed as a user changes it.
    /// </summary>
    public sealed class Browser
    {
        private readonly HttpClient _client;
        private readonly string _url;

        public Browser(string url)
        {
            _url = url;
            _client = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() });
        }

        public Page Get(string path)
        {
            return Send(new HttpRequestMessage(HttpMethod.Get, path.StartsWith("http") ? path : _url + path));
        }

        /// <summary>Signs in on the sign-in page; returns the page the site answers with.</summary>
        public Page SignIn(string user = "admin", string password = "admin")
        {
            return Submit(Get("/Login.aspx"), "ButtonSignIn", new Dictionary<string, string> { { "TextBoxUser", user }, { "TextBoxPassword", password } });
        }

        /// <summary>
        /// Posts the page's form as it is after the changes: a value for a field, "" to untick a box
        /// or "on" to tick it; with button, that submit button is the one pressed.
        /// </summary>
        public Page Submit(Page page, string button, Dictionary<string, string> changes = null)
        {
            var fields = page.FormFields();
            if (button != null)
                fields[button] = "x";
            foreach (var change in changes ?? new Dictionary<string, string>())
            {
                if (change.Value == "")
                    fields.Remove(change.Key);
                else
                    fields[change.Key] = change.Value;
            }
            return Post(page, fields);
        }

        /// <summary>Posts back a command link of a control, as __doPostBack(target, argument) does.</summary>
        public Page PostBack(Page page, string target, string argument)
        {
            var fields = page.FormFields();
            fields["__EVENTTARGET"] = target;
            fields["__EVENTARGUMENT"] = argument;
            return Post(page, fields);
        }

        /// <summary>Several values for one name (ticked tree nodes) are posted as NAME#1, NAME#2 ...</summary>
        private Page Post(Page page, Dictionary<string, string> fields)
        {
            string action = WebUtility.HtmlDecode(Regex.Match(page.Html, "<form[^>]*action=\"([^\"]*)\"").Groups[1].Value);
            return Post(new Uri(page.Url, action).ToString(), fields);
        }

        /// <summary>Posts fields to a page as a postback of it, whatever the page showed.</summary>
        public Page Post(string path, Dictionary<string, string> fields)
        {
            var pairs = fields.Select(f => new KeyValuePair<string, string>(f.Key.Split('#')[0], f.Value));
            return Send(new HttpRequestMessage(HttpMethod.Post, path.StartsWith("http") ? path : _url + path) { Content = new FormUrlEncodedContent(pairs) });
        }

        private Page Send(HttpRequestMessage request)
        {
            using (var response = _client.SendAsync(request).Result)
                return new Page(response.RequestMessage.RequestUri, (int)response.StatusCode, response.Content.ReadAsStringAsync().Result);
        }
    }

    public sealed class Page
    {
        public Page(Uri url, int status, string html)
        {
            Url = url;
            Status = status;
            Html = html;
        }

        public Uri Url { get; }

        public int Status { get; }

        public string Html { get; }

        /// <summary>The values a browser would post: enabled inputs (ticked boxes only) and the chosen option of each list.</summary>
        public Dictionary<string, string> FormFields()
        {
            var fields = new Dictionary<string, string>();
            foreach (Match input in Regex.Matches(Html, "<input [^>]*>"))
            {
                string name = Attribute(input.Value, "name"), type = Attribute(input.Value, "type") ?? "text";
                if (name == null || input.Value.Contains("disabled=") || type == "submit" || type == "image"
                    || ((type == "checkbox" || type == "radio") && !input.Value.Contains("checked=")))
                    continue;
                string key = fields.ContainsKey(name) ? name + "#" + fields.Count : name;
                fields[key] = Attribute(input.Value, "value") ?? (type == "checkbox" ? "on" : "");
            }
            foreach (Match select in Regex.Matches(Html, "<select [^>]*>(.*?)</select>", RegexOptions.Singleline))
            {
                var options = Regex.Matches(select.Groups[1].Value, "<option [^>]*>").Cast<Match>().Select(m => m.Value).ToList();
                string chosen = options.FirstOrDefault(o => o.Contains("selected=")) ?? options.FirstOrDefault();
                if (chosen != null && !select.Value.Contains("disabled="))
                    fields[Attribute(select.Value, "name")] = Attribute(chosen, "value");
            }
            return fields;
        }

        private static string Attribute(string tag, string name)
        {
            var match = Regex.Match(tag, "\\s" + name + "=\"([^\"]*)\"");
            return match.Success ? WebUtility.HtmlDecode(match.Groups[1].Value) : null;
        }
    }
}
