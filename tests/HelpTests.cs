/*
 * Covers the help centre admin: kinds, adding and editing articles, list paging and search, and
 * generating static HTML pages. AddKind and AddHelp create what each test needs through the admin
 * forms. They return the new ids, read back from the list box and from xx_HelpInfo by title.
 * Titles come from UniqueId, so a lookup by title finds a single row. One test runs a one-shot
 * HTTP server on a loopback port so that the add page can fetch a remote image.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using Xunit;

// 帮助中心：分类、添加、修改删除、列表分页搜索、生成静态页。
[Collection("site")]
public class HelpTests
{
    readonly SiteFixture site;
    public HelpTests(SiteFixture site) { this.site = site; }

    // 在分类页添加一个分类（排序 5），返回其 kindid；ListBox1 未选中，浏览器不会提交它。
    static string AddKind(Browser b, string name)
    {
        b.Get("/Admin/xx_helpkind.aspx");
        b.Post("AddBtn", "KindNameText", name, "OrderByText", "5", "ListBox1", null);
        // Reads the id from the option text, which is the name followed by its order in brackets,
        // such as "name [5]".
        return Regex.Match(b.Html, "value=\"(\\d+)\">" + name + " \\[5\\]").Groups[1].Value;
    }

    // 在添加页添加一篇文章，返回其 helpid。
    static string AddHelp(Browser b, string kind, string title, params string[] more)
    {
        b.Get("/Admin/xx_helpadd.aspx");
        // Extra pairs in more are appended after the defaults. Post assigns fields in order, so a
        // repeated name such as Editor1 takes its later value.
        b.Post("AddBtn", new[] { "TitleText", title, "KindList", kind, "Editor1", "正文" + title }.Concat(more).ToArray());
        return b.Scalar("select HelpID from xx_HelpInfo where Title='" + title + "'");
    }

    [Fact]
    public void KindAddEditDeleteRefusedWhileItHasArticles()
    {
        var b = site.Admin();
        string name = site.UniqueId("kind"), kind = AddKind(b, name);
        // Selecting the kind fills the form with its name, which EditBtn then changes.
        b.Post("$ListBox1", "ListBox1", kind);
        Assert.Contains("value=\"" + name + "\"", b.Html);
        b.Post("EditBtn", "KindNameText", name + "改", "OrderByText", "6");
        Assert.Contains(name + "改 [6]", b.Html);
        string help = AddHelp(b, kind, site.UniqueId("art"));
        b.Get("/Admin/xx_helpkind.aspx");
        b.Post("$ListBox1", "ListBox1", kind);
        // Deleting is refused while an article still uses the kind. After the article is deleted
        // below, the same delete succeeds.
        b.Post("DelBtn");
        Assert.Contains("alert('分类下有信息存在，无法删除！')", b.Html);
        b.Get("/Admin/xx_helpedit.aspx?helpid=" + help);
        b.Post("DelBtn");
        b.Get("/Admin/xx_helpkind.aspx");
        b.Post("$ListBox1", "ListBox1", kind);
        b.Post("DelBtn");
        Assert.DoesNotContain(name, b.Html);
    }

    [Fact]
    public void AddSavesRemoteImageStripsLinksAndNeedsAKind()
    {
        // 本机回环端口上的小“远程”服务器，回答一张 1x1 PNG
        byte[] png = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mP8z8BQDwAEhQGAhKmMIQAAAABJRU5ErkJggg==");
        // Port 0 lets the system choose a free port, which is then read back to build the image
        // URL.
        var server = new TcpListener(IPAddress.Loopback, 0);
        server.Start();
        string img = "http://127.0.0.1:" + ((IPEndPoint)server.LocalEndpoint).Port + "/pic.png";
        // Serves exactly one connection. It reads up to 8192 bytes of the request without parsing
        // them, writes an HTTP/1.0 response carrying the PNG, and closes.
        server.AcceptTcpClientAsync().ContinueWith(t =>
        {
            using (var c = t.Result)
            {
                var s = c.GetStream();
                s.Read(new byte[8192], 0, 8192);
                s.Write(Encoding.ASCII.GetBytes("HTTP/1.0 200 OK\r\nContent-Type: image/png\r\nContent-Length: " + png.Length + "\r\n\r\n").Concat(png).ToArray());
            }
        });
        var b = site.Admin();
        b.Get("/Admin/xx_helpadd.aspx");
        // With no kind selected, the add is refused with an alert.
        b.Post("AddBtn", "TitleText", "无分类", "Editor1", "x");
        Assert.Contains("alert('请选择帮助类别！')", b.Html);
        string kind = AddKind(b, site.UniqueId("kind")), title = site.UniqueId("img");
        // The body holds a link, an image on the loopback server, and an .aspx source on port 1.
        // AutoFormatLinkCheck leaves only the link's text, and AutoImagesCheck downloads only the
        // .png.
        AddHelp(b, kind, title, "AutoImagesCheck", "on", "AutoFormatLinkCheck", "on",
            "Editor1", "<p><a href=\"http://127.0.0.1/x.html\">链接</a><img src=\"" + img + "\" /><img src=\"http://127.0.0.1:1/x.aspx\" /></p>");
        // The server is needed only while the add page fetches the image.
        server.Stop();
        string detail = b.Scalar("select Detail from xx_HelpInfo where Title='" + title + "'");
        // 只有图片存到本站，其它文件（如 .aspx）原样留着
        var saved = Regex.Match(detail, "^<p>链接<img src=\"(/UpFiles/Help/[0-9]+\\.png)\" /><img src=\"http://127.0.0.1:1/x.aspx\" /></p>$");
        Assert.True(saved.Success, detail);
        // The saved file under /UpFiles/Help must be byte-for-byte the PNG the server sent.
        Assert.Equal(png, File.ReadAllBytes(site.Site + saved.Groups[1].Value));
    }

    [Fact]
    public void EditKeepsFlagsThenDelete()
    {
        var b = site.Admin();
        string title = site.UniqueId("edit"), help = AddHelp(b, AddKind(b, site.UniqueId("kind")), title, "UpCheck", "on", "ImgCheck", "on");
        b.Get("/Admin/xx_helpedit.aspx?helpid=" + help);
        // The edit posts only the title and hits. Up and Img, set when the article was added, must
        // still be 1 afterwards.
        b.Post("EditBtn", "TitleText", title + "改", "HitsText", "9");
        Assert.Contains(title + "改", b.Html);
        Assert.Equal(new[] { title + "改", "9", "1", "1" }, b.Sql("select Title, Hits, Up, Img from xx_HelpInfo where HelpID=" + help)[0]);
        b.Get("/Admin/xx_helpedit.aspx?helpid=" + help);
        b.Post("DelBtn");
        Assert.EndsWith("/Admin/xx_helplist.aspx", b.Url);
        // Scalar yields null once the row is gone.
        Assert.Null(b.Scalar("select HelpID from xx_HelpInfo where HelpID=" + help));
    }

    [Fact]
    public void ListPagesAndSearches()
    {
        var b = site.Admin();
        string kind = AddKind(b, site.UniqueId("kind")), p = site.UniqueId("page");
        // Inserts 21 articles in one statement, one more than the 20 edit links the first page
        // shows.
        b.Sql("insert into xx_HelpInfo (Title, HelpKindID, Detail, Up, Img, New, Hot, Hits, InDate, EditDate) values "
            + string.Join(",", Enumerable.Range(0, 21).Select(i => "(N'" + p + "_" + i + "', " + kind + ", N'x', 0, 0, 0, 0, 0, getdate(), getdate())"))
            + "; select 1");
        b.Get("/Admin/xx_helplist.aspx");
        // The first article link on page one must not appear on page two.
        string first = Regex.Match(b.Html, "helpid=\\d+\"").Value;
        Assert.Equal(20, Regex.Matches(b.Html, "xx_helpedit.aspx\\?helpid=").Count);
        b.Post("$AspNetPager1|2");
        Assert.Contains("helpid=", b.Html);
        Assert.DoesNotContain(first, b.Html);
        b.Post("SearchBtn", "SearchText", p);
        // A search for the shared prefix returns all 21 inserted titles.
        Assert.Equal(21, Regex.Matches(b.Html, ">" + p + "_").Count);
        b.Post("SearchBtn", "SearchText", "");
        Assert.Contains("alert('请输入查询关键字！')", b.Html);
    }

    [Fact]
    public void GeneratorsWriteLinkedHelpPages()
    {
        var b = site.Admin();
        string name = site.UniqueId("kind"), kind = AddKind(b, name), title = site.UniqueId("view");
        string help = AddHelp(b, kind, title);
        // File names are built from the ids, so kind 7 with help 42 gives list_7.html and
        // view_7_42.html.
        string list = "list_" + kind + ".html", view = "view_" + kind + "_" + help + ".html";
        b.Get("/Admin/xx_helplist.aspx");
        // Each generator reports "ok!" for every file it writes, and the expected names must be
        // among them.
        Assert.Contains("帮助信息首页 ok!", b.Post("WriteHelpDefBtn"));
        Assert.Contains(list + " ok!", b.Post("WriteHelpListBtn"));
        Assert.Contains(view + " ok!", b.Post("WriteHelpViewBtn"));
        string footer = XDocument.Load(site.Site + "/App_Data/Footer.xml").Descendants("Footer").First().Value;
        var page = new Browser(site);
        Assert.Contains("href='/Help/" + list + "'>" + name + "</a>", page.Get("/Help/Default.html"));
        // No text beginning with "<$" may remain in the generated page.
        Assert.DoesNotContain("<$", page.Html);
        Assert.Contains(footer, page.Html);
        Assert.Contains("<title>", page.Get("/Help/" + list));
        Assert.Contains("href='/Help/" + view + "'>" + title + "</a>", page.Html);
        Assert.Contains("<title>" + title + " - 帮助中心 - ", page.Get("/Help/" + view));
        Assert.Contains("<h1>" + title + "</h1>", page.Html);
        Assert.Contains(footer, page.Html);
    }
}
