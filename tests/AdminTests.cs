/*
 * Exercises the admin pages for admins, SQL, the agreement, the footer and site settings. Each
 * result is checked on the admin page and, where it applies, on a public page read by a fresh
 * Browser. Tests that write files of the site copy run inside Restoring. Restoring snapshots those
 * files first and writes them back even when an assertion fails, so later tests see the original
 * agreement, footer, settings and logo.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using Xunit;

// Admin pages: admins, SQL, agreement, footer, settings, xx_bug.
[Collection("site")]
public class AdminTests
{
    readonly SiteFixture site;
    public AdminTests(SiteFixture site) { this.site = site; }


    // Runs the test, then puts the site copy's files back as they were.
    void Restoring(Action test, params string[] files)
    {
        // Reads all the listed files before the test runs, so a missing file throws before
        // anything is changed.
        var saved = Array.ConvertAll(files, f => File.ReadAllBytes(Path.Combine(site.Site, f)));
        // The finally block writes every saved file back whether the test passes or throws.
        try { test(); }
        finally { for (int i = 0; i < files.Length; i++) File.WriteAllBytes(Path.Combine(site.Site, files[i]), saved[i]); }
    }

    [Fact]
    public void AdminAddRenameDeleteAndSignIn()
    {
        string name = site.UniqueId("adm"), name2 = name + "b";
        var b = site.Admin();
        b.Get("/Admin/xx_admin.aspx");
        b.Post("AddBtn", "AdminNameText", name, "AdminPassText", "pass123");
        // Reads the new admin's id from the option value that ListBox1 shows for the name.
        string id = Regex.Match(b.Html, "value=\"(\\d+)\">" + name + "<").Groups[1].Value;
        b.Post("$ListBox1", "ListBox1", id);
        Assert.Contains("value=\"" + name + "\"", b.Html);
        // Renames with an empty password. The sign-in below as name2 with pass123 shows that the
        // old password is kept.
        b.Post("EditBtn", "AdminNameText", name2, "AdminPassText", "");
        Assert.Contains(">" + name2 + "<", b.Html);
        Assert.DoesNotContain(">" + name + "<", b.Html);
        var n = new Browser(site);
        n.AdminLogin(name2, "pass123");
        Assert.Contains("管理首页（" + name2, n.Html);
        b.Post("$ListBox1", "ListBox1", id);
        b.Post("DelBtn");
        Assert.DoesNotContain(">" + name2 + "<", b.Html);
        // The built-in admin account stays in the list after the delete.
        Assert.Contains(">admin<", b.Html);
    }

    [Fact]
    public void SqlShowsRowsAndErrors()
    {
        var b = site.Admin();
        // Row values come back as strings, so the computed 1+1 is compared as "2".
        var rows = b.Sql("select AdminName, 1+1 from xx_Admin where AdminName='admin'");
        Assert.Equal(new[] { "admin", "2" }, rows[0]);
        Assert.Contains("影响行数：1", b.Html);
        // A failing query shows the exception on the page and no row-count line.
        b.Post("Button1", "TextBox1", "select * from NoSuchTable");
        Assert.Contains("SqlException", b.Html);
        Assert.DoesNotContain("影响行数", b.Html);
    }

    [Fact]
    public void AgreementReplacedSavedAndShownAtRegistration()
    {
        string a = site.UniqueId("old"), z = site.UniqueId("new");
        Restoring(() =>
        {
            var b = site.Admin();
            b.Get("/Admin/xx_agreement.aspx");
            // The replace acts on the editor text just posted, turning a into z on the page before
            // anything is saved.
            b.Post("Button1", "Editor1", "<p>协议 " + a + "</p>", "OldText", a, "NewText", z);
            Assert.Contains("协议 " + z, b.Html);
            b.Post("Button1", "OldText", "", "NewText", a);  // 没填要替换的文字：什么也不换
            Assert.Contains("协议 " + z, b.Html);
            // Only EditBtn saves. The fresh Browser then sees the saved text on the registration
            // page.
            b.Post("EditBtn");
            Assert.Contains("协议保存成功", b.Html);
            Assert.Contains("<p>协议 " + z + "</p>", new Browser(site).Get("/User/Registration.aspx"));
        }, "App_Data/Agreement.xml");
    }

    [Fact]
    public void FooterSavedAndShown()
    {
        string mark = site.UniqueId("foot");
        Restoring(() =>
        {
            var b = site.Admin();
            b.Get("/Admin/xx_footer.aspx");
            // The footer saved here must appear on a public page read by a new session.
            b.Post("EditBtn", "Editor1", "<b>" + mark + "</b>");
            Assert.Contains("底部样式保存成功", b.Html);
            Assert.Contains("<b>" + mark + "</b>", new Browser(site).Get("/User/Login.aspx"));
        }, "App_Data/Footer.xml");
    }

    [Fact]
    public void SettingsSavedAndJpegLogoUploaded()
    {
        string title = site.UniqueId("站点");
        Restoring(() =>
        {
            var b = site.Admin();
            b.Get("/Admin/xx_systemset.aspx");
            Assert.Contains("value=\"list\"", b.Html);
            // The logo bytes are read from the source tree, not the site copy, and must be at
            // least 300 bytes long for the reversal below.
            var jpeg = File.ReadAllBytes(Path.Combine(site.Root, "web/UpFiles/weblogo.jpg"));
            Array.Reverse(jpeg, 200, 100);  // other bytes, still a .jpg by name
            b.Files["LogoFileUpload"] = Tuple.Create("logo.jpg", jpeg);
            // The banner is only three bytes, which produces the image-format message while the
            // logo and settings still save.
            b.Files["BannerFileUpload"] = Tuple.Create("banner.gif", new byte[] { 71, 73, 70 });
            // With UserRegCheck set to 2, the registration page below shows that registration is
            // paused.
            b.Post("EditBtn", "WebTitleText", title, "UserRegCheck", "2");
            Assert.Contains("alert('设置保存成功！')", b.Html);
            Assert.Contains("更新成功！", b.Html);
            Assert.Contains("图片格式不正确", b.Html);
            // The stored logo must equal the changed upload byte for byte, which shows the file
            // was replaced.
            Assert.Equal(jpeg, File.ReadAllBytes(Path.Combine(site.Site, "UpFiles/weblogo.jpg")));
            var r = new Browser(site);
            r.Get("/User/Registration.aspx");
            Assert.Matches("<title>\\s*" + title, r.Html);
            Assert.Contains("网站暂停注册", r.Text);
            b.Get("/Admin/xx_systemset.aspx");
            Assert.Contains("value=\"" + title + "\"", b.Html);
        }, "App_Data/SystemSet.xml", "UpFiles/weblogo.jpg");
    }

    [Fact]
    public void BugPageOpens()
    {
        var b = site.Admin();
        b.Get("/Admin/xx_bug.aspx");
        // The page is served in place rather than redirecting, and it carries the admin frame.
        Assert.EndsWith("/Admin/xx_bug.aspx", b.Url);
        Assert.Contains("管理首页", b.Html);
    }
}
