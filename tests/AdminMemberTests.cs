/*
 * Drives the admin member pages with Browser sessions from the shared SiteFixture. Each test
 * creates its own member under a unique id, acts through admin forms, and then checks page labels
 * and list rows against direct reads made with Scalar and Sql. Label and RowId pull values out of
 * the current page's HTML by regex. OpenInfo reaches a member's detail page by looking up the
 * userid in xx_user. The top-up and withdrawal tests keep an earlier page's HTML and post it
 * again, so those posts run against a stale form.
 */
using System.Text.RegularExpressions;
using Xunit;

// Admin pages for members, robot members, top-ups and withdrawals.
[Collection("site")]
public class AdminMemberTests
{
    readonly SiteFixture site;
    public AdminMemberTests(SiteFixture site) { this.site = site; }


    /// <summary>
    /// Returns the text of the first element whose id attribute equals the given id exactly, up to
    /// that element's first inner tag. If no such element is on the page, the result is an empty
    /// string, and the decimal.Parse or int.Parse in the callers then throws.
    /// </summary>
    static string Label(Browser b, string id) { return Regex.Match(b.Html, "id=\"" + id + "\"[^>]*>([^<]*)<").Groups[1].Value; }

    // The grid row that holds the text, and the id its link carries (cid=, tid=, userid=).
    static string RowId(Browser b, string key, string arg)
    {
        // Finds the first table row that contains the key. The tempered (?!</tr>) steps keep the
        // match inside a single row, and Singleline lets it span line breaks. The key is escaped,
        // but arg is inserted into the next pattern as given.
        string row = Regex.Match(b.Html, "<tr[^>]*>(?:(?!</tr>).)*" + Regex.Escape(key) + "(?:(?!</tr>).)*</tr>", RegexOptions.Singleline).Value;
        // Takes the digits after the first "arg=" in that row, so a row linking userid=42 gives
        // "42". A missing row or link gives an empty string.
        return Regex.Match(row, arg + "=(\\d+)").Groups[1].Value;
    }

    static void OpenInfo(Browser admin, string id)
    {
        // The detail page is keyed by the numeric userid, so the login id is first turned into
        // that userid through xx_user.
        admin.Get("/Admin/xx_userinfo.aspx?userid=" + admin.Scalar("select userid from xx_user where loginid='" + id + "'"));
    }

    [Fact]
    public void UserListPagesAndLinksToDetail()
    {
        string id = site.UniqueId("ul");
        site.Member(id);
        var admin = site.Admin();
        // Pads the non-demo members to at least 21 rows so the list has a second page. The loop
        // starts at the current count and inserts until n passes 20. For example, 18 existing rows
        // get three inserts (old18 to old20). With 21 or more rows, nothing is inserted.
        for (int n = int.Parse(admin.Scalar("select count(*) from xx_user where demo=0")); n <= 20; n++)
            admin.Sql("insert into xx_user (LoginID,UserPass,AnQuanPass,Money,FBD,JiFen,Name,XinBie,QQ,Email,EmailCheck,Mobile,LoginNum,MyTouXian,InDate,EditDate,Demo)"
                + " values ('old" + n + "','','',0,0,0,'','','','',0,'',0,'tou01','2000-01-01','2000-01-01',0)");
        admin.Get("/Admin/xx_userlist.aspx");
        // The test expects the new member on the first page and not on the second.
        string userid = RowId(admin, ">" + id + "<", "userid");
        Assert.NotEqual("", userid);
        // Raises the pager's postback with argument 2, which moves the list to page two.
        admin.Post("$AspNetPager1|2");
        Assert.DoesNotContain(">" + id + "<", admin.Html);
        Assert.Contains("xx_userinfo.aspx?userid=", admin.Html);
        admin.Get("/Admin/xx_userinfo.aspx?userid=" + userid);
        // The test expects the email to be the login id plus "@test.local".
        Assert.Equal(id, Label(admin, "LoginIDLabel"));
        Assert.Equal(id + "@test.local", Label(admin, "EmailLabel"));
    }

    [Fact]
    public void UserInfoAddsAndDeductsAndResetsPassword()
    {
        string id = site.UniqueId("ui");
        var m = site.Member(id);
        var admin = site.Admin();
        OpenInfo(admin, id);
        // Runs the same add-50 and deduct-20 pair for Money, FBD and JiFen. Each label must end 30
        // above where it started, for example 10 → 60 → 40.
        foreach (var k in new[] { "Money", "FBD", "JiFen" })
        {
            decimal before = decimal.Parse(Label(admin, k + "Label"));
            // Posting the section's More1 link first produces the page on which the Add or Del
            // button and its text boxes are then posted.
            admin.Post("$" + k + "More1Link");
            admin.Post("Add" + k + "Btn", k + "Text", "50", k + "BzText", "t");
            Assert.Equal(before + 50, decimal.Parse(Label(admin, k + "Label")));
            admin.Post("$" + k + "More1Link");
            admin.Post("Del" + k + "Btn", k + "Text", "20", k + "BzText", "t");
            Assert.Equal(before + 30, decimal.Parse(Label(admin, k + "Label")));
        }
        // Reopens the page so its log shows all six changes. Each entry ends with the "t" remark
        // in brackets.
        OpenInfo(admin, id);
        foreach (var log in new[] { "管理员存入50元[t]", "管理员扣除20元[t]", "管理员新增50个发布点[t]", "管理员扣除20个发布点[t]", "管理员新增50个积分[t]", "管理员扣除20个积分[t]" })
            Assert.Contains(log, admin.Text);
        // After the reset, the member must be able to sign in with 000000 and land on /User/.
        admin.Post("$PassNowLink");
        Assert.Contains("重置密码成功", admin.Html);
        m.Login(id, "000000");
        Assert.EndsWith("/User/", m.Url);
    }

    [Fact]
    public void RobotMembersAddedCountedRefusedDeleted()
    {
        var admin = site.Admin();
        admin.Get("/Admin/xx_userjiqi.aspx");
        int count = int.Parse(Label(admin, "CountLabel"));
        string vip = site.UniqueId("jqv"), plain = site.UniqueId("jqp");
        // "on" ticks VIPCheck. A null value removes the field from the form, so the box posts as
        // unticked.
        admin.Post("AddBtn", "LoginIDText", vip, "VIPCheck", "on");
        admin.Post("AddBtn", "LoginIDText", plain, "VIPCheck", null);
        // "abc" is too short, and reusing vip is a duplicate. Both are refused with alerts and add
        // no robot, so the count rises by exactly 2.
        admin.Post("AddBtn", "LoginIDText", "abc");
        Assert.Contains("alert('帐户名必须为6-20", admin.Html);
        admin.Post("AddBtn", "LoginIDText", vip);
        Assert.Contains("alert('账号已存在请更换", admin.Html);
        admin.Get("/Admin/xx_userjiqi.aspx");
        Assert.Equal(count + 2, int.Parse(Label(admin, "CountLabel")));
        // Only the robot added with VIPCheck ticked gets a row in xx_uservip.
        Assert.Equal("1", admin.Scalar("select count(*) from xx_uservip where loginid='" + vip + "'"));
        Assert.Equal("0", admin.Scalar("select count(*) from xx_uservip where loginid='" + plain + "'"));
        // Robot members are stored with demo=1 and a JiFen value between 100 and 4999.
        var row = admin.Sql("select demo, jifen from xx_user where loginid='" + plain + "'")[0];
        Assert.Equal("1", row[0]);
        Assert.InRange(int.Parse(row[1]), 100, 4999);

        admin.Get("/Admin/xx_userjiqi.aspx");
        // Picks the full name of the check box ending in DelCheck that is followed, within the
        // same row, by >vip<. Because it is already a full name, FullName in Post passes it
        // through unchanged.
        string box = Regex.Match(admin.Html, "name=\"([^\"]*DelCheck)\"(?:(?!</tr>).)*>" + vip + "<", RegexOptions.Singleline).Groups[1].Value;
        admin.Post("PiDelBtn", box, "on");
        Assert.DoesNotContain(">" + vip + "<", admin.Html);
        Assert.Contains(">" + plain + "<", admin.Html);
        // The batch delete removes the member from both xx_user and xx_uservip.
        Assert.Equal("0", admin.Scalar("select count(*) from xx_user where loginid='" + vip + "'"));
        Assert.Equal("0", admin.Scalar("select count(*) from xx_uservip where loginid='" + vip + "'"));
    }

    [Fact]
    public void TopUpCreditedAndAnotherClosed()
    {
        string id = site.UniqueId("cz");
        var m = site.Member(id);
        // Files two top-up requests. The AliPay numbers id+"a" and id+"b" later identify their
        // rows in the admin list.
        foreach (var w in new[] { id + "a", id + "b" })
        {
            m.Get("/User/ChongZhi.aspx");
            m.Post("AddAliPayBtn", "AliPayNumText", w);
        }
        var admin = site.Admin();
        OpenInfo(admin, id);
        // Balance before any crediting, for the +100 check at the end.
        decimal money = decimal.Parse(Label(admin, "MoneyLabel"));
        admin.Get("/Admin/xx_userchong.aspx");
        // Each request's cid comes from the link in the row that shows its AliPay number.
        string credit = RowId(admin, id + "a", "cid"), close = RowId(admin, id + "b", "cid");
        admin.Get("/Admin/xx_userchongdetail.aspx?cid=" + credit);
        // Keeps the detail page as it was before OK, so it can be replayed below. Also keeps the
        // request code for the log check.
        string code = Label(admin, "ChongCodeLabel"), page = admin.Html;
        admin.Post("OkBtn", "AddMoneyText", "100", "AdminInfoText", "ok");
        Assert.EndsWith("/Admin/xx_userchong.aspx", admin.Url);
        foreach (var again in new[] { "OkBtn", "CloseBtn" })  // 旧页面重发：已入账的申请不再入账或关闭
        {
            // Restoring Html makes Post read the stale form's fields and action again. The final
            // balance check of money + 100 shows neither replay changed the balance.
            admin.Html = page;
            admin.Post(again, "AddMoneyText", "100", "AdminInfoText", "ok");
        }
        admin.Get("/Admin/xx_userchongdetail.aspx?cid=" + credit);
        Assert.Contains("已转账处理！", admin.Text);
        Assert.DoesNotContain("name=\"OkBtn\"", admin.Html);

        admin.Get("/Admin/xx_userchongdetail.aspx?cid=" + close);
        // The second request is closed with remark "no" and is never credited.
        admin.Post("CloseBtn", "AdminInfoText", "no");
        admin.Get("/Admin/xx_userchongdetail.aspx?cid=" + close);
        Assert.Contains("已关闭申请！", admin.Text);
        OpenInfo(admin, id);
        Assert.Equal(money + 100, decimal.Parse(Label(admin, "MoneyLabel")));
        // The member's log records the credit together with the request code shown on the detail
        // page.
        Assert.Contains("用户存款100元[存款号:" + code + "]", admin.Text);
    }

    [Fact]
    public void WithdrawalFilteredPaidRefusedClosed()
    {
        string id = site.UniqueId("tx");
        var m = site.Member(id);
        var admin = site.Admin();
        // Sets a known balance of 100. Then 500 is refused, the 30 request is paid, and the 40
        // request is closed, leaving 70.
        admin.Sql("update xx_user set money=100 where loginid='" + id + "'");
        foreach (var a in new[] { "30", "40" })
        {
            m.Get("/User/TiXian.aspx");
            m.Post("TiBtn", "ZanHaoText", id + a, "ZanHaoNameText", "测试", "TiMoneyText", a, "AnQuanPassText", Steps.AnQuan);
        }
        admin.Get("/Admin/xx_usertixian.aspx");
        // Filters the list to unprocessed requests before reading each request's tid from its row.
        admin.Post("$KindList", "KindList", "未处理");
        string pay = RowId(admin, id + "30", "tid"), close = RowId(admin, id + "40", "tid");
        admin.Get("/Admin/xx_usertixiandetail.aspx?tid=" + pay);
        string code = Label(admin, "TiXianCodeLabel");
        // 500 is above the balance of 100, so payment is refused and the detail page comes back
        // with an alert.
        admin.Post("OkBtn", "AdminTiXianMoneyText", "500");
        Assert.Contains("alert('用户余额不足无法提现！')", admin.Html);
        // This is the detail page after the refusal, kept for the stale-form replays below.
        string page = admin.Html;
        admin.Post("OkBtn", "AdminTiXianMoneyText", "30");
        Assert.EndsWith("/Admin/xx_usertixian.aspx", admin.Url);
        foreach (var again in new[] { "OkBtn", "CloseBtn" })  // 旧页面重发：已付的申请不再扣款或关闭
        {
            admin.Html = page;
            admin.Post(again, "AdminTiXianMoneyText", "30");
        }
        admin.Get("/Admin/xx_usertixiandetail.aspx?tid=" + close);
        admin.Post("CloseBtn");

        // The paid request may appear only under 已处理 and the closed one only under 已关闭. Under 未处理,
        // neither appears.
        foreach (var s in new[] { "未处理", "已处理", "已关闭" })
        {
            admin.Post("$KindList", "KindList", s);
            Assert.Equal(s == "已处理", admin.Html.Contains(">" + id + "30<"));
            Assert.Equal(s == "已关闭", admin.Html.Contains(">" + id + "40<"));
        }
        OpenInfo(admin, id);
        // Only the paid 30 leaves the balance: 100 − 30 = 70. The closed 40 request does not
        // reduce it.
        Assert.Equal(70m, decimal.Parse(Label(admin, "MoneyLabel")));
        Assert.Contains("用户提现30.00元[申请号:" + code + "]", admin.Text);
    }
}
