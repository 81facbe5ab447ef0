using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

// A fresh copy of the built site folder, with a fresh database, served on a free loopback port by serve.sh.
public class Site : IDisposable
{
    static readonly string Repo = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../.."));
    public readonly string Root = Path.Combine(Path.GetTempPath(), "dtt-" + Guid.NewGuid().ToString("N"));
    public readonly Uri Url;
    readonly Process server;

    public Site()
    {
        Shell($"cp -r '{Repo}/web' '{Root}' && rm -f '{Root}'/App_Data/*.db '{Root}'/image_photo/* && sqlite3 '{Root}/App_Data/dtt.db' < '{Root}/App_Data/schema.sql'");
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        Url = new Uri($"http://127.0.0.1:{port}/");
        var start = new ProcessStartInfo("sh", new[] { Repo + "/serve.sh", Root, port.ToString() }) { RedirectStandardOutput = true };
        start.Environment["TMPDIR"] = Root;
        server = Process.Start(start);
        for (int i = 0; ; i++)
        {
            try { new Browser(this).Get("Default.aspx"); return; }
            catch (HttpRequestException) when (i < 120) { Thread.Sleep(500); }
        }
    }

    // Runs SQL on the site's database through the sqlite3 shell and returns what it prints.
    public string Sql(string sql) { return Shell($"sqlite3 '{Root}/App_Data/dtt.db' \"{sql}\"").Trim(); }

    static string Shell(string command)
    {
        var p = Process.Start(new ProcessStartInfo("sh", new[] { "-c", command }) { RedirectStandardOutput = true });
        string output = p.StandardOutput.ReadToEnd();
        p.WaitForExit();
        Assert.Equal(0, p.ExitCode);
        return output;
    }

    public void Dispose()
    {
        server.Kill(true);
        Directory.Delete(Root, true);
    }
}

[CollectionDefinition("site")]
public class SiteCollection : ICollectionFixture<Site> { }

// Fetches pages and posts them back as a browser does, keeping its cookies; runs no script.
public class Browser
{
    readonly HttpClient http;
    public readonly CookieContainer Cookies = new CookieContainer();
    public string Page;
    public Uri PageUri;

    public Browser(Site site)
    {
        http = new HttpClient(new HttpClientHandler { CookieContainer = Cookies }) { BaseAddress = site.Url };
    }

    public string Get(string path) { return Send(new HttpRequestMessage(HttpMethod.Get, path)); }

    // Submits a photo as a visitor does: an image picked on the camera's stand-in, then its name and note on UploadPage.
    public string Submit(string name, string note)
    {
        Get("Camera.aspx");
        var form = Form("Button1");
        form.Add(new ByteArrayContent(new byte[] { 71, 73, 70, 56, 57, 97 }), "\"" + Name("FileUpload1") + "\"", "\"me.gif\"");
        Post(form);
        return PostBack("Button1", "TextBox1", name, "TextBox2", note);
    }

    // Logs in as the admin does; the browser ends on admin_Main.aspx where the password is right.
    public string Login(string password)
    {
        Get("admin_login.aspx");
        return PostBack("LinkButton1", "TextBox1", "admin", "TextBox2", password);
    }

    // The text of the control with this ID, and where it links to (null where it links nowhere).
    public string Text(string id) { return Regex.Match(Page, "id=\"(?:\\w+_)?" + id + "\"[^>]*>([^<]*)<").Groups[1].Value; }
    public string Href(string id)
    {
        var href = Regex.Match(Page, "id=\"(?:\\w+_)?" + id + "\"(?: href=\"([^\"]*)\")?").Groups[1];
        return href.Success ? WebUtility.HtmlDecode(href.Value) : null;
    }

    // Posts the page's form back as a click on the control: a LinkButton through __EVENTTARGET, a Button by its name.
    public string PostBack(string control, params string[] fields) { return Post(Form(control, fields)); }

    public MultipartFormDataContent Form(string control, params string[] fields)
    {
        var form = new Dictionary<string, string>();
        foreach (Match m in Regex.Matches(Page, "<input type=\"hidden\" name=\"(\\w+)\" id=\"\\w+\" value=\"([^\"]*)\""))
            form[m.Groups[1].Value] = WebUtility.HtmlDecode(m.Groups[2].Value);
        if (control.StartsWith("LinkButton"))
            form["__EVENTTARGET"] = Name(control);
        else
            form[Name(control)] = control;
        for (int i = 0; i < fields.Length; i += 2)
            form[Name(fields[i])] = fields[i + 1];
        var content = new MultipartFormDataContent();
        foreach (var field in form)
            content.Add(new StringContent(field.Value), "\"" + field.Key + "\"");
        return content;
    }

    // The name under which the page renders the control with this ID.
    public string Name(string id)
    {
        return Regex.Match(Page, "(?:name=\"|__doPostBack\\(&#39;|__doPostBack\\(')([\\w$]*?\\b" + id + ")[\"'&]").Groups[1].Value;
    }

    public string Post(MultipartFormDataContent form)
    {
        string action = WebUtility.HtmlDecode(Regex.Match(Page, "<form [^>]*action=\"([^\"]*)\"").Groups[1].Value);
        return Send(new HttpRequestMessage(HttpMethod.Post, new Uri(PageUri, action)) { Content = form });
    }

    string Send(HttpRequestMessage request)
    {
        var response = http.Send(request);
        response.EnsureSuccessStatusCode();
        PageUri = response.RequestMessage.RequestUri;
        return Page = response.Content.ReadAsStringAsync().Result;
    }
}
