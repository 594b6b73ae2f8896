/*
 * Records manual top-up claims. A logged-in user enters an order number from a shop or a transfer
 * serial number, and the page stores it as an xx_UserChong row with ChongState 0; the message then
 * tells the user to contact support to confirm. Page_Load shows only the channels whose setting is
 * non-empty. Each of the four Add*Btn_Click handlers passes the input through InputText, rejects
 * an empty result, asks GetFlowingWaterCount for a duplicate, gets a new code from GetChongCode
 * and inserts the row. The handlers share Label1 to Label4, one per channel, and each clears the
 * other three so only one message shows.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;

public partial class User_ChongZhi : System.Web.UI.Page
{
    /// <summary>
    /// Field initializers run when each page instance is built, before Page_Load, so these settings
    /// are read from XmlClass once per request.
    /// </summary>
    protected string WebTitle = XmlClass.GetSystemSet("WebTitle") + " - 充值中心";
    protected string WebKeyWords = "<meta name='keywords' content='" + XmlClass.GetSystemSet("WebKeyWords") + "'>";
    protected string WebDescription = "<meta name='description' content='" + XmlClass.GetSystemSet("WebDescription") + "'>";
    protected string WebName = XmlClass.GetSystemSet("WebTitle");
    /// <summary>
    /// These four settings decide which channel panels Page_Load shows; an empty value hides that
    /// channel.
    /// </summary>
    protected string TaoBaoBuyCardUrl = XmlClass.GetSystemSet("TaoBaoBuyCardUrl");
    protected string PaiPaiBuyCardUrl = XmlClass.GetSystemSet("PaiPaiBuyCardUrl");
    protected string AliPayNumber = XmlClass.GetSystemSet("AliPayNumber");
    protected string TenPayNumber = XmlClass.GetSystemSet("TenPayNumber");
    protected void Page_Load(object sender, EventArgs e)
    {
        Menu1.MenuClassID = "8";
        // Visibility is worked out only on the first request; postbacks from the Add buttons do
        // not recompute it.
        if (this.Page.IsPostBack == false)
        {
            //检查是否开通在线充值功能
            if (XmlClass.GetSystemSet("AliPayCheck") == "1")
            {
                AliPayCheckPanel.Visible = true;
                LoginIDLabel.Text = Session["LoginID"].ToString();
            }
            else
            {
                AliPayCheckPanel.Visible = false;
            }
            //显示相应的层
            TaoBaoShopPanel.Visible = (TaoBaoBuyCardUrl.Length > 0 ? true : false);
            PaiPaiShopPanel.Visible = (PaiPaiBuyCardUrl.Length > 0 ? true : false);
            AliPayPanel.Visible = (AliPayNumber.Length > 0 ? true : false);
            TenPayPanel.Visible = (TenPayNumber.Length > 0 ? true : false);

        }
    }
    protected void NetChongBtn_Click(object sender, EventArgs e)
    {
    }
    protected void AddTaoBaoBtn_Click(object sender, EventArgs e)
    {
        // All four handlers follow the same steps and differ only in input box, ChongKind text and
        // which label gets the message, so a change to one usually belongs in all four.
        string FlowingWater = GlobalDB.CleanString.InputText(TaoBaoOrderNumText.Text, TaoBaoOrderNumText.Text.Length);
        if (FlowingWater.Length > 0)
        {
            // The duplicate check counts a matching FlowingWater across every user and every
            // channel. A number already claimed anywhere is refused, and no row is written.
            int num = GetFlowingWaterCount(FlowingWater);
            if (num == 0)
            {
                // The code is taken before the insert from the highest ChongCode stored now;
                // GetChongCode shows the numbers.
                int ChongCode = GetChongCode();
                string LoginID = Session["LoginID"].ToString();
                string ChongKind = "淘宝店购卡";
                // The row is written through the LINQ to SQL context, while the two lookups above
                // use plain SqlConnection queries on the same table.
                using (DBClassesDataContext dc = new DBClassesDataContext())
                {
                    xx_UserChong insertchong = new xx_UserChong();
                    insertchong.ChongCode = ChongCode;
                    insertchong.LoginID = LoginID;
                    insertchong.ChongKind = ChongKind;
                    insertchong.FlowingWater = FlowingWater;
                    insertchong.InDate = System.DateTime.Now;
                    insertchong.ChongState = 0;
                    dc.xx_UserChong.InsertOnSubmit(insertchong);
                    dc.SubmitChanges();
                }
                // Hiding the box and button after a successful insert stops the user from sending
                // the same number again from this page view.
                TaoBaoOrderNumText.Visible = false;
                AddTaoBaoBtn.Visible =false;
                Label1.Text = "订单号已提交，请联系客服确认！";
                Label2.Text = "";
                Label3.Text = "";
                Label4.Text = "";
            }
            else
            {
                Label1.Text = "无需重复提交，请联系客服确认！";
                Label2.Text = "";
                Label3.Text = "";
                Label4.Text = "";
            }
        }
        else
        {
            Label1.Text = "请输入订单号！";
            Label2.Text = "";
            Label3.Text = "";
            Label4.Text = "";
        }
    }
    protected void AddPaiPaiBtn_Click(object sender, EventArgs e)
    {
        // Same flow as the first shop handler, with every message going to Label2.
        string FlowingWater = GlobalDB.CleanString.InputText(PaiPaiOrderNumText.Text, PaiPaiOrderNumText.Text.Length);
        if (FlowingWater.Length > 0)
        {
            int num = GetFlowingWaterCount(FlowingWater);
            if (num == 0)
            {
                int ChongCode = GetChongCode();
                string LoginID = Session["LoginID"].ToString();
                string ChongKind = "拍拍店购卡";
                using (DBClassesDataContext dc = new DBClassesDataContext())
                {
                    xx_UserChong insertchong = new xx_UserChong();
                    insertchong.ChongCode = ChongCode;
                    insertchong.LoginID = LoginID;
                    insertchong.ChongKind = ChongKind;
                    insertchong.FlowingWater = FlowingWater;
                    insertchong.InDate = System.DateTime.Now;
                    insertchong.ChongState = 0;
                    dc.xx_UserChong.InsertOnSubmit(insertchong);
                    dc.SubmitChanges();
                }
                PaiPaiOrderNumText.Visible = false;
                AddPaiPaiBtn.Visible = false;
                Label1.Text = "";
                Label2.Text = "订单号已提交，请联系客服确认！";
                Label3.Text = "";
                Label4.Text = "";
            }
            else
            {
                Label1.Text = "";
                Label2.Text = "无需重复提交，请联系客服确认！";
                Label3.Text = "";
                Label4.Text = "";
            }
        }
        else
        {
            Label1.Text = "";
            Label2.Text = "请输入订单号！";
            Label3.Text = "";
            Label4.Text = "";
        }
    }
    protected void AddAliPayBtn_Click(object sender, EventArgs e)
    {
        // Same flow for a transfer serial number, with messages in Label3.
        string FlowingWater = GlobalDB.CleanString.InputText(AliPayNumText.Text, AliPayNumText.Text.Length);
        if (FlowingWater.Length > 0)
        {
            int num = GetFlowingWaterCount(FlowingWater);
            if (num == 0)
            {
                int ChongCode = GetChongCode();
                string LoginID = Session["LoginID"].ToString();
                string ChongKind = "支付宝转账";
                using (DBClassesDataContext dc = new DBClassesDataContext())
                {
                    xx_UserChong insertchong = new xx_UserChong();
                    insertchong.ChongCode = ChongCode;
                    insertchong.LoginID = LoginID;
                    insertchong.ChongKind = ChongKind;
                    insertchong.FlowingWater = FlowingWater;
                    insertchong.InDate = System.DateTime.Now;
                    insertchong.ChongState = 0;
                    dc.xx_UserChong.InsertOnSubmit(insertchong);
                    dc.SubmitChanges();
                }
                AliPayNumText.Visible = false;
                AddAliPayBtn.Visible = false;
                Label1.Text = "";
                Label2.Text = "";
                Label3.Text = "转账流水号已提交，请联系客服确认！";
                Label4.Text = "";
            }
            else
            {
                Label1.Text = "";
                Label2.Text = "";
                Label3.Text = "无需重复提交，请联系客服确认！";
                Label4.Text = "";
            }
        }
        else
        {
            Label1.Text = "";
            Label2.Text = "";
            Label3.Text = "请输入转账流水号！";
            Label4.Text = "";
        }
    }
    protected void AddTenPayBtn_Click(object sender, EventArgs e)
    {
        // Same flow again for the second transfer channel, with messages in Label4.
        string FlowingWater = GlobalDB.CleanString.InputText(TenPayNumText.Text, TenPayNumText.Text.Length);
        if (FlowingWater.Length > 0)
        {
            int num = GetFlowingWaterCount(FlowingWater);
            if (num == 0)
            {
                int ChongCode = GetChongCode();
                string LoginID = Session["LoginID"].ToString();
                string ChongKind = "财付通转账";
                using (DBClassesDataContext dc = new DBClassesDataContext())
                {
                    xx_UserChong insertchong = new xx_UserChong();
                    insertchong.ChongCode = ChongCode;
                    insertchong.LoginID = LoginID;
                    insertchong.ChongKind = ChongKind;
                    insertchong.FlowingWater = FlowingWater;
                    insertchong.InDate = System.DateTime.Now;
                    insertchong.ChongState = 0;
                    dc.xx_UserChong.InsertOnSubmit(insertchong);
                    dc.SubmitChanges();
                }
                TenPayNumText.Visible = false;
                AddTenPayBtn.Visible = false;
                Label1.Text = "";
                Label2.Text = "";
                Label3.Text = "";
                Label4.Text = "转账流水号已提交，请联系客服确认！";
            }
            else
            {
                Label1.Text = "";
                Label2.Text = "";
                Label3.Text = "";
                Label4.Text = "无需重复提交，请联系客服确认！";
            }
        }
        else
        {
            Label1.Text = "";
            Label2.Text = "";
            Label3.Text = "";
            Label4.Text = "请输入转账流水号！";
        }
    }
    /// <summary>
    /// Returns how many xx_UserChong rows already hold this FlowingWater, whatever their user or
    /// ChongKind. Callers treat any value other than 0 as a duplicate. The value goes in as a
    /// parameter, and the count from ExecuteScalar is converted to int.
    /// </summary>
    protected int GetFlowingWaterCount(string FlowingWater)
    {
        int num = 0;
        using (SqlConnection conn = new SqlConnection(GlobalDB.tb.SqlConnString))
        {
            string sql = "select count(*) as num from xx_userchong where flowingwater=@flowingwater";
            SqlCommand cmd = new SqlCommand(sql, conn);
            cmd.Parameters.AddWithValue("@flowingwater", FlowingWater);
            conn.Open();
            num = Convert.ToInt32(cmd.ExecuteScalar());
            conn.Close();
        }
        return num;
    }
    /// <summary>
    /// Builds the next ChongCode from the largest one stored. With no rows it starts from the text
    /// "610" plus a two-digit random number, so "610" + "14" gives 61014. Otherwise it adds a
    /// random 10 to 19 to the largest, so 61014 + 17 gives 61031. Each new code is therefore at
    /// least 10 above the largest code read.
    /// </summary>
    protected int GetChongCode()
    {
        int ChongCode = 0;
        using (SqlConnection conn = new SqlConnection(GlobalDB.tb.SqlConnString))
        {
            string sql = "select top 1 chongcode from xx_userchong order by chongcode desc";
            SqlCommand cmd = new SqlCommand(sql, conn);
            conn.Open();
            SqlDataReader dr = cmd.ExecuteReader();
            // The query returns at most one row. A NULL value reads as an empty string, so the
            // check leaves ChongCode at 0.
            while(dr.Read())
            {
                if (dr["chongcode"].ToString() != "")
                {
                    ChongCode = Convert.ToInt32(dr["chongcode"].ToString());
                }
            }
            dr.Close();
            conn.Close();
            // A stored largest code of 0, or NULL, is handled the same as an empty table and
            // restarts at 610xx.
            if (ChongCode == 0)
            {
                ChongCode = Convert.ToInt32("610" + GetRandomint());
            }
            else
            {
                ChongCode = ChongCode + Convert.ToInt32(GetRandomint());
            }
        }
        return ChongCode;
    }
    /// <summary>
    /// 返回10到19之间的随机数
    /// </summary>
    private string GetRandomint()
    {
        // Next(10, 20) excludes its upper bound, so the result is always one of "10" to "19". With
        // two digits, the 610 prefix always gives a five-digit code.
        Random ran = new Random();
        return ran.Next(10, 20).ToString();
    }
}
