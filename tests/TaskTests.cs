/*
 * Checks task steps on the task view page, using rows put straight into xx_RenWuList through the
 * admin SQL page. Buttons reads which StepNBtn buttons a member is shown, Wallet reads Money, FBD
 * and JiFen as decimals, and Log reads the log line tied to one task. With these each test
 * compares wallets before and after a step. Every inserted task carries 10.5 money and 2 FBD, the
 * amounts the expected wallet changes are built from.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

// A task stepped through on /Platform/RenWuView.aspx, shop-owner names, overdue tasks at session start.
[Collection("site")]
public class TaskTests
{
    readonly SiteFixture site;
    public TaskTests(SiteFixture site) { this.site = site; }

    /// <summary>
    /// Seconds from the clock, kept below 100000000, so codes start near the current time and rise
    /// by one per task.
    /// </summary>
    static int lastCode = (int)(DateTime.Now.Ticks / 10000000 % 100000000);

    // Inserts a task as no page does yet; returns its code.
    static int Task(Browser admin, string pub, string jie, int state, string faBu = "getdate()", string shouHuo = "null")
    {
        int code = System.Threading.Interlocked.Increment(ref lastCode);
        // Each task is visible, of the same type and item URL, worth 10.5 and 2 FBD; faBu and
        // shouHuo go in as raw SQL, so callers pass quoted dates, getdate() or null.
        admin.Sql("insert into xx_RenWuList (RenWuCode,RenWuType,LoginID,JieLoginID,Money,FBD,RenWu1Url,Visible,RenWuState,FaBuDate,ShouHuoDate) values ("
            + code + ",'淘宝任务','" + pub + "'," + (jie == null ? "null" : "'" + jie + "'") + ",10.5,2,'http://item.taobao.com/1',1," + state + "," + faBu + "," + shouHuo + ")");
        return code;
    }

    // Money, FBD, points of a member.
    static decimal[] Wallet(Browser admin, string id)
    {
        // Each column is parsed with decimal.Parse in the current culture.
        return admin.Sql("select Money,FBD,JiFen from xx_User where LoginID='" + id + "'")[0].Select(decimal.Parse).ToArray();
    }

    static string Log(Browser admin, string id, int code)
    {
        // Scalar gives null when no log row exists for that member and task.
        return admin.Scalar("select LogInfo from xx_Log where LoginID='" + id + "' and RenWuCode=" + code);
    }

    // The step buttons this member sees on the task, e.g. "2".
    static string Buttons(Browser b, int code)
    {
        b.Get("/Platform/RenWuView.aspx?rwc=" + code);
        // Joins the step digits in page order; "" when no step button is shown.
        return string.Concat(Regex.Matches(b.Html, "name=\"Step(\\d)Btn\"").Select(m => m.Groups[1].Value));
    }

    [Fact]
    public void PublisherAndAcceptorStepATaskThrough()
    {
        string pid = site.UniqueId("rwp"), aid = site.UniqueId("rwa");
        Browser pub = site.Member(pid), jie = site.Member(aid), admin = site.Admin();

        // An untaken task in state 0: only its publisher sees step 1, the cancel button.
        int cancel = Task(admin, pid, null, 0);
        Assert.Equal("", Buttons(jie, cancel));
        Assert.Equal("1", Buttons(pub, cancel));
        Assert.Contains("http://item.taobao.com/1", pub.Text);
        var before = Wallet(admin, pid);
        // The state is changed under the publisher's loaded page, so the following post must
        // neither cancel nor refund.
        admin.Sql("update xx_RenWuList set RenWuState=1 where RenWuCode=" + cancel);  // 已被接手：旧页面上的取消不生效
        pub.Post("Step1Btn");
        Assert.Equal(before, Wallet(admin, pid));
        Assert.Equal("1", admin.Scalar("select Visible from xx_RenWuList where RenWuCode=" + cancel));
        admin.Sql("update xx_RenWuList set RenWuState=0 where RenWuCode=" + cancel);
        Assert.Equal("1", Buttons(pub, cancel));
        pub.Post("Step1Btn");
        Assert.Contains("任务取消成功", pub.Text);
        // Cancelling returns 10.5 and 2 FBD and takes back 20 points.
        Assert.Equal(new[] { before[0] + 10.5m, before[1] + 2, before[2] - 20 }, Wallet(admin, pid));
        Assert.Equal("取消任务[" + cancel + "]返还保证金发布点并扣回积分", Log(admin, pid, cancel));
        Assert.Equal("", Buttons(pub, cancel));
        Assert.Contains("任务已取消", pub.Text);

        // A taken task in state 1 goes through steps 2 to 5, the acceptor doing 2 and 4 and the
        // publisher 3 and 5; after each post the stored state equals the step.
        int code = Task(admin, pid, aid, 1);
        string finish = null;
        foreach (var step in new[] { "2", "3", "4", "5" })
        {
            Browser doer = step == "3" || step == "5" ? pub : jie, other = doer == pub ? jie : pub;
            Assert.Equal("", Buttons(other, code));
            Assert.Equal(step, Buttons(doer, code));
            // The page holding the Step5 button is kept so the finish can be posted a second time.
            finish = doer.Html;
            doer.Post("Step" + step + "Btn");
            Assert.Equal(step, admin.Scalar("select RenWuState from xx_RenWuList where RenWuCode=" + code));
            // The acceptor's wallet is read before step 5 so the pay-out can be measured.
            if (step == "4") before = Wallet(admin, aid);
        }
        pub.Html = finish;
        pub.Post("Step5Btn");  // 刷新重发完结：只付一次
        Assert.Contains("任务已完结", pub.Text);
        // After both finish posts the acceptor has gained 10.5, 2 FBD and 20 points only once.
        Assert.Equal(new[] { before[0] + 10.5m, before[1] + 2, before[2] + 20 }, Wallet(admin, aid));
        Assert.Equal("任务完结[" + code + "]获取保证金发布点积分", Log(admin, aid, code));
        Assert.Equal("", Buttons(pub, code) + Buttons(jie, code));
        Assert.Contains("任务已完结", jie.Text);
    }

    [Fact]
    public void MemberBindsShopOwnerName()
    {
        // Both members use the prefix sh; UniqueId's counter keeps their ids apart.
        Browser m1 = site.Member(site.UniqueId("sh")), m2 = site.Member(site.UniqueId("sh"));
        string name = site.UniqueId("shop");
        m1.Get("/Platform/TaoBaoShopHao.aspx");
        Assert.Contains("还未绑定店铺掌柜号", m1.Text);
        // A wrong AnQuan code is refused first, then an empty name with the right code.
        m1.Post("AddBtn", "NameText", name, "AnQuanPassText", "000000");
        Assert.Contains("alert('安全码错误！')", m1.Html);
        m1.Post("AddBtn", "NameText", "", "AnQuanPassText", Steps.AnQuan);
        Assert.Contains("alert('请输入掌柜账号及安全码！')", m1.Html);
        m1.Post("AddBtn", "NameText", name, "AnQuanPassText", Steps.AnQuan);
        Assert.Contains(name, m1.Get("/Platform/TaoBaoShopHao.aspx"));
        Assert.Contains("SetAddress.aspx?hao=" + name, m1.Html);

        m2.Get("/Platform/TaoBaoShopHao.aspx");
        // The second member is refused the name the first one bound, so names are unique across
        // members.
        m2.Post("AddBtn", "NameText", name, "AnQuanPassText", Steps.AnQuan);
        Assert.Contains("alert('掌柜名已存在请更换！')", m2.Html);
        Assert.DoesNotContain(name, m2.Get("/Platform/TaoBaoShopHao.aspx"));
    }

    [Fact]
    public void NewSessionProcessesOverdueTasksOnlyWhenRenWuAutoIs1()
    {
        string pid = site.UniqueId("rwp"), aid = site.UniqueId("rwa");
        site.Member(pid); site.Member(aid);
        var admin = site.Admin();
        // Both tasks are dated in the past: one waiting in state 0, one taken and in state 4 with
        // a received date.
        int waiting = Task(admin, pid, null, 0, "'2020-01-01 10:00:00'");
        int received = Task(admin, pid, aid, 4, "'2020-01-01 10:00:00'", "'2020-01-02 10:00:00'");
        decimal[] p = Wallet(admin, pid), a = Wallet(admin, aid);
        string sql = "select Visible,RenWuState from xx_RenWuList where RenWuCode in (" + waiting + "," + received + ") order by RenWuCode";

        new Browser(site).Get("/User/Login.aspx");  // RenWuAuto 2 (the default): left as they are
        // Each row gives Visible then RenWuState, in code order: the waiting task first, then the
        // received one.
        Assert.Equal("1 0 1 4", string.Join(" ", admin.Sql(sql).SelectMany(r => r)));

        // RenWuAuto is 1 only around one fresh browser's request, the new session that does the
        // processing.
        string old = site.SetSetting("RenWuAuto", "1");
        try { new Browser(site).Get("/User/Login.aspx"); }
        finally { site.SetSetting("RenWuAuto", old); }
        // The waiting task is hidden and stays at state 0; the received task moves to state 5.
        Assert.Equal("0 0 1 5", string.Join(" ", admin.Sql(sql).SelectMany(r => r)));
        // The publisher gets the cancel refund and loses 20 points, while the acceptor gets the
        // finish pay-out.
        Assert.Equal(new[] { p[0] + 10.5m, p[1] + 2, p[2] - 20 }, Wallet(admin, pid));
        Assert.Equal(new[] { a[0] + 10.5m, a[1] + 2, a[2] + 20 }, Wallet(admin, aid));
        Assert.NotNull(Log(admin, pid, waiting));
        Assert.NotNull(Log(admin, aid, received));
        Assert.NotEqual("", admin.Scalar("select EndDate from xx_RenWuList where RenWuCode=" + received));
    }
}
