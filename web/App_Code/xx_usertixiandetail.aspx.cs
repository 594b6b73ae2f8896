/*
 * Shows one withdrawal request, picked by the tid query value, and lets staff either pay it or
 * close it. On first load BindTiXianData fills the labels. For a pending request it opens the
 * amount and note fields and shows both buttons; for a handled one it locks them and shows when it
 * was handled. Both buttons later read the request ID, login ID and code back from those labels,
 * update the request row through LINQ to SQL and redirect to the withdrawal list. Paying also
 * checks the member's balance, writes a log entry and deducts the paid amount.
 */
using System;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using AjaxControlToolkit;

public class Admin_xx_usertixiandetail : System.Web.UI.Page
{
    protected Admin_YanZen YanZen1;
    protected ScriptManager ScriptManager1;
    protected Label TiXianCodeLabel;
    protected Label TiXianIDLabel;
    protected Label LoginIDLabel;
    protected Label TiXianMoneyLabel;
    protected Label UserMoneyLabel;
    protected Label TiXianKindLable;
    protected Label TiXianZanHaoLabel;
    protected Label TiXianZanHaoNameLabel;
    protected Label BankNameLabel;
    protected Label InDateLabel;
    protected TextBox AdminTiXianMoneyText;
    protected FilteredTextBoxExtender AdminTiXianMoneyText_FilteredTextBoxExtender;
    protected RequiredFieldValidator RequiredFieldValidator1;
    protected TextBox AdminTiXianInfoText;
    protected Button OkBtn;
    protected Button CloseBtn;
    protected Label StateLabel;
    protected HtmlForm form1;

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!this.Page.IsPostBack)
        {
            // A missing tid makes Request[...] null, so ToString throws here; the cleaned value is
            // used only as a SQL parameter.
            string TiXianID = Request["tid"].ToString();
            TiXianID = GlobalDB.CleanString.InputText(TiXianID, TiXianID.Length);
            BindTiXianData(TiXianID);
        }
        // This is added on every request; the confirm returns false when staff cancel, which stops
        // the postback, so CloseBtn_Click never runs.
        this.CloseBtn.Attributes.Add("onclick", "return confirm('确认要关闭申请？');");
    }
    protected void BindTiXianData(string  TiXianID)
    {
        using (SqlConnection SqlConn = new SqlConnection(GlobalDB.tb.SqlConnString))
        {
            string strSql = "select * from xx_usertixian where tixianid=@tixianid";
            SqlCommand Cmd = new SqlCommand(strSql, SqlConn);
            Cmd.Parameters.AddWithValue("@tixianid", TiXianID);
            SqlConn.Open();
            SqlDataReader drd = Cmd.ExecuteReader();
            // If no row matches, every control keeps its markup state.
            while (drd.Read())
            {
                this.TiXianIDLabel.Text = drd["TiXianID"].ToString();
                this.TiXianCodeLabel.Text = drd["TiXianCode"].ToString();
                this.LoginIDLabel.Text = drd["LoginID"].ToString();
                this.TiXianMoneyLabel.Text = drd["TiXianMoney"].ToString();
                // This is the member's live balance, not a value stored on the request, so staff
                // see the funds as they are now.
                this.UserMoneyLabel.Text = GlobalDB.tb.GetUserMoney(drd["LoginID"].ToString()).ToString();
                this.TiXianZanHaoLabel.Text = drd["TiXianZanHao"].ToString();
                this.TiXianZanHaoNameLabel.Text = drd["TiXianZanHaoName"].ToString();
                this.BankNameLabel.Text = drd["BankName"].ToString();
                this.InDateLabel.Text = drd["InDate"].ToString();
                this.AdminTiXianMoneyText.Text = drd["AdminTiXianMoney"].ToString();
                this.AdminTiXianInfoText.Text = drd["AdminTiXianInfo"].ToString();

                // Any other kind leaves the label with its markup text.
                switch (drd["TiXianKind"].ToString())
                {
                    case "alipay":
                        this.TiXianKindLable.Text = "支付宝提现";
                        break;                
                    case "tenpay":
                        this.TiXianKindLable.Text = "财付通提现";
                        break;
                    case "bank":
                        this.TiXianKindLable.Text = "银行转账";
                        break;
                }
                // State 0 is pending and editable; states 1 (paid) and 2 (closed) disable the
                // fields, hide both buttons and show AdminDate.
                switch (drd["TiXianState"].ToString())
                {
                    case "0":
                        this.AdminTiXianMoneyText.Enabled = true;
                        this.AdminTiXianInfoText.Enabled = true;
                        this.OkBtn.Visible = true;
                        this.CloseBtn.Visible = true;
                        this.StateLabel.Text = "";
                        break;
                    case "1":
                        this.AdminTiXianMoneyText.Enabled = false;
                        this.AdminTiXianInfoText.Enabled = false;
                        this.OkBtn.Visible = false;
                        this.CloseBtn.Visible = false;
                        this.StateLabel.Text = "已转账处理！ 处理时间："+drd["AdminDate"].ToString();
                        break;
                    case "2":
                        this.AdminTiXianMoneyText.Enabled = false;
                        this.AdminTiXianInfoText.Enabled = false;
                        this.OkBtn.Visible = false;
                        this.CloseBtn.Visible = false;
                        this.StateLabel.Text = "已关闭申请！ 处理时间：" + drd["AdminDate"].ToString();
                        break;
                }

            }
            drd.Close();
            SqlConn.Close();

        }
    }
    protected void OkBtn_Click(object sender, EventArgs e)
    {
        // The login and request IDs come from labels set on first load, which keep their text
        // across the postback through view state.
        string LoginID = this.LoginIDLabel.Text.ToString();
        // Convert.ToDecimal throws on empty or non-numeric text, so a valid amount relies on the
        // validator and the filtered text box.
        decimal AdminTiXianMoney = Convert.ToDecimal(GlobalDB.CleanString.InputText(this.AdminTiXianMoneyText.Text, this.AdminTiXianMoneyText.Text.Length));
        decimal Money = GlobalDB.tb.GetUserMoney(LoginID);
        // The staff-entered amount, not the requested one, is checked against the live balance:
        // with a balance of 100, 80 passes, while 120 shows an alert and writes nothing.
        if (AdminTiXianMoney <= Money)
        {
            string AdminTiXianInfo = GlobalDB.CleanString.InputText(this.AdminTiXianInfoText.Text, this.AdminTiXianInfoText.Text.Length);
            //更新信息
            using (DBClassesDataContext db = new DBClassesDataContext())
            {
                int TiXianID = Convert.ToInt32(this.TiXianIDLabel.Text.ToString());
                // Single throws if the request row no longer exists.
                xx_UserTiXian updateInfo = db.xx_UserTiXian.Single(p => p.TiXianID == TiXianID);
                if (updateInfo.TiXianState != 0)
                {
                    Response.Redirect("xx_usertixian.aspx"); // 已处理的申请不再处理
                }
                updateInfo.AdminTiXianMoney = AdminTiXianMoney;
                updateInfo.AdminTiXianInfo = AdminTiXianInfo;
                // State 1 marks the request as paid, so the next load of this page shows it
                // locked.
                updateInfo.TiXianState = 1;
                updateInfo.AdminDate = DateTime.Now;
                db.SubmitChanges();
            }
            //写提现记录、写用户余额
            string Infomation = "用户提现" + this.TiXianMoneyLabel.Text.ToString() + "元[申请号:" + this.TiXianCodeLabel.Text.ToString() + "]";
            string Info = "提现";
            GlobalDB.tb.WriteLog(LoginID, 0, Info, Infomation, 0, AdminTiXianMoney, 0, 0, 0, 0);
            //扣除用户余额
            GlobalDB.tb.WriteUserMoney(LoginID, 0, AdminTiXianMoney);
            // Redirect ends the response, so the page is not rebound after a payment.
            Response.Redirect("xx_usertixian.aspx");
        }
        else
        { 
            Page.ClientScript.RegisterStartupScript(this.GetType(), "", "<script>alert('用户余额不足无法提现！');</script>");
        }       
    }
    protected void CloseBtn_Click(object sender, EventArgs e)
    {
        // Closing leaves AdminTiXianMoney as stored and changes no balance; only the note, state 2
        // and AdminDate are written.
        string AdminTiXianInfo = GlobalDB.CleanString.InputText(this.AdminTiXianInfoText.Text, this.AdminTiXianInfoText.Text.Length);
        //更新信息
        using (DBClassesDataContext db = new DBClassesDataContext())
        {
            int TiXianID = Convert.ToInt32(this.TiXianIDLabel.Text.ToString());
            xx_UserTiXian updateInfo = db.xx_UserTiXian.Single(p => p.TiXianID == TiXianID);
            if (updateInfo.TiXianState != 0)
            {
                Response.Redirect("xx_usertixian.aspx"); // 已处理的申请不再处理
            }
            updateInfo.AdminTiXianInfo = AdminTiXianInfo;
            updateInfo.TiXianState = 2;
            updateInfo.AdminDate = DateTime.Now;
            db.SubmitChanges();
        }
        Response.Redirect("xx_usertixian.aspx");
    }
}
