/*
 * Shows the user's VIP status and sells or renews a one-year VIP membership for 80 from the
 * account balance. Page_Load shows either the VIP panel with the end date or the buy button. Both
 * click handlers check the balance, call WriteUserMoney with the price, change xx_UserVIP and
 * write a log entry. A purchase inserts a new row starting now. A renewal pushes the latest row's
 * end date out by a year. The price is written separately in both handlers and in the confirm
 * text, so all three must change together.
 */
using System;
using System.Linq;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

public class User_VIP : System.Web.UI.Page
{
    protected ScriptManager ScriptManager1;
    protected Inc_YanZen YanZen1;
    protected Inc_Header1 Header11;
    protected Inc_Menu Menu1;
    protected Label VipOkLabel;
    protected LinkButton GoVIPLink;
    protected Panel VIPokPanel;
    protected ImageButton BuyVIPBtn;
    protected Inc_Footer1 Footer11;
    protected HtmlForm form1;

    protected void Page_Load(object sender, EventArgs e)
    {
        Menu1.MenuClassID = "8";

        if (!Page.IsPostBack)
        {
            string myloginid = Session["LoginID"].ToString();
            string myvip = GlobalDB.tb.GetUserVip(myloginid);

            // Only "1" counts as VIP. Any other value shows the buy button.
            if (myvip == "1")//是VIP
            {
                VIPokPanel.Visible = true;
                VipOkLabel.Text = "<span style='color:red'>您已是尊贵的VIP用户！</span> 有效期至" + GlobalDB.tb.GetUserVipEndDate(myloginid).ToString() + " 您还可以";
                BuyVIPBtn.Visible = false;
            }
            else
            {
                VIPokPanel.Visible = false;
                BuyVIPBtn.Visible = true;
            }
        }

        // This is added outside the IsPostBack check, so the attribute is present on every render.
        // If the user cancels the browser confirm, the postback to BuyVIPBtn_Click is stopped.
        BuyVIPBtn.Attributes.Add("onclick", "return confirm('80元/年,确认购买VIP吗?');");
    }
    protected string WebTitle = XmlClass.GetSystemSet("WebTitle") + " - VIP中心";
    protected string WebKeyWords = "<meta name='keywords' content='" + XmlClass.GetSystemSet("WebKeyWords") + "'>";
    protected string WebDescription = "<meta name='description' content='" + XmlClass.GetSystemSet("WebDescription") + "'>";

    protected void BuyVIPBtn_Click(object sender, ImageClickEventArgs e)
    {
        decimal vipmoney = 80;//VIP价格
        decimal mymoney = GlobalDB.tb.GetUserMoney(Session["LoginID"].ToString());
        string myloginid = Session["LoginID"].ToString();

        // With too little balance, no charge, no VIP row and no log entry are made. Only the alert
        // below is shown.
        if (mymoney >= vipmoney)
        {
            //扣款
            GlobalDB.tb.WriteUserMoney(myloginid, 0, vipmoney);

            //开通VIP                
            DateTime nowdate = DateTime.Now;
            // The membership runs for exactly one calendar year from the moment of purchase, and
            // the same end date appears in the log remark.
            DateTime enddate = nowdate.AddYears(1);
            using (DBClassesDataContext myDB = new DBClassesDataContext())
            {
                xx_UserVIP myvip = new xx_UserVIP();
                myvip.LoginID = myloginid;
                myvip.StateDate = nowdate;
                myvip.EndDate = enddate;
                myDB.xx_UserVIP.InsertOnSubmit(myvip);
                myDB.SubmitChanges();
            }

            //写入流水记录
            string myremark = "购买尊贵VIP,有效期至[" + enddate.ToString("yyyy-MM-dd") + "]";
            GlobalDB.tb.WriteLog(myloginid, 0, "VIP", myremark, 0, vipmoney, 0, 0, 0, 0);


            VIPokPanel.Visible = true;
            VipOkLabel.Text = "<span style='color:red'>您已成功购买VIP尊贵身份！</span>";
            BuyVIPBtn.Visible = false;
        }
        else
        {
            ClientScript.RegisterStartupScript(this.GetType(), "", "<script>alert('您账户余额不足，请充值！');</script>");
            return;
        }

    }
    protected void GoVIPLink_Click(object sender, EventArgs e)
    {
        decimal vipmoney = 80;//VIP价格
        decimal mymoney = GlobalDB.tb.GetUserMoney(Session["LoginID"].ToString());
        string myloginid = Session["LoginID"].ToString();

        if (mymoney >= vipmoney)
        {
            //扣款
            GlobalDB.tb.WriteUserMoney(myloginid, 0, vipmoney);

            //续期VIP      
            DateTime enddate = GlobalDB.tb.GetUserVipEndDate(myloginid);
            // The renewal adds a year to the stored end date, not to the current time, so each
            // renewal extends the previous end by exactly one year.
            DateTime newenddate = enddate.AddYears(1);

            using (DBClassesDataContext myDB = new DBClassesDataContext())
            {
                // This picks the user's row with the latest end date. First requires at least one
                // row to exist, and the purchase path is what creates it.
                xx_UserVIP tempvip = myDB.xx_UserVIP.Where(p => p.LoginID == myloginid).OrderByDescending(p => p.EndDate).First();
                tempvip.EndDate = newenddate;
                myDB.SubmitChanges();
            }

            //写入流水记录
            string myremark = "续费尊贵VIP,有效期至[" + newenddate.ToString("yyyy-MM-dd") + "]";
            GlobalDB.tb.WriteLog(myloginid, 0, "VIP", myremark, 0, vipmoney, 0, 0, 0, 0);


            VIPokPanel.Visible = true;
            VipOkLabel.Text = "<span style='color:red'>您已成功续费VIP尊贵身份！</span>";
            // The buy button stays hidden because the user is a VIP after renewing.
            BuyVIPBtn.Visible = false;
        }
        else
        {
            ClientScript.RegisterStartupScript(this.GetType(), "", "<script>alert('您账户余额不足，请充值！');</script>");
            return;
        }
    }
}
