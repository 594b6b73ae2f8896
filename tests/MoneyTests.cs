/*
 * Drives a member's messaging, blacklist, referral, top-up, withdrawal, VIP and trading pages,
 * each test making its own members through Member. Results are checked on the page and read back
 * from the tables through the admin SQL page. Before a paying action the balance is written
 * straight into xx_User, so the expected amounts are known exactly.
 */
using System;
using System.Globalization;
using Xunit;

// Messages, blacklist, referral, top-up, withdrawal, VIP and trading pages of a member.
[Collection("site")]
public class MoneyTests
{
    readonly SiteFixture site;
    public MoneyTests(SiteFixture site) { this.site = site; }

    /// <summary>
    /// Makes a signed-up, signed-in member with a unique id from the prefix; the id is handed back
    /// for SQL checks.
    /// </summary>
    Browser Member(string prefix, out string id)
    {
        id = site.UniqueId(prefix);
        return site.Member(id);
    }

    [Fact]
    public void SmsBoldUntilReadInOutboxUnknownRefused()
    {
        string a, c;
        var ba = Member("sa", out a); var bc = Member("sc", out c);
        ba.Get("/User/MySms.aspx"); ba.Post("FaBtn");
        // The "no" prefix gives an id that no member has.
        ba.Post("GoBtn", "ToLoginIDText", "no" + a, "SmsText", "x");
        Assert.Contains("收信人不存在", ba.Text);
        ba.Post("GoBtn", "ToLoginIDText", c, "SmsText", "你好" + c);
        Assert.Contains("信息发送成功", ba.Text);
        // An unread message is shown bold in the sender's list too.
        Assert.Contains("<b>你好" + c + "</b>", ba.Html);
        bc.Get("/User/MySms.aspx");
        Assert.Contains("<b>你好" + c + "</b>", bc.Html);
        // Delete$0 targets the first grid row; afterwards the message is still listed but no
        // longer bold, so this post marks it read here rather than removing it.
        bc.Post("$GridView1|Delete$0");
        Assert.Contains("你好" + c, bc.Html);
        Assert.DoesNotContain("<b>你好", bc.Html);
    }

    [Fact]
    public void BlackListAddDuplicateSelfDelete()
    {
        string a, c;
        var b = Member("ba", out a); Member("bc", out c);
        b.Get("/User/MyBlackList.aspx");
        // Posts the blacklist form with JieRenWuCheck on and the right AnQuan code, returning the
        // page text.
        Func<string, string> add = id => b.Post("AddBtn", "BlackLoginIDText", id, "YuanYinText", "不付款", "JieRenWuCheck", "on", "AnQuanPassText", Steps.AnQuan);
        Assert.Contains("到黑名单成功", add(c));
        Assert.Contains("此用户已存在黑名单中", add(c));
        Assert.Contains("不能添加自己", add(a));
        b.Post("BlackListViewBtn");
        Assert.Contains("不付款", b.Text);
        // Deleting the only row leaves the list empty.
        b.Post("$MyBlackGridView|Delete$0");
        Assert.Contains("黑名单中暂无会员", b.Text);
    }

    [Fact]
    public void TuiGuanLinkAndReferredMember()
    {
        string a, c = site.UniqueId("tc");
        var b = Member("ta", out a);
        // c signs up with a as referrer, so a's referred list must show c.
        new Browser(site).SignUp(c, a);
        b.Get("/User/TuiGuan.aspx");
        Assert.Contains("/tg/?n=" + a, b.Html);
        // The promotion link opens a page carrying a's id as a field value.
        Assert.Contains("value=\"" + a + "\"", new Browser(site).Get("/tg/?n=" + a));
        b.Post("$LookTuiGuanLink");
        Assert.Contains(c, b.Text);
    }

    [Fact]
    public void ChongZhiPendingRowDuplicateRefused()
    {
        // The prefix 9 plus UniqueId's digits gives a flow number made only of digits.
        string a, no = site.UniqueId("9");
        var b = Member("ca", out a);
        b.Get("/User/ChongZhi.aspx");
        Assert.Contains("转账流水号已提交", b.Post("AddAliPayBtn", "AliPayNumText", no));
        var row = site.Admin().Sql("select ChongCode, ChongState, LoginID from xx_UserChong where FlowingWater='" + no + "'")[0];
        Assert.Matches("^61\\d{3}$", row[0]);
        // The new row is left at ChongState 0 for the submitting member.
        Assert.Equal(new[] { "0", a }, new[] { row[1], row[2] });
        // The same flow number through the other form is refused, so duplicates are checked across
        // both forms.
        Assert.Contains("无需重复提交", b.Post("AddTaoBaoBtn", "TaoBaoOrderNumText", no));
    }

    [Fact]
    public void TiXianOverBalanceWrongCodeSavedListed()
    {
        string a;
        var b = Member("xa", out a);
        // A balance of 100 makes 150 too much and 30 allowed.
        site.Admin().Sql("update xx_User set Money=100 where LoginID='" + a + "'");
        b.Get("/User/TiXian.aspx");
        Func<string, string, string> ti = (money, code) => b.Post("TiBtn", "ZanHaoText", "pay@test.local", "ZanHaoNameText", "张三", "TiMoneyText", money, "AnQuanPassText", code);
        Assert.Contains("超出账户余额", ti("150", Steps.AnQuan));
        // The amount fits, so only the wrong AnQuan code causes this refusal.
        Assert.Contains("安全码错误", ti("30", "000000"));
        Assert.Contains("提现申请已提交", ti("30", Steps.AnQuan));
        b.Get("/User/TiXian.aspx?k=list");
        Assert.Contains("支付宝提现 [张三]pay@test.local", b.Text);
        Assert.Contains("未处理", b.Text);
    }

    [Fact]
    public void VipRefusedBoughtRenewed()
    {
        string a;
        var b = Member("va", out a); var admin = site.Admin();
        string where = " where LoginID='" + a + "'";
        // 一条已过期的 VIP：再买会添第二行，续费加在有效期最晚的那一行上
        admin.Sql("insert into xx_UserVIP (LoginID, StateDate, EndDate) values ('" + a + "', '2020-01-01', '2021-01-01'); select 1");
        admin.Sql("update xx_User set Money=0" + where);
        b.Get("/User/VIP.aspx");
        Assert.Contains("余额不足", b.Post("BuyVIPBtn"));
        admin.Sql("update xx_User set Money=200" + where);
        Assert.Contains("成功购买VIP", b.Post("BuyVIPBtn"));
        // 200 less the price of one year leaves 120; the renewal below leaves 40, so each year
        // costs 80.
        Assert.Equal(120m, decimal.Parse(admin.Scalar("select Money from xx_User" + where)));
        // Buying adds a second VIP row beside the expired one rather than extending it.
        Assert.Equal("2", admin.Scalar("select count(*) from xx_UserVIP" + where));
        Assert.Contains(DateTime.Now.AddYears(1).ToString("yyyy-MM-dd"), admin.Scalar("select LogInfo from xx_Log" + where + " and LogKind='VIP'"));
        Assert.Contains("成功续费", b.Post("$GoVIPLink"));
        Assert.Equal(40m, decimal.Parse(admin.Scalar("select Money from xx_User" + where)));
        Assert.Contains(DateTime.Now.AddYears(2).ToString("yyyy-MM-dd"), admin.Scalar("select LogInfo from xx_Log" + where + " and LogInfo like '续费%'"));
        // Renewal extends the latest end date by one more year, to two years from today.
        Assert.Equal(DateTime.Now.AddYears(2).Date, DateTime.Parse(admin.Scalar("select max(EndDate) from xx_UserVIP" + where), CultureInfo.InvariantCulture).Date);
        // Both the purchase and the renewal are logged with LogKind VIP.
        Assert.Equal("2", admin.Scalar("select count(*) from xx_Log" + where + " and LogKind='VIP'"));
    }

    [Fact]
    public void MyJiaoYiOpens()
    {
        string a;
        var b = Member("ja", out a);
        b.Get("/User/MyJiaoYi.aspx");
        Assert.Contains("交易中心管理", b.Text);
    }
}
