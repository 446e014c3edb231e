/*
 * Drives the site over HTTP for the tests. Get and Post both end in Take, which keeps the URL
 * reached after redirects along with the page's HTML, so each call works on the page last shown.
 * Post rebuilds its form fields from that HTML. Value, Options and the helpers read fields out of
 * the HTML with regular expressions, so they only see markup whose attributes appear in the exact
 * forms they match.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

// A browser's part against the running site: keeps the session's cookie and posts a page's form back.
public class Site
{
    public const string Root = "http://127.0.0.1:8080/";
    /// <summary>
    /// The cookie container keeps the cookies the site sets, so a sign-in lasts across later
    /// requests on the same Site.
    /// </summary>
    readonly HttpClient client = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() });
    public string Url = Root, Html = "";

    // Empties the register, so that each test starts from serial 1.
    public static void Reset()
    {
        var socket = Path.Combine(AppContext.BaseDirectory, "../../../../.run/db.sock");
        Process.Start("mariadb", new[] { "-S", socket, "-e", "delete from phrms.t_dispatch" }).WaitForExit();
    }

    /// <summary>
    /// A relative page path resolves against the current Url; an absolute one is used as it stands.
    /// </summary>
    public Site Get(string page) { return Take(client.GetAsync(new Uri(new Uri(Url), page)).Result); }

    public Site SignIn(string user = "clerk") { return Get(Root + "logon.aspx").Post(("UserId", user), ("SignIn", "Sign in")); }

    // Posts the form as a browser does: every field's current value, then the given ones (a pressed button among them).
    public Site Post(params (string name, string value)[] given)
    {
        var form = new Dictionary<string, string>();
        foreach (Match m in Regex.Matches(Html, "<input ([^>]*)>"))
        {
            string type = Attr(m.Value, "type"), name = Attr(m.Value, "name");
            // Submit inputs are left out so that only the button named in the given fields counts
            // as pressed. Of the radio buttons, only the checked one is sent.
            if (name != null && type != "submit" && (type != "radio" || m.Value.Contains("checked")))
                form[name] = Attr(m.Value, "value") ?? "";
        }
        foreach (Match m in Regex.Matches(Html, "<(textarea|select) [^>]*name=\"([^\"]+)\"[^>]*>(.*?)</\\1>", RegexOptions.Singleline))
            form[m.Groups[2].Value] = m.Groups[1].Value == "textarea" ? WebUtility.HtmlDecode(m.Groups[3].Value).TrimStart('\r', '\n') : Selected(m.Groups[3].Value);
        foreach (var (name, value) in given)
            form[name] = value;
        return Take(client.PostAsync(Url, new FormUrlEncodedContent(form)).Result);
    }

    public string Value(string name)
    {
        var m = Regex.Match(Html, "<input [^>]*name=\"" + name + "\"[^>]*>");
        if (m.Success) return Attr(m.Value, "value") ?? "";
        // With no matching input, a textarea is tried. If neither exists, the failed match's empty
        // group gives an empty string.
        m = Regex.Match(Html, "<textarea [^>]*name=\"" + name + "\"[^>]*>(.*?)</textarea>", RegexOptions.Singleline);
        return WebUtility.HtmlDecode(m.Groups[1].Value).Trim();
    }

    public string[] Options(string name)
    {
        var list = Regex.Match(Html, "<select [^>]*name=\"" + name + "\"[^>]*>(.*?)</select>", RegexOptions.Singleline).Groups[1].Value;
        // Returns the decoded option texts, not their values.
        return Regex.Matches(list, "<option[^>]*>([^<]*)</option>").Select(o => WebUtility.HtmlDecode(o.Groups[1].Value)).ToArray();
    }

    Site Take(HttpResponseMessage response)
    {
        Url = response.RequestMessage.RequestUri.ToString();
        Html = response.Content.ReadAsStringAsync().Result;
        return this;
    }

    static string Selected(string options)
    {
        // Matches only when the selected attribute comes before value in the tag.
        var m = Regex.Match(options, "<option selected=\"selected\" value=\"([^\"]*)\"");
        if (!m.Success) m = Regex.Match(options, "<option value=\"([^\"]*)\"");
        return WebUtility.HtmlDecode(m.Groups[1].Value);
    }

    static string Attr(string tag, string name)
    {
        var m = Regex.Match(tag, " " + name + "=\"([^\"]*)\"");
        return m.Success ? WebUtility.HtmlDecode(m.Groups[1].Value) : null;
    }
}
