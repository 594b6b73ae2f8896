using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;

// Gets pages and posts their forms back as a browser does, keeping the session cookie.
public class Browser
{
    readonly SiteFixture site;
    readonly HttpClient http;
    public string Html, Url;
    // Files sent with the next Post as multipart/form-data: a FileUpload's ID -> (file name, bytes).
    public readonly Dictionary<string, Tuple<string, byte[]>> Files = new Dictionary<string, Tuple<string, byte[]>>();

    public Browser(SiteFixture site)
    {
        this.site = site;
        http = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() }) { Timeout = TimeSpan.FromMinutes(3) };
    }

    public string Get(string path)
    {
        return Read(http.GetAsync(path.StartsWith("http") ? path : site.BaseUrl + path).Result);
    }

    // Posts the current page's form with the fields given; `button` is the clicked button's name (an
    // ImageButton is sent as name.x/name.y), or "$target" followed by a LinkButton's or pager's name and
    // optional "|argument" for __doPostBack.
    public string Post(string button, params string[] nameValues)
    {
        var form = Fields();
        if (button.StartsWith("$"))
        {
            var parts = button.Substring(1).Split('|');
            form["__EVENTTARGET"] = parts[0];
            form["__EVENTARGUMENT"] = parts.Length > 1 ? parts[1] : "";
        }
        else if (Regex.IsMatch(Html, "type=\"image\"[^>]*name=\"" + Regex.Escape(button) + "\"|name=\"" + Regex.Escape(button) + "\"[^>]*type=\"image\""))
        {
            form[button + ".x"] = "5"; form[button + ".y"] = "5";
        }
        else form[button] = Attr(Regex.Match(Html, "<input[^>]*name=\"" + Regex.Escape(button) + "\"[^>]*>").Value, "value") ?? "";
        for (int i = 0; i + 1 < nameValues.Length; i += 2)
        {
            string name = FullName(nameValues[i]);
            if (nameValues[i + 1] == null) form.Remove(name); else form[name] = nameValues[i + 1];
        }
        string action = WebUtility.HtmlDecode(Attr(Regex.Match(Html, "<form[^>]*>").Value, "action") ?? "");
        HttpContent content = new FormUrlEncodedContent(form);
        if (Files.Count > 0)
        {
            var multi = new MultipartFormDataContent();
            foreach (var f in form) multi.Add(new StringContent(f.Value), f.Key);
            foreach (var f in Files) multi.Add(new ByteArrayContent(f.Value.Item2), FullName(f.Key), f.Value.Item1);
            Files.Clear(); content = multi;
        }
        return Read(http.PostAsync(new Uri(new Uri(Url), action), content).Result);
    }

    // A control's posted name: the given name, or the one on the page that ends with "$" + name.
    public string FullName(string name)
    {
        var m = Regex.Match(Html, "name=\"([^\"]*\\$" + Regex.Escape(name) + ")\"");
        return m.Success ? m.Groups[1].Value : name;
    }

    Dictionary<string, string> Fields()
    {
        var form = new Dictionary<string, string>();
        foreach (Match m in Regex.Matches(Html, "<input[^>]*>", RegexOptions.IgnoreCase))
        {
            string name = Attr(m.Value, "name"), type = (Attr(m.Value, "type") ?? "text").ToLower();
            if (name == null || type == "submit" || type == "image" || type == "button" || type == "file") continue;
            if ((type == "checkbox" || type == "radio") && !m.Value.Contains("checked")) continue;
            form[name] = WebUtility.HtmlDecode(Attr(m.Value, "value") ?? (type == "checkbox" ? "on" : ""));
        }
        foreach (Match m in Regex.Matches(Html, "<select[^>]*name=\"([^\"]*)\"[^>]*>(.*?)</select>", RegexOptions.Singleline))
        {
            var opt = Regex.Match(m.Groups[2].Value, "<option[^>]*selected[^>]*value=\"([^\"]*)\"");
            // a list box (size > 1) with nothing selected posts nothing, a drop-down its first option
            if (!opt.Success && !Regex.IsMatch(m.Value, "^<select[^>]*size=\"([2-9]|[1-9][0-9])")) opt = Regex.Match(m.Groups[2].Value, "<option[^>]*value=\"([^\"]*)\"");
            if (opt.Success) form[m.Groups[1].Value] = WebUtility.HtmlDecode(opt.Groups[1].Value);
        }
        foreach (Match m in Regex.Matches(Html, "<textarea[^>]*name=\"([^\"]*)\"[^>]*>(.*?)</textarea>", RegexOptions.Singleline))
            form[m.Groups[1].Value] = WebUtility.HtmlDecode(m.Groups[2].Value.TrimStart('\r', '\n'));
        return form;
    }

    static string Attr(string tag, string name)
    {
        var m = Regex.Match(tag, "\\b" + name + "=\"([^\"]*)\"", RegexOptions.IgnoreCase);
        return m.Success ? m.Groups[1].Value : null;
    }

    string Read(HttpResponseMessage response)
    {
        Url = response.RequestMessage.RequestUri.ToString();
        Html = response.Content.ReadAsStringAsync().Result;
        return Html;
    }

    // The text of the page without tags, for checking what a person reads.
    public string Text { get { return WebUtility.HtmlDecode(Regex.Replace(Html, "<[^>]*>", " ")); } }

    // Answers the captcha: loads the image (which sets the session's code), then reads the code.
    public string Captcha()
    {
        http.GetAsync(site.BaseUrl + "/Inc/ValiCode.aspx").Result.Content.ReadAsByteArrayAsync().Wait();
        return http.GetStringAsync(site.BaseUrl + "/Peek.aspx").Result.Trim();
    }
}
