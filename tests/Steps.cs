using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;

// Steps that many tests take: signing up and in as a member, signing in as the admin, SQL through the
// admin's SQL page.
public static class Steps
{
    public const string Pass = "123456", AnQuan = "654321";

    // Signs up a new member through the registration page; returns the page's text.
    public static string SignUp(this Browser b, string id, string referrer = "", string pass2 = Pass, string email = null, string code = null)
    {
        b.Get("/User/Registration.aspx");
        return b.Post("Button1", "LoginIDText", id, "Pass1Text", Pass, "Pass2Text", pass2, "AnQuanText", AnQuan,
            "NameText", "测试" + id, "XinBieList", "男士", "QQText", "12345678", "EmailText", email ?? id + "@test.local",
            "MobileText", "13800138000", "TuiJianText", referrer, "CodeText", code ?? b.Captcha());
    }

    // Signs in through the member login page.
    public static string Login(this Browser b, string id, string pass = Pass)
    {
        b.Get("/User/Login.aspx");
        return b.Post("LoginBtn", "LoginIDText", id, "PassText", pass, "CodeText", b.Captcha());
    }

    public static string AdminLogin(this Browser b, string name = "admin", string pass = "admin888")
    {
        b.Get("/Admin/Login.aspx");
        return b.Post("LoginBtn", "AdminNameText", name, "AdminPassText", pass);
    }

    // A browser signed in as the admin.
    public static Browser Admin(this SiteFixture site)
    {
        var b = new Browser(site);
        b.AdminLogin();
        return b;
    }

    // A browser of a new member, signed up and signed in.
    public static Browser Member(this SiteFixture site, string id)
    {
        var b = new Browser(site);
        b.SignUp(id);
        b.Login(id);
        return b;
    }

    // Runs SQL on the admin's SQL page (the browser must be signed in as admin); returns the grid's rows.
    public static List<string[]> Sql(this Browser admin, string sql)
    {
        admin.Get("/Admin/select.aspx");
        admin.Post("Button1", "TextBox1", sql);
        return Regex.Matches(admin.Html, "<tr[^>]*>(.*?)</tr>", RegexOptions.Singleline).Cast<Match>().Skip(1)
            .Select(tr => Regex.Matches(tr.Groups[1].Value, "<td[^>]*>(.*?)</td>", RegexOptions.Singleline).Cast<Match>()
                .Select(td => WebUtility.HtmlDecode(Regex.Replace(td.Groups[1].Value, "<[^>]*>", "")).Trim()).ToArray())
            .Where(r => r.Length > 0).ToList();
    }

    public static string Scalar(this Browser admin, string sql)
    {
        var rows = admin.Sql(sql);
        return rows.Count > 0 ? rows[0][0] : null;
    }
}
