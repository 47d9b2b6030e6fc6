using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

// Starts the program as start.sh does, on a fresh copy of the database, and stops it afterwards.
public class Site : IDisposable
{
    public const string Url = "http://127.0.0.1:8080/";
    public static readonly string Root = FindRoot();
    /// <summary>
    /// Each run gets its own temp directory, which holds the database copy and the mail.
    /// </summary>
    public readonly string Run = Path.Combine(Path.GetTempPath(), "webtests-" + Guid.NewGuid().ToString("N"));
    readonly Process process;

    public Site()
    {
        Directory.CreateDirectory(Run);
        // UseShellExecute must be false to redirect output and set Environment.
        var info = new ProcessStartInfo("bash", Path.Combine(Root, "start.sh")) { RedirectStandardOutput = true, UseShellExecute = false };
        // DATA and RUN point start.sh at the copy in the temp directory.
        info.Environment["DATA"] = Path.Combine(Run, "data");
        info.Environment["RUN"] = Run;
        process = Process.Start(info);
        // Blocks until the first output line, which must name Url. If the script exits first,
        // ReadLine gives null and this throws NullReferenceException.
        if (!process.StandardOutput.ReadLine().Contains(Url)) throw new Exception("the site did not start");
    }

    public string MailDir => Path.Combine(Run, "mail", "new");

    public void Dispose()
    {
        // SIGTERM comes first so the server can stop itself. After 15 seconds the whole process
        // tree is killed.
        Process.Start("kill", "-TERM " + process.Id).WaitForExit();
        if (!process.WaitForExit(15000)) process.Kill(true);
    }

    static string FindRoot()
    {
        var dir = AppContext.BaseDirectory;
        while (!File.Exists(Path.Combine(dir, "start.sh"))) dir = Path.GetDirectoryName(dir);
        return dir;
    }
}

/// <summary>
/// All classes in the "site" collection share one Site and do not run in parallel.
/// </summary>
[CollectionDefinition("site")]
public class SiteCollection : ICollectionFixture<Site> { }

// A cookie-keeping client that reads pages as a browser would and posts forms back.
public class Browser
{
    public readonly CookieContainer Cookies = new CookieContainer();
    readonly HttpClient http;
    public string Html;

    public Browser()
    {
        // The three-minute timeout leaves room for slow first requests while pages compile.
        http = new HttpClient(new HttpClientHandler { CookieContainer = Cookies }) { BaseAddress = new Uri(Site.Url), Timeout = TimeSpan.FromMinutes(3) };
    }

    /// <summary>
    /// Every Get and Post replaces Html. PostBack reads the hidden fields of the page fetched last.
    /// </summary>
    public string Get(string path) => Html = Send(new HttpRequestMessage(HttpMethod.Get, path));

    public string Post(string path, params (string, string)[] fields) => Html = Send(new HttpRequestMessage(HttpMethod.Post, path)
    {
        Content = new FormUrlEncodedContent(fields.Select(f => new KeyValuePair<string, string>(f.Item1, f.Item2)))
    });

    // Posts the last page's form back to it with its hidden fields, the given fields and the pressed button.
    public string PostBack(string path, string button, params (string, string)[] fields)
    {
        // Only inputs written with type="hidden" in double quotes are picked up. A given field
        // replaces a hidden one of the same name.
        var all = Regex.Matches(Html, "<input[^>]*type=\"hidden\"[^>]*>").Select(m => m.Value)
            .Select(i => (Attr(i, "name"), WebUtility.HtmlDecode(Attr(i, "value") ?? ""))).Where(f => f.Item1 != null)
            .Where(f => !fields.Any(g => g.Item1 == f.Item1)).ToList();
        all.AddRange(fields);
        // The pressed button is sent with its own name as its value.
        if (button != null) all.Add((button, button));
        return Post(path, all.ToArray());
    }

    public string Cookie(string name, string key = null)
    {
        var c = Cookies.GetCookies(new Uri(Site.Url))[name];
        // With no key the whole cookie value is given. With a key, the first matching part of
        // a&b=c style content is given, or null.
        if (c == null || key == null) return c?.Value;
        return c.Value.Split('&').Select(p => p.Split('=', 2)).Where(p => p[0] == key).Select(p => p[1]).FirstOrDefault();
    }

    string Send(HttpRequestMessage request)
    {
        // The status code is not checked, so error pages come back as ordinary HTML.
        var response = http.Send(request);
        return response.Content.ReadAsStringAsync().Result;
    }

    static string Attr(string tag, string name)
    {
        var m = Regex.Match(tag, name + "=\"([^\"]*)\"");
        return m.Success ? m.Groups[1].Value : null;
    }
}
