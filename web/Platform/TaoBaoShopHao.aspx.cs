/*
 * Lets the signed-in user link marketplace shop-owner names to their account and lists the names
 * already linked. Page_Load fills the grid only on the first request. AddBtn_Click then checks the
 * inputs, verifies the security code, rejects a name that any user has already linked, inserts the
 * row through LINQ to SQL and rebuilds the grid. Both paths read the user from Session["LoginID"],
 * so that value must be set before the page runs.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class Platform_TaoBaoShopHao : System.Web.UI.Page
{
    /// <summary>
    /// The title and meta tags are built from system settings for each page instance and exposed as
    /// protected fields for the markup to write out.
    /// </summary>
    protected string WebTitle = XmlClass.GetSystemSet("WebTitle") + " - 淘宝掌柜账号管理";
    protected string WebKeyWords = "<meta name='keywords' content='" + XmlClass.GetSystemSet("WebKeyWords") + "'>";
    protected string WebDescription = "<meta name='description' content='" + XmlClass.GetSystemSet("WebDescription") + "'>";    
    protected void Page_Load(object sender, EventArgs e)
    {
        Menu1.MenuClassID = "7";
        if (!Page.IsPostBack)
        {
            // The list is rebuilt only on the first load and after a successful insert, not on
            // other postbacks.
            BindData();
        }
        // This is attached on every request. If the user cancels the browser confirm, it returns
        // false, the postback is stopped and AddBtn_Click never runs.
        AddBtn.Attributes.Add("onclick", "return confirm('确定绑定掌柜账号吗？绑定后将不能修改或删除！');");
    }
    protected void BindData()
    {
        using (System.Data.SqlClient.SqlConnection SqlConn = new System.Data.SqlClient.SqlConnection(GlobalDB.tb.SqlConnString))
        {            
            // The empty CommandBtn column is only a placeholder so that each row can be given its
            // link markup below.
            String StrSql = "select *,'' as CommandBtn from xx_userbandin where loginid=@LoginID and taoorpai='T' and buyorshop='shop' order by indate desc";
            System.Data.SqlClient.SqlDataAdapter SqlDa = new System.Data.SqlClient.SqlDataAdapter(StrSql, SqlConn);
            SqlDa.SelectCommand.Parameters.AddWithValue("@LoginID", Session["LoginID"].ToString());
            SqlConn.Open();
            DataSet SqlDs = new DataSet();
            SqlDa.Fill(SqlDs);
            if (SqlDs.Tables.Count > 0)
            {
                for (int i = 0; i < SqlDs.Tables[0].Rows.Count; i++) 
                {
                    SqlDs.Tables[0].Rows[i].BeginEdit();
                    // Each row's Name and BanDinID are carried in the query string, so Name abc
                    // with BanDinID 12 gives ?hao=abc&bd=12.
                    SqlDs.Tables[0].Rows[i]["CommandBtn"] = "<a href='/Platform/SetAddress.aspx?hao=" + SqlDs.Tables[0].Rows[i]["Name"] + "&bd=" + SqlDs.Tables[0].Rows[i]["BanDinID"] + "' target='_blank' style='color:#666666;'>绑定淘宝掌柜名发货地址，实物快递所用，非实物快递无需绑定</a>";
                    SqlDs.Tables[0].Rows[i].EndEdit();
                } 
            }
            if (SqlDs.Tables[0].Rows.Count == 0) 
            {
                // When the user has no rows, a single row holding only a message in Name is added
                // so the grid shows that message.
                DataRow SqlDr = SqlDs.Tables[0].NewRow();
                SqlDr["Name"] = "还未绑定店铺掌柜号";
                SqlDs.Tables[0].Rows.Add(SqlDr);
            }
            GridView1.DataSource = SqlDs;            
            GridView1.DataBind();
            SqlConn.Close();
        }
    }
    protected void AddBtn_Click(object sender, EventArgs e)
    {
        string LoginId = Session["LoginID"].ToString();
        // Each input is passed to InputText with its own length as the limit.
        string HaoTxt = GlobalDB.CleanString.InputText(NameText.Text, NameText.Text.Length);
        string AnQuanPassTxt = GlobalDB.CleanString.InputText(AnQuanPassText.Text, AnQuanPassText.Text.Length);
        if (HaoTxt.Length > 0 && AnQuanPassTxt.Length > 0)
        {
            // Only a return value of exactly 1 counts as a correct security code.
            if (GlobalDB.tb.CheckUserAnQuanMa(LoginId, AnQuanPassTxt) == 1)
            {
                int TaoBaoHaoNum;
                using (System.Data.SqlClient.SqlConnection CountConn = new System.Data.SqlClient.SqlConnection(GlobalDB.tb.SqlConnString))
                {
                    // The count is not limited by LoginID, so a name linked by any user blocks it
                    // here.
                    System.Data.SqlClient.SqlCommand CountCmd = new System.Data.SqlClient.SqlCommand("select count(*) as num from xx_userbandin where name=@Name and taoorpai='T' and buyorshop='shop'", CountConn);
                    CountCmd.Parameters.AddWithValue("@Name", HaoTxt);
                    CountConn.Open();
                    TaoBaoHaoNum = Convert.ToInt32(CountCmd.ExecuteScalar());
                }
                if (TaoBaoHaoNum == 0)
                {
                    using (DBClassesDataContext db = new DBClassesDataContext())
                    {
                        xx_UserBanDin UserBandin = new xx_UserBanDin();
                        UserBandin.LoginID = LoginId;
                        UserBandin.Name = HaoTxt;
                        // These values match the filters in BindData, so the new row appears first
                        // after the rebind because its InDate is the newest.
                        UserBandin.TaoORPai = "T";
                        UserBandin.BuyOrShop = "shop";
                        UserBandin.InDate = System.DateTime.Now;
                        db.xx_UserBanDin.InsertOnSubmit(UserBandin);
                        db.SubmitChanges();
                    }
                    BindData();
                    NameText.Text = "";
                }
                else 
                {
                    ClientScript.RegisterStartupScript(this.GetType(), "", "<script>alert('掌柜名已存在请更换！');</script>");
                    NameText.Text = "";
                }
            }
            else
            {
                ClientScript.RegisterStartupScript(this.GetType(), "", "<script>alert('安全码错误！');</script>");               
            }
        }
        else 
        {
            ClientScript.RegisterStartupScript(this.GetType(), "", "<script>alert('请输入掌柜账号及安全码！');</script>");
        }
    }
}
