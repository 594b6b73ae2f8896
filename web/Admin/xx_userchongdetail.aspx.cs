/*
 * Shows one deposit request from xx_userchong, chosen by the cid request value. An admin can
 * either approve it with an amount, which writes a log entry and credits the user, or close it.
 * ChongState drives the form: 0 leaves the inputs and buttons active, while 1 and 2 lock them and
 * show when the request was handled. Both actions reload the request through the LINQ data context
 * and redirect away if its state is no longer 0, so a request that was already handled is not
 * changed again by a later click.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;

public partial class Admin_xx_userchongdetail : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (this.Page.IsPostBack == false)
        {
            // Request["cid"] searches the query string, form, cookies and server variables. If no
            // value is found it returns null, and ToString throws.
            string chongid = Request["cid"].ToString();
            chongid = GlobalDB.CleanString.InputText(chongid, chongid.Length);
            BindData(chongid);
        }
        CloseBtn.Attributes.Add("onclick", "return confirm('确认要关闭申请？');");
    }

    protected void BindData(string ChongID)
    {
        using (SqlConnection conn = new SqlConnection(GlobalDB.tb.SqlConnString))
        {
            string sql = "select * from xx_userchong where chongid=@chongid";
            SqlCommand myCmd = new SqlCommand(sql, conn);
            myCmd.Parameters.AddWithValue("@chongid", ChongID);
            conn.Open();
            SqlDataReader myRead;

            myRead = myCmd.ExecuteReader();

            while (myRead.Read())
            {
                ChongCodeLabel.Text = myRead["ChongCode"].ToString();
                ChongIDLabel.Text = myRead["ChongID"].ToString();
                LoginIDLabel.Text = myRead["LoginID"].ToString();
                ChongKindLable.Text = myRead["ChongKind"].ToString();
                FlowingWaterLabel.Text = myRead["FlowingWater"].ToString();
                InDateLabel.Text = myRead["InDate"].ToString();

                // A state other than 0, 1 or 2 leaves the controls as the markup defines them.
                switch (myRead["ChongState"].ToString())
                {
                    case "0":
                        AddMoneyText.Enabled = true;
                        AdminInfoText.Enabled = true;
                        OkBtn.Visible = true;
                        CloseBtn.Visible = true;
                        StateLabel.Text = "";
                        break;
                    case "1":
                        AddMoneyText.Enabled = false;
                        AdminInfoText.Enabled = false;
                        OkBtn.Visible = false;
                        CloseBtn.Visible = false;
                        StateLabel.Text = "已转账处理！ 处理时间：" + myRead["AdminDate"].ToString();
                        break;
                    case "2":
                        AddMoneyText.Enabled = false;
                        AdminInfoText.Enabled = false;
                        OkBtn.Visible = false;
                        CloseBtn.Visible = false;
                        StateLabel.Text = "已关闭申请！ 处理时间：" + myRead["AdminDate"].ToString();
                        break;
                }
            }

            myRead.Close();
            conn.Close();
        }
    }

    protected void OkBtn_Click(object sender, EventArgs e)
    {
        // The login id and request id are read back from the labels BindData filled on the first
        // load, because those labels keep their text across postbacks.
        string LoginID = LoginIDLabel.Text.ToString();
        // Convert.ToDecimal throws on empty or non-numeric input, so nothing is written in that
        // case.
        decimal addmoney = Convert.ToDecimal(GlobalDB.CleanString.InputText(AddMoneyText.Text, AddMoneyText.Text.Length));
        string admininfo = GlobalDB.CleanString.InputText(AdminInfoText.Text, AdminInfoText.Text.Length);
        using (DBClassesDataContext mydata = new DBClassesDataContext())
        {
            int chongid = Convert.ToInt32(ChongIDLabel.Text.ToString());
            xx_UserChong mychong = mydata.xx_UserChong.Single(O => O.ChongID == chongid);
            // Response.Redirect ends the response by throwing ThreadAbortException. For a request
            // that was already approved or closed, this skips SubmitChanges, the log entry and the
            // money credit below.
            if (mychong.ChongState != 0)
            {
                Response.Redirect("xx_userchong.aspx"); // 已处理的申请不再处理
            }
            mychong.AddMoney = addmoney;
            mychong.AdminInfo = admininfo;
            mychong.ChongState = 1;
            mychong.AdminDate = DateTime.Now;
            mydata.SubmitChanges();
        }

        // The log text embeds the amount and the request code. For example, an amount entered as
        // 50.00 with code C1 gives "用户存款50.00元[存款号:C1]".
        string xinfo = "用户存款" + addmoney.ToString() + "元[存款号:" + ChongCodeLabel.Text.ToString() + "]";
        string kinds = "存款";
        // The log and balance calls run only after SubmitChanges has committed state 1.
        GlobalDB.tb.WriteLog(LoginID, 0, kinds, xinfo, addmoney, 0, 0, 0, 0, 0);
        GlobalDB.tb.WriteUserMoney(LoginID, addmoney, 0);

        Response.Redirect("xx_userchong.aspx");
    }
    protected void CloseBtn_Click(object sender, EventArgs e)
    {
        string admininfo = GlobalDB.CleanString.InputText(AdminInfoText.Text, AdminInfoText.Text.Length);
        using (DBClassesDataContext mydata = new DBClassesDataContext())
        {
            int chongid = Convert.ToInt32(ChongIDLabel.Text.ToString());
            xx_UserChong mychong = mydata.xx_UserChong.Single(O => O.ChongID == chongid);
            if (mychong.ChongState != 0)
            {
                Response.Redirect("xx_userchong.aspx"); // 已处理的申请不再处理
            }
            mychong.AdminInfo = admininfo;
            // State 2 marks the request closed. No money is credited and no log is written.
            mychong.ChongState = 2;
            mychong.AdminDate = DateTime.Now;
            mydata.SubmitChanges();
        }

        Response.Redirect("xx_userchong.aspx");
    }
}
