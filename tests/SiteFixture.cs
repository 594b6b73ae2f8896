/*
 * Builds one private running copy of the site for the test run. It finds the repository root,
 * copies web/ into a new temporary folder, and points the copy's connection string and settings at
 * freshly chosen ports and a mail address. It adds a captcha-reading page, starts the start script
 * and blocks until it prints a line beginning with "site:". Tests reach the site through BaseUrl,
 * read delivered mail under Data, and read or change the copy's SystemSet.xml through Setting and
 * SetSetting. Dispose kills the process tree and deletes the temporary folder.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

// One copy of web/ for the whole test run, started by the README's start script (run.sh) on free ports,
// with its own database file and its own mail server on another loopback address.
public class SiteFixture : IDisposable
{
    /// <summary>
    /// BaseUrl has no trailing slash, so request paths start with /.
    /// </summary>
    public readonly string Root, Site, Data, BaseUrl;
    readonly Process run;
    /// <summary>
    /// Shared by all fixture users for UniqueId; only changed through Interlocked.
    /// </summary>
    static int counter;

    public SiteFixture()
    {
        // Walks up from the test binary folder until run.sh is found; with none, GetDirectoryName
        // ends at null and Path.Combine throws.
        Root = AppContext.BaseDirectory;
        while (!File.Exists(Path.Combine(Root, "run.sh"))) Root = Path.GetDirectoryName(Root);
        string tmp = Path.Combine(Path.GetTempPath(), "sitetest-" + Guid.NewGuid().ToString("N"));
        Site = Path.Combine(tmp, "web"); Data = Path.Combine(tmp, "data");
        Copy(Path.Combine(Root, "web"), Site);
        // Three separate ports for the web server, the SQL server and FastCGI, all handed to
        // run.sh below.
        int port = FreePort(), sql = FreePort(), fcgi = FreePort();
        // The process id picks one of 200 loopback addresses for the mail server.
        string smtp = "127.0.0." + (2 + Environment.ProcessId % 200);
        string config = Path.Combine(Site, "web.config");
        // The copied web.config's default SQL port is replaced so the site connects to this run's
        // database server.
        File.WriteAllText(config, File.ReadAllText(config).Replace("127.0.0.1,1433", "127.0.0.1," + sql));
        // These settings are written into the copy before the process is started.
        SetSetting("UserRegSendMail1Smtp", smtp);
        SetSetting("WebHttp", "http://127.0.0.1:" + port + "/");
        // The test copy's own page for answering the captcha; the product holds no such page.
        File.WriteAllText(Path.Combine(Site, "Peek.aspx"), "<%@ Page Language=\"C#\" %><%= Session[\"ValiCode\"] %>");
        BaseUrl = "http://127.0.0.1:" + port;
        var psi = new ProcessStartInfo("bash", Path.Combine(Root, "run.sh")) { RedirectStandardOutput = true, RedirectStandardError = true };
        psi.Environment["SITE"] = Site; psi.Environment["DATA"] = Data; psi.Environment["PORT"] = port.ToString();
        psi.Environment["SQL_PORT"] = sql.ToString(); psi.Environment["FCGI_PORT"] = fcgi.ToString(); psi.Environment["SMTP"] = smtp + ":25";
        run = Process.Start(psi);
        var log = new StringBuilder();
        // stderr arrives on another thread, so appends are locked; log is only read if the script
        // ends early.
        run.ErrorDataReceived += (s, e) => { lock (log) log.AppendLine(e.Data); };
        run.BeginErrorReadLine();
        string line;
        while ((line = run.StandardOutput.ReadLine()) != null && !line.StartsWith("site:")) log.AppendLine(line);
        // A null line means stdout closed before the ready line, so the collected output goes into
        // the exception.
        if (line == null) throw new Exception("run.sh ended: " + log);
        // The rest of stdout is drained without waiting, so the script is not held up by a full
        // pipe.
        run.StandardOutput.ReadToEndAsync();
        new Browser(this).Get("/");  // the first request compiles the site
    }

    public string MailDir { get { return Path.Combine(Data, "mail", "new"); } }

    // The newest mail's decoded body, sent to this address.
    public string LastMailTo(string email)
    {
        // Polls up to 50 times at 100 ms, about five seconds in all, before giving up with null.
        for (int i = 0; i < 50; i++)
        {
            // Newest file first by write time; the first one mentioning the address anywhere is
            // used.
            var mail = new DirectoryInfo(MailDir).GetFiles().OrderByDescending(f => f.LastWriteTimeUtc)
                .Select(f => File.ReadAllText(f.FullName)).FirstOrDefault(t => t.Contains(email));
            if (mail != null)
            {
                // The body starts at the first blank line, LF endings tried before CRLF; with
                // neither, IndexOf gives -1 and Substring throws.
                int body = mail.IndexOf("\n\n") > 0 ? mail.IndexOf("\n\n") : mail.IndexOf("\r\n\r\n");
                string text = mail.Substring(body).Trim();
                // Any "base64" anywhere in the mail, headers included, makes the body be stripped
                // of whitespace and decoded as UTF-8.
                return mail.Contains("base64") ? Encoding.UTF8.GetString(Convert.FromBase64String(Regex.Replace(text, @"\s", ""))) : text;
            }
            System.Threading.Thread.Sleep(100);
        }
        return null;
    }

    /// <summary>
    /// Prefix, time of day to the second, then the counter, e.g. "home" at 14:03:07 with counter 5
    /// gives "home1403075"; the counter keeps ids made in the same second apart.
    /// </summary>
    public string UniqueId(string prefix) { return prefix + DateTime.Now.ToString("HHmmss") + Interlocked(); }
    static int Interlocked() { return System.Threading.Interlocked.Increment(ref counter); }

    string SettingsFile { get { return Path.Combine(Site, "App_Data", "SystemSet.xml"); } }

    public string Setting(string name)
    {
        // The text of the first <name> element; an absent name gives an empty string.
        return Regex.Match(File.ReadAllText(SettingsFile), "<" + name + ">([^<]*)<").Groups[1].Value;
    }

    // Sets a setting in the copy's SystemSet.xml; returns the old value.
    public string SetSetting(string name, string value)
    {
        string old = Setting(name);
        // Every <name> element gets the value, written unescaped; an absent name leaves the file
        // unchanged.
        File.WriteAllText(SettingsFile, Regex.Replace(File.ReadAllText(SettingsFile), "<" + name + ">[^<]*<", "<" + name + ">" + value + "<"));
        return old;
    }

    static void Copy(string from, string to)
    {
        Directory.CreateDirectory(to);
        foreach (var f in Directory.GetFiles(from)) File.Copy(f, Path.Combine(to, Path.GetFileName(f)));
        foreach (var d in Directory.GetDirectories(from)) Copy(d, Path.Combine(to, Path.GetFileName(d)));
    }

    /// <summary>
    /// Port 0 lets the system choose a free port, which is read and then released.
    /// </summary>
    static int FreePort()
    {
        var l = new TcpListener(IPAddress.Loopback, 0); l.Start();
        int port = ((IPEndPoint)l.LocalEndpoint).Port; l.Stop(); return port;
    }

    public void Dispose()
    {
        // Ends the script with all its child processes and waits up to ten seconds.
        try { run.Kill(true); run.WaitForExit(10000); } catch (InvalidOperationException) { }
        // Deletes the whole temporary folder, parent of Site, the data folder included.
        try { Directory.Delete(Path.GetDirectoryName(Site), true); } catch (IOException) { }
    }
}

/// <summary>
/// Tests marked [Collection("site")] share one SiteFixture, and xUnit runs them one at a time.
/// </summary>
[CollectionDefinition("site")]
public class SiteCollection : ICollectionFixture<SiteFixture> { }
