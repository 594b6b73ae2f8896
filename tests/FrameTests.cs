/*
 * Checks the site frame with fresh Browser sessions. It covers guests being sent to the member or
 * admin sign-in page and returned to the page they asked for, single use of the captcha, the
 * footer with its online count, and the captcha image. The footer test reads its expected text
 * straight from Footer.xml.
 */
using System.Net.Http;
using Xunit;

// The site's frame: member and admin sign-in checks, admin sign-in, footer, captcha.
[Collection("site")]
public class FrameTests
{
    readonly SiteFixture site;
    public FrameTests(SiteFixture site) { this.site = site; }

    [Fact]
    public void MemberPageSendsGuestToLoginAndBack()
    {
        string id = site.UniqueId("frame");
        var b = new Browser(site);
        b.SignUp(id);
        var guest = new Browser(site);
        guest.Get("/User/MyPass.aspx");
        Assert.EndsWith("/User/Login.aspx", guest.Url);
        string code = guest.Captcha();
        // A wrong password is posted with a valid captcha code, so the password error is what gets
        // reported.
        guest.Post("LoginBtn", "LoginIDText", id, "PassText", "wrong00", "CodeText", code);
        Assert.Contains("alert('用户名或密码错误！')", guest.Html);
        guest.Post("LoginBtn", "LoginIDText", id, "PassText", Steps.Pass, "CodeText", code);  // 验证码只用一次
        Assert.Contains("alert('随机码错误或者已过期！')", guest.Html);
        // Calling Captcha again loads a new image and code, after which sign-in returns to
        // MyPass.aspx.
        guest.Post("LoginBtn", "LoginIDText", id, "PassText", Steps.Pass, "CodeText", guest.Captcha());
        Assert.EndsWith("/User/MyPass.aspx", guest.Url);
    }

    [Fact]
    public void AdminSignIn()
    {
        var b = new Browser(site);
        b.Get("/Admin/xx_userlist.aspx");
        Assert.EndsWith("/Admin/Login.aspx", b.Url);
        b.Post("LoginBtn", "AdminNameText", "admin", "AdminPassText", "wrong");
        Assert.Contains("用户名或密码错误", b.Html);
        b.Post("LoginBtn", "AdminNameText", "admin", "AdminPassText", "admin888");
        Assert.EndsWith("/Admin/xx_userlist.aspx", b.Url);
        b.Get("/Admin/");
        Assert.Contains("xx_systemset.aspx", b.Html);
    }

    [Fact]
    public void FooterShowsTextAndOnlineCount()
    {
        var b = new Browser(site);
        b.Get("/User/Login.aspx");
        // At least this session is counted, so the number of people online must be 1 or more.
        Assert.Matches("当前在线：[1-9][0-9]* 人", b.Html);
        string footer = XmlFooter();
        Assert.Contains(footer, b.Html);
    }

    [Fact]
    public void CaptchaIsAnImageAndSetsTheCode()
    {
        var b = new Browser(site);
        string code = b.Captcha();
        Assert.Matches("^[0-9]{4}$", code);
        // A separate HttpClient with no session cookie fetches the image only to check its media
        // type.
        var image = new HttpClient().GetAsync(site.BaseUrl + "/Inc/ValiCode.aspx").Result;
        Assert.Equal("image/png", image.Content.Headers.ContentType.MediaType);
    }

    string XmlFooter()
    {
        var ds = new System.Data.DataSet();
        // Takes the Footer column of the first row of the first table read from the site copy's
        // Footer.xml.
        ds.ReadXml(site.Site + "/App_Data/Footer.xml");
        return ds.Tables[0].Rows[0]["Footer"].ToString();
    }
}
