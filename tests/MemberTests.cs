/*
 * Drives the member pages through a Browser on the shared SiteFixture and checks both what the
 * pages show and what the admin SQL page reads back from the database. Each test makes its own
 * member with site.UniqueId, so tests on the one running site do not collide on ids or mail
 * addresses. Tests that change a setting with SetSetting put the old value back in a finally
 * block. Mail links come from the newest mail to the member's address through Link. Stored secrets
 * are compared as hex MD5 through Md5, and expected money figures come from Bonus, which reads the
 * same settings file the site reads.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

// Front page, sign-up, sign-in, mail check, member home, profile and passwords.
[Collection("site")]
public class MemberTests
{
    /// <summary>
    /// The one fixture shared by every class in the "site" collection, so all tests here talk to
    /// the same running copy and database.
    /// </summary>
    readonly SiteFixture site;
    public MemberTests(SiteFixture site) { this.site = site; }

    [Fact]
    public void HomeSignInAndOut()
    {
        string id = site.UniqueId("home");
        var b = new Browser(site);
        b.SignUp(id);
        b.Get("/");
        // Empty name and password are posted first to reach the missing-input message, then a
        // wrong password, then the right one.
        b.Post("LoginBtn", "LoginIDText", "", "PassText", "");
        Assert.Contains("请输入登陆名及密码", b.Text);
        b.Post("LoginBtn", "LoginIDText", id, "PassText", "wrong00");
        Assert.Contains("登陆名或密码错误", b.Text);
        b.Post("LoginBtn", "LoginIDText", id, "PassText", Steps.Pass);
        // The welcome line must show the id, the sign-up money and FBD as Bonus formats them, and
        // zero points; each \s* lets whitespace between the parts vary.
        Assert.Matches("欢迎您，\\s*" + id + "\\s*余额：\\s*" + Bonus("UserRegAddMoney") + "\\s*元\\s*发布点：\\s*"
            + Bonus("UserRegAddFBD") + "\\s*个\\s*积分：\\s*0", b.Text);
        b.Post("$ExitLink");
        // After sign-out the login field is back in the markup and no welcome text remains.
        Assert.Contains("LoginIDText", b.Html);
        Assert.DoesNotContain("欢迎您", b.Text);
    }

    [Fact]
    public void SignUpWithReferrer()
    {
        string referrer = site.UniqueId("ref"), id = site.UniqueId("reg");
        new Browser(site).SignUp(referrer);
        Assert.Contains("注册成功！验证邮件已发送", new Browser(site).SignUp(id, referrer));
        var admin = site.Admin();
        // One query reads both hashes, both balances and the mail flag; Single also proves the id
        // matched exactly one row.
        var row = admin.Sql("select UserPass, AnQuanPass, Money, FBD, EmailCheck from xx_user where loginid='" + id + "'").Single();
        // The password and the AnQuan code are stored as MD5 hex, so the expected values are
        // hashed the same way.
        Assert.Equal(new[] { Md5(Steps.Pass), Md5(Steps.AnQuan) }, row.Take(2));
        // EmailCheck is still 0 because the mail link has not been followed.
        Assert.Equal(new[] { Bonus("UserRegAddMoney"), Bonus("UserRegAddFBD"), "0" }, row.Skip(2));
        Assert.Equal("1", admin.Scalar("select count(*) from xx_log where loginid='" + id + "' and loginfo='新用户注册'"));
        Assert.Equal(referrer, admin.Scalar("select TuiJianLoginID from xx_usertuijian where loginid='" + id + "'"));
        // The code in the link is not known here, so only the part before it is checked.
        Assert.Contains("u=" + id + "&code=", Link(id + "@test.local", "mailcheck"));
    }

    [Fact]
    public void SignUpMistakes()
    {
        string id = site.UniqueId("regx"), other = site.UniqueId("regy");
        var b = new Browser(site);
        b.Get("/User/Registration.aspx");
        // The made-up code "x" fails the captcha check before any other field is judged.
        b.Post("Button1", "LoginIDText", id, "Pass1Text", Steps.Pass, "Pass2Text", Steps.Pass, "AnQuanText", Steps.AnQuan,
            "NameText", "x", "QQText", "1", "EmailText", id + "@test.local", "MobileText", "1", "CodeText", "x");
        Assert.Contains("随机码错误或者已过期", b.Html);
        Assert.Contains("两次密码输入不一致", b.SignUp(id, pass2: "999999"));
        Assert.Contains("账号不符合规范", b.SignUp("ab12"));
        // This one captcha answer is used for the next two posts: the first sign-up succeeds and
        // the second is refused, so a code is used up once it is accepted.
        string code = b.Captcha();
        Assert.Contains("注册成功", b.SignUp(id, code: code));
        Assert.Contains("随机码错误或者已过期", b.SignUp(other, code: code));  // 验证码只用一次
        // A taken id is refused even with a fresh address, and a taken address is refused even
        // with a fresh id.
        Assert.Contains("账号已被使用", b.SignUp(id, email: other + "@test.local"));
        Assert.Contains("邮件地址已经存在", b.SignUp(other, email: id + "@test.local"));
    }

    [Fact]
    public void SignUpClosedAndMailResent()
    {
        // SMTP is pointed at a loopback address outside the range the fixture picks for its mail
        // server, so sending fails, and UserRegCheck 2 closes sign-up; both old values are kept
        // for restoring.
        string id = site.UniqueId("rs"), smtp = site.SetSetting("UserRegSendMail1Smtp", "127.0.0.254"), open = site.SetSetting("UserRegCheck", "2");
        var b = new Browser(site);
        try
        {
            b.Get("/User/Registration.aspx");
            Assert.Contains("网站暂停注册", b.Text);
            Assert.DoesNotContain("Button1", b.Html);
            // Sign-up is reopened while SMTP still points nowhere, so the account is made but its
            // mail cannot be sent.
            site.SetSetting("UserRegCheck", open);
            Assert.Contains("验证邮件发送失败", b.SignUp(id));
        }
        finally { site.SetSetting("UserRegCheck", open); site.SetSetting("UserRegSendMail1Smtp", smtp); }
        // The resend happens after the real SMTP setting is back, so this mail arrives and its
        // link can be read.
        b.Post("$RepeatSendLink");
        Assert.Contains("验证邮件已发送", b.Html);
        Assert.Contains("u=" + id + "&code=", Link(id + "@test.local", "mailcheck"));
    }

    [Fact]
    public void MailLinkVerifies()
    {
        string id = site.UniqueId("mc");
        var b = new Browser(site);
        b.SignUp(id);
        string link = Link(id + "@test.local", "mailcheck");
        // A trailing character spoils the code; the check must fail without using up the good link
        // followed next.
        b.Get(link + "x");
        Assert.Contains("验证失败", b.Text);
        b.Get(link);
        Assert.Contains("邮箱验证成功", b.Text);
        var admin = site.Admin();
        Assert.Equal("1", admin.Scalar("select EmailCheck from xx_user where loginid='" + id + "'"));
        // A successful check removes the member's pending rows from xx_usermailcheck.
        Assert.Equal("0", admin.Scalar("select count(*) from xx_usermailcheck where loginid='" + id + "'"));
    }

    [Fact]
    public void MailCheckAtLoginRefusesUnverified()
    {
        // With UserLoginMailCheck 1 an unverified member is refused both on the front page form
        // and on the login page.
        string id = site.UniqueId("lm"), old = site.SetSetting("UserLoginMailCheck", "1");
        var b = new Browser(site);
        try
        {
            b.SignUp(id);
            b.Get("/");
            b.Post("LoginBtn", "LoginIDText", id, "PassText", Steps.Pass);
            Assert.Contains("请先验证邮件地址", b.Text);
            b.Login(id);
            Assert.Contains("需要验证邮件后才能登陆", b.Html);
            // The resend is offered on the login refusal itself, before the member can sign in.
            b.Post("$SendMailLink");
            Assert.Contains("验证邮件已发送", b.Html);
            // Following the newest link verifies the address, after which the same login lands on
            // /User/.
            b.Get(Link(id + "@test.local", "mailcheck"));
            b.Login(id);
            Assert.EndsWith("/User/", b.Url);
        }
        finally { site.SetSetting("UserLoginMailCheck", old); }
    }

    [Fact]
    public void MemberHome()
    {
        string id = site.UniqueId("mh");
        var b = new Browser(site);
        b.SignUp(id);
        // A help row dated now is inserted so it shows among the notices on the member home; its
        // title carries the id so it can be found.
        site.Admin().Sql("insert into xx_helpinfo (Title, HelpKindID, Detail, Up, Img, New, Hot, Hits, InDate, EditDate) values ('公告" + id
            + "', 1, 'x', 0, 0, 0, 0, 0, '" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "', '2020-01-01')");
        b.Login(id);
        Assert.EndsWith("/User/", b.Url);
        // A new member has logged in exactly once, and the name shown is the one SignUp fills in.
        Assert.Matches("测试" + id + "\\s*，您好！您已登录\\s*1\\s*次", b.Text);
        Assert.Matches("余额：\\s*" + Bonus("UserRegAddMoney") + "\\s*元", b.Text);
        Assert.Contains("新用户注册", b.Text);
        Assert.Contains("公告" + id, b.Text);
        // The first link label on the home page comes from the settings file, so the expected text
        // is read from there.
        Assert.Contains(site.Setting("UserIndexLink1Name"), b.Text);
        Assert.Contains("暂无未完成的已发任务", b.Text);
    }

    [Fact]
    public void ProfileSavedWithRegion()
    {
        string id = site.UniqueId("mi");
        var b = site.Member(id);
        b.Get("/User/MyInfo.aspx");
        // One captcha answer is fetched and used for two posts.
        string code = b.Captcha();
        b.Post("EditBtn", "NameText", "改名", "AnQuanText", "wrong00", "CodeText", code);
        Assert.Contains("安全码输入错误", b.Html);
        // The captcha from the post refused for the AnQuan code is reused, and it is now refused
        // too, so that first post spent the code.
        b.Post("EditBtn", "NameText", "改名", "AnQuanText", Steps.AnQuan, "CodeText", code);  // 验证码只用一次
        Assert.Contains("随机码错误或者已过期", b.Html);
        b.Get("/User/MyInfo.aspx");
        // The name is still the one SignUp set, so neither refused post changed it.
        Assert.Contains("value=\"测试" + id + "\"", b.Html);
        // Province and city post back one at a time, so each selection is sent before the district
        // is chosen.
        b.Post("$City1DownList", "City1DownList", "330000");
        b.Post("$City2DownList", "City2DownList", "330100");
        b.Post("EditBtn", "NameText", "改名", "XinBieList", "女士", "TouXianList", "tou03", "City3DownList", "330106",
            "AddrText", "文三路1号", "AnQuanText", Steps.AnQuan, "CodeText", b.Captcha());
        Assert.Contains("资料修改成功", b.Html);
        Assert.Contains("浙江省 - 杭州市 - 西湖区", b.Text);
        Assert.Equal(new[] { "改名", "女士", "tou03", "330106", "文三路1号" },
            site.Admin().Sql("select Name, XinBie, MyTouXian, City3Code, MyAddr from xx_user where loginid='" + id + "'").Single());
    }

    [Fact]
    public void PasswordChanged()
    {
        var b = MyPass(out string id);
        b.Post("EditPassBtn", "OldPassText", "wrong00", "NewPass1Text", "abcdef", "NewPass2Text", "abcdef");
        Assert.Contains("原密码输入错误", b.Text);
        b.Post("EditPassBtn", "OldPassText", Steps.Pass, "NewPass1Text", "abcdef", "NewPass2Text", "abcdef");
        Assert.Contains("登陆密码修改成功", b.Text);
        // A fresh browser has no session, so signing in there proves the new password is the
        // stored one.
        var c = new Browser(site);
        c.Login(id, "abcdef");
        Assert.EndsWith("/User/", c.Url);
    }

    [Fact]
    public void SecurityCodeChanged()
    {
        var b = MyPass(out string id);
        // The View2Btn post comes before the AnQuan code form's fields are posted.
        b.Post("View2Btn");
        b.Post("EditJiaoYiBtn", "OldJiaoYiText", Steps.AnQuan, "NewJiaoYi1Text", "abcdef", "NewJiaoYi2Text", "abcdeg");
        Assert.Contains("两次安全交易码输入不符", b.Text);
        b.Post("EditJiaoYiBtn", "OldJiaoYiText", Steps.AnQuan, "NewJiaoYi1Text", "abcdef", "NewJiaoYi2Text", "abcdef");
        Assert.Contains("安全交易码修改成功", b.Text);
        Assert.Equal(Md5("abcdef"), site.Admin().Scalar("select AnQuanPass from xx_user where loginid='" + id + "'"));
    }

    [Fact]
    public void SecurityCodeResetByMail()
    {
        var b = MyPass(out string id);
        b.Post("View3Btn");
        // An address that is not the member's own is refused.
        b.Post("FaMailBtn", "UserMailText", "other@test.local");
        Assert.Contains("邮件地址错误", b.Text);
        b.Post("FaMailBtn", "UserMailText", id + "@test.local");
        Assert.Contains("重置邮件发送成功请查收", b.Text);
        // The reset mail carries an anquancheck link, distinct from the mailcheck link of sign-up.
        string link = Link(id + "@test.local", "anquancheck");
        b.Get(link + "x");
        Assert.Contains("验证失败或链接已过期", b.Text);
        b.Get(link);
        // After the good link is followed in this browser, the new code is posted there.
        b.Post("AnQuanMaBtn", "AnQuanMaText1", "112233", "AnQuanMaText2", "112233");
        Assert.Contains("安全码修改成功", b.Text);
        var admin = site.Admin();
        Assert.Equal(Md5("112233"), admin.Scalar("select AnQuanPass from xx_user where loginid='" + id + "'"));
        // A completed reset removes the member's rows from xx_useranquanmacheck.
        Assert.Equal("0", admin.Scalar("select count(*) from xx_useranquanmacheck where loginid='" + id + "'"));
    }

    [Fact]
    public void SecurityQuestionSaved()
    {
        var b = MyPass(out string id);
        b.Post("View4Btn");
        // A one-character answer is refused even with the right AnQuan code.
        b.Post("EditDaAnBtn", "DaAnText", "小", "AnQuanText", Steps.AnQuan);
        Assert.Contains("答案至少两个字符组成", b.Text);
        b.Post("EditDaAnBtn", "WenTiList", "我的宠物名字是？", "DaAnText", "小白", "AnQuanText", Steps.AnQuan);
        Assert.Contains("密码保护修改成功", b.Text);
        Assert.Equal(new[] { "我的宠物名字是？", "小白" }, site.Admin().Sql("select WenTi, DaAn from xx_user where loginid='" + id + "'").Single());
    }

    [Fact]
    public void YanZhenResendsMail()
    {
        string id = site.UniqueId("yz"), email = id + "@test.local";
        var b = site.Member(id);
        b.Get("/User/YanZhen.aspx");
        Assert.Contains("value=\"" + email + "\"", b.Html);
        // Mail files for the address are counted before and after the send, so exactly one new
        // mail is proven.
        int mails = Mails(email);
        b.Post("SendEmailBtn");
        Assert.Contains("验证邮件已发送", b.Html);
        Assert.Equal(mails + 1, Mails(email));
        b.Get(Link(email, "mailcheck"));
        b.Get("/User/YanZhen.aspx");
        Assert.Contains("已通过验证", b.Html);
        // Once the address is verified the send button is rendered disabled.
        Assert.Matches("name=\"SendEmailBtn\"[^>]*disabled", b.Html);
    }

    /// <summary>
    /// Signs up and signs in a new member with the prefix mp and opens /User/MyPass.aspx; the id is
    /// handed back for database checks.
    /// </summary>
    Browser MyPass(out string id)
    {
        id = site.UniqueId("mp");
        var b = site.Member(id);
        b.Get("/User/MyPass.aspx");
        return b;
    }

    /// <summary>
    /// Takes the first href in the newest mail to the address whose value contains mod=&lt;mod&gt;,
    /// and HTML-decodes it so &amp;amp; turns back into &amp;. With no such link the result is an
    /// empty string. If no mail arrives in time LastMailTo gives null and Regex.Match throws.
    /// </summary>
    string Link(string email, string mod)
    {
        return WebUtility.HtmlDecode(Regex.Match(site.LastMailTo(email), "href=\"([^\"]*mod=" + mod + "[^\"]*)\"").Groups[1].Value);
    }

    /// <summary>
    /// Counts every file in MailDir whose raw text contains the address, headers included, without
    /// decoding any body.
    /// </summary>
    int Mails(string email)
    {
        return Directory.GetFiles(site.MailDir).Count(f => File.ReadAllText(f).Contains(email));
    }

    /// <summary>
    /// Uppercase hex of the MD5 of the UTF-8 bytes, 32 characters, the form the database assertions
    /// compare against.
    /// </summary>
    static string Md5(string s) { return Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(s))); }

    // The sign-up bonus as the settings give it, as the pages show it.
    string Bonus(string name)
    {
        // When UserRegAddCheck is 1 the named setting is parsed as a decimal, otherwise 0 is used;
        // F2 then gives two decimals in the current culture, e.g. a setting of 5 gives "5.00" and
        // a switched-off bonus gives "0.00".
        return (site.Setting("UserRegAddCheck") == "1" ? decimal.Parse(site.Setting(name)) : 0).ToString("F2");
    }

}
