/*
 * Lets a logged-in user ask to withdraw money from their account balance and see their past
 * withdrawal requests. On first load, the query key "k" picks the view: "list" binds the history
 * grid, and anything else shows the request form inside the update panel. The submit handler
 * checks the security code and the amount, gets a new request code from GetTiXianCode, and inserts
 * a row in state 0. BindTiXianGridView reads those rows back and rewrites columns for display.
 * Every path reads Session["LoginID"], so a session without it fails with a
 * NullReferenceException.
 */
using System;
using System.Data;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Data.SqlClient;

public class User_TiXian : System.Web.UI.Page
{
    protected Inc_YanZen YanZen1;
    protected ScriptManager ScriptManager1;
    protected Inc_Header1 Header11;
    protected Inc_Menu Menu1;
    protected Label MyMoneyLabel;
    protected RadioButtonList TiXianKindList;
    protected DropDownList BankList;
    protected RequiredFieldValidator RequiredFieldValidator1;
    protected Label TiXianKindNameLabel;
    protected TextBox ZanHaoText;
    protected RequiredFieldValidator RequiredFieldValidator2;
    protected TextBox ZanHaoNameText;
    protected RequiredFieldValidator RequiredFieldValidator5;
    protected TextBox TiMoneyText;
    protected AjaxControlToolkit.FilteredTextBoxExtender TiMoneyText_FilteredTextBoxExtender;
    protected RequiredFieldValidator RequiredFieldValidator3;
    protected TextBox AnQuanPassText;
    protected RequiredFieldValidator RequiredFieldValidator4;
    protected Button TiBtn;
    protected Label Label1;
    protected Panel TiXianPanel;
    protected Label TiXianOkLabel;
    protected UpdatePanel UpdatePanel1;
    protected GridView TiXianGridView;
    protected Inc_Footer1 Footer11;
    protected HtmlForm form1;

    protected void Page_Load(object sender, EventArgs e)
    {
        Menu1.MenuClassID = "8";

        if (!Page.IsPostBack)
        {
            // When the "k" parameter is absent, Request["k"] is null and ToString throws, so the
            // catch block is the normal route to the form view and not only an error path.
            try
            {
                string mk = Request["k"].ToString();
                mk = GlobalDB.CleanString.InputText(mk, mk.Length);

                if (mk == "list")
                {
                    BindTiXianGridView();
                    TiXianGridView.Visible = true;
                    UpdatePanel1.Visible = false;
                    TiXianOkLabel.Visible = false;                    
                }
                else
                {
                    BindTiXianKindNameLabel();
                    TiXianOkLabel.Visible = false;
                    UpdatePanel1.Visible = true;
                }
            }
            catch
            {
                BindTiXianKindNameLabel();
                TiXianOkLabel.Visible = false;
                UpdatePanel1.Visible = true;
            }

            // The balance label is filled only on first load. Postbacks keep the value from view
            // state and do not re-read it.
            MyMoneyLabel.Text = GlobalDB.tb.GetUserMoney(Session["LoginID"].ToString()).ToString();


        }

    }
    protected string WebTitle = XmlClass.GetSystemSet("WebTitle") + " - 提现申请";
    protected string WebKeyWords = "<meta name='keywords' content='" + XmlClass.GetSystemSet("WebKeyWords") + "'>";
    protected string WebDescription = "<meta name='description' content='" + XmlClass.GetSystemSet("WebDescription") + "'>";

    //提现记录
    protected void BindTiXianGridView()
    {
        using (SqlConnection myConn = new SqlConnection(GlobalDB.tb.SqlConnString))
        {
            // The empty literal adds a writable StateText column to the result. The loop below
            // fills it, and the grid can bind to it alongside the real columns.
            string mysql = "select *,'' as StateText from xx_usertixian where loginid=@loginid order by indate desc";
            SqlDataAdapter myAdapter = new SqlDataAdapter(mysql, myConn);
            myAdapter.SelectCommand.Parameters.AddWithValue("@loginid", Session["LoginID"].ToString());
            myConn.Open();
            DataSet tempds = new DataSet();
            myAdapter.Fill(tempds);
            if (tempds.Tables.Count > 0)
            {
                for (int i = 0; i < tempds.Tables[0].Rows.Count; i++)
                {
                    tempds.Tables[0].Rows[i].BeginEdit();

                    // This overwrites the account column in memory only, joining the kind, the
                    // holder name and the account. For example, an alipay row with name A and
                    // account 123 becomes the alipay prefix followed by "[A]123". Rows of any
                    // other kind keep their raw account.
                    switch (tempds.Tables[0].Rows[i]["TiXianKind"].ToString())
                    {
                        case "alipay":
                            tempds.Tables[0].Rows[i]["TiXianZanHao"] = "支付宝提现 [" + tempds.Tables[0].Rows[i]["TiXianZanHaoName"] + "]" + tempds.Tables[0].Rows[i]["TiXianZanHao"].ToString();
                            break;
                        case "tenpay":
                            tempds.Tables[0].Rows[i]["TiXianZanHao"] = "财付通提现 [" + tempds.Tables[0].Rows[i]["TiXianZanHaoName"] + "]" + tempds.Tables[0].Rows[i]["TiXianZanHao"].ToString();
                            break;
                        case "bank":
                            tempds.Tables[0].Rows[i]["TiXianZanHao"] = tempds.Tables[0].Rows[i]["BankName"].ToString() + " [" + tempds.Tables[0].Rows[i]["TiXianZanHaoName"].ToString() + "]" + tempds.Tables[0].Rows[i]["TiXianZanHao"].ToString();
                            break;
                    }

                    // This maps the stored state to a coloured label: 0 is red, 1 is green and 2
                    // is grey. Any other value leaves StateText empty.
                    switch (tempds.Tables[0].Rows[i]["TiXianState"].ToString())
                    {
                        case "0":
                            tempds.Tables[0].Rows[i]["StateText"] = "<span style='color:red;'>未处理</span>";
                            break;
                        case "1":
                            tempds.Tables[0].Rows[i]["StateText"] = "<span style='color:green;'>已处理</span>";
                            break;
                        case "2":
                            tempds.Tables[0].Rows[i]["StateText"] = "<span style='color:#666666;'>已关闭</span>";
                            break;
                    }

                    tempds.Tables[0].Rows[i].EndEdit();

                }
            }

            TiXianGridView.DataSource = tempds;
            TiXianGridView.DataBind();
            myConn.Close();
        }
    }


    //单选按钮：按钮文字
    protected void BindTiXianKindNameLabel()
    {
        // Only the bank kind shows the bank list and enables RequiredFieldValidator1. With no
        // matching selection, the label keeps whatever text it already had.
        switch (TiXianKindList.SelectedValue.ToString())
        {
            case "alipay":
                TiXianKindNameLabel.Text = "支付宝账号：";
                BankList.Visible = false;
                RequiredFieldValidator1.Enabled = false;

                break;
            case "tenpay":
                TiXianKindNameLabel.Text = "财付通账号：";
                BankList.Visible = false;
                RequiredFieldValidator1.Enabled = false;

                break;
            case "bank":
                TiXianKindNameLabel.Text = "银行账号：";
                BankList.Visible = true;
                RequiredFieldValidator1.Enabled = true;

                break;
        }
    }
    /// <summary>
    /// This reruns the same switch whenever the selected kind changes, so the label and the bank
    /// list follow the radio choice.
    /// </summary>
    protected void TiXianKindList_SelectedIndexChanged(object sender, EventArgs e)
    {
        BindTiXianKindNameLabel();
    }
    protected void TiBtn_Click(object sender, EventArgs e)
    {
        string myloginid = Session["LoginID"].ToString();
        string myanquanma = GlobalDB.CleanString.InputText(AnQuanPassText.Text, AnQuanPassText.Text.Length);
        //核对安全码
        int myrs = GlobalDB.tb.CheckUserAnQuanMa(myloginid, myanquanma);
        // Only a result of exactly 1 counts as a match. Every other value shows the security code
        // error and writes nothing.
        if (myrs == 1)
        {
            //安全码正确
            int mycode = GetTiXianCode();
            string mykind = TiXianKindList.SelectedValue.ToString();
            string mybankname = "";
            // Non-bank requests store an empty bank name, not null.
            if (mykind == "bank")
            {
                mybankname = BankList.SelectedValue.ToString();
            }
            string myzanghao = GlobalDB.CleanString.InputText(ZanHaoText.Text, ZanHaoText.Text.Length);
            string myname = GlobalDB.CleanString.InputText(ZanHaoNameText.Text, ZanHaoNameText.Text.Length);
            decimal mymoney;
            decimal.TryParse(GlobalDB.CleanString.InputText(TiMoneyText.Text, TiMoneyText.Text.Length), out mymoney); //格式不对时为 0，下面提示金额不正确
            //核对提现金额
            decimal mybalance = GlobalDB.tb.GetUserMoney(myloginid);
            // Zero, negative, unparsable and over-balance amounts are all rejected before any
            // insert. For example, with a balance of 50, a request of 60 fails and a request of 50
            // passes. This method reads the balance but does not change it.
            if (mymoney <= 0 || mymoney > mybalance)
            {
                Label1.Text = "提现金额不正确或超出账户余额！";
                Label1.Visible = true;
                return;
            }
            //写入数据
            using (DBClassesDataContext myDB = new DBClassesDataContext())
            {
                xx_UserTiXian tempadd = new xx_UserTiXian();
                tempadd.TiXianCode = mycode;
                tempadd.LoginID = myloginid;
                tempadd.TiXianKind = mykind;
                tempadd.TiXianZanHao = myzanghao;
                tempadd.TiXianZanHaoName = myname;
                tempadd.TiXianMoney = mymoney;
                tempadd.BankName = mybankname;
                // State 0 is the value that BindTiXianGridView shows as the unprocessed label.
                tempadd.TiXianState = 0;
                tempadd.InDate = DateTime.Now;
                myDB.xx_UserTiXian.InsertOnSubmit(tempadd);
                myDB.SubmitChanges();
            }

            // On success the form panel is hidden and the confirmation label is shown in its
            // place, and the earlier error text is cleared.
            TiXianPanel.Visible = false;
            TiXianOkLabel.Visible = true;
            Label1.Visible = false;


        }
        else
        {
            Label1.Text = "安全码错误！";
            Label1.Visible = true;
        }
    }

    //获取随机编码
    protected int GetTiXianCode()
    {
        //获取最后一位
        int rs = 0;
        using (SqlConnection myConn = new SqlConnection(GlobalDB.tb.SqlConnString))
        {
            // Ordering by code descending makes this read at most the single highest existing
            // code.
            string mysql = "select top 1 tixiancode from xx_usertixian order by tixiancode desc";
            SqlCommand myCommand = new SqlCommand(mysql, myConn);
            myConn.Open();
            SqlDataReader myReader = myCommand.ExecuteReader();
            while (myReader.Read())
            {
                // A DBNull code converts to an empty string and is skipped, so rs stays 0 as if
                // the table were empty.
                if (myReader["tixiancode"].ToString() != "")
                {
                    rs = System.Convert.ToInt32(myReader["tixiancode"].ToString());
                }
            }
            myReader.Close();
            myConn.Close();
            // With no earlier code, the result is "729" joined to two random digits, for example
            // 72915. Otherwise 10 to 29 is added to the highest code, for example 73000 plus 12
            // gives 73012, so new codes are always higher than the current maximum.
            if (rs == 0)
            {
                rs = System.Convert.ToInt32("729" + GetRandomint());
            }
            else
            {
                rs = rs + System.Convert.ToInt32(GetRandomint());
            }
        }
        return rs;

    }

    //10到29之间的随机数
    private string GetRandomint()
    {
        // The upper bound of Next is exclusive, so the result is always a two-digit number from 10
        // to 29. That keeps the "729" concatenation at five digits, from 72910 to 72929.
        Random ro = new Random();
        return ro.Next(10, 30).ToString();
    }

}
