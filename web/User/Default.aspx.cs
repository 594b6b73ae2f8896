/*
 * Builds the user center home page for the account whose ID is in Session["LoginID"]. On the
 * first, non-postback request, Page_Load runs four binders: the user row with recent logins, the
 * 15 newest log entries, the newest help item of kind 1, and a link from SystemSet.xml. It then
 * counts the user's unfinished tasks. Each binder opens its own connection and writes straight
 * into labels or the grid, so they share only the session ID and their order does not matter. On
 * postbacks nothing is read again.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;

public partial class User_Default : System.Web.UI.Page
{
    protected string WebTitle = XmlClass.GetSystemSet("WebTitle") + " - 用户中心首页";
    protected string WebKeyWords = "<meta name='keywords' content='" + XmlClass.GetSystemSet("WebKeyWords") + "'>";
    protected string WebDescription = "<meta name='description' content='" + XmlClass.GetSystemSet("WebDescription") + "'>";

    protected void Page_Load(object sender, EventArgs e)
    {
        // Set before the postback check so the menu gets its class ID on every request, postbacks
        // included.
        Menu1.MenuClassID = "8";

        if (!this.Page.IsPostBack)
        {
            BindUserInfo();
            BindLogGridView();
            BindGunGaoLabel();
            BindUserIndexLinkLabel();
            // Single quotes are doubled because the ID is pasted into the four count queries as a
            // SQL string literal.
            string MyLoginID = Session["LoginID"].ToString().Replace("'", "''");
            // The four counts share one filter, renwustate other than '5' and visible=1. They
            // differ in the renwutype pattern and in whether the user is matched in loginid or in
            // jieloginid.
            MyTaoBaoFaNumLabel.Text = GlobalDB.tb.GetSqlCount("select count(*) as num from xx_renwulist where renwutype like '%淘宝%' and renwustate<>'5' and visible=1 and loginid='" + MyLoginID + "'").ToString();
            MyTaoBaoJieNumLabel.Text = GlobalDB.tb.GetSqlCount("select count(*) as num from xx_renwulist where renwutype like '%淘宝%' and renwustate<>'5' and visible=1 and jieloginid='" + MyLoginID + "'").ToString();
            MyPaiPaiFaNumLabel.Text = GlobalDB.tb.GetSqlCount("select count(*) as num from xx_renwulist where renwutype like '%拍拍%' and renwustate<>'5' and visible=1 and loginid='" + MyLoginID + "'").ToString();
            MyPaiPaiJieNumLabel.Text = GlobalDB.tb.GetSqlCount("select count(*) as num from xx_renwulist where renwutype like '%拍拍%' and renwustate<>'5' and visible=1 and jieloginid='" + MyLoginID + "'").ToString();
            // Each label first holds the raw count as text. "0" becomes a no-tasks message, and
            // any other count, say 3, is wrapped in a red bold span inside a sentence, so the
            // label must render HTML.
            if (MyTaoBaoFaNumLabel.Text.ToString() == "0") { MyTaoBaoFaNumLabel.Text = "暂无未完成的已发任务！"; } else { MyTaoBaoFaNumLabel.Text = "您有 <span style='color:red;'><b>" + MyTaoBaoFaNumLabel.Text + "</b></span> 个未完成的已发任务！"; }
            if (MyTaoBaoJieNumLabel.Text.ToString() == "0") { MyTaoBaoJieNumLabel.Text = "暂无未完成的已接任务！"; } else { MyTaoBaoJieNumLabel.Text = "您有 <span style='color:red;'><b>" + MyTaoBaoJieNumLabel.Text + "</b></span> 个未完成的已接任务！"; }
            if (MyPaiPaiFaNumLabel.Text.ToString() == "0") { MyPaiPaiFaNumLabel.Text = "暂无未完成的已发任务！"; } else { MyPaiPaiFaNumLabel.Text = "您有 <span style='color:red;'><b>" + MyPaiPaiFaNumLabel.Text + "</b></span> 个未完成的已发任务！"; }
            if (MyPaiPaiJieNumLabel.Text.ToString() == "0") { MyPaiPaiJieNumLabel.Text = "暂无未完成的已接任务！"; } else { MyPaiPaiJieNumLabel.Text = "您有 <span style='color:red;'><b>" + MyPaiPaiJieNumLabel.Text + "</b></span> 个未完成的已接任务！"; }

        }
    }
    protected void BindUserInfo()
    {
        using (SqlConnection myCon = new SqlConnection(GlobalDB.tb.SqlConnString))
        {
            // Parameterized lookup. If several rows match, the loop leaves the last row's values;
            // if none match, the labels keep their markup defaults.
            string strSqlCmd = "select * from xx_user where loginid=@LoginID";
            SqlCommand myCmd = new SqlCommand(strSqlCmd, myCon);
            myCmd.Parameters.AddWithValue("@LoginID", Session["LoginID"].ToString());
            myCon.Open(); SqlDataReader myReader = myCmd.ExecuteReader();
            while (myReader.Read())
            {
                NameLabel.Text = myReader["Name"].ToString();
                LoginNumLabel.Text = myReader["LoginNum"].ToString();
                // Money is parsed again as a decimal and shown with the "F" format, so 12.5
                // becomes 12.50 under a culture with two decimal digits.
                UserMoneyLabel.Text = Convert.ToDecimal(myReader["Money"].ToString()).ToString("F");
                UserFBDLabel.Text = myReader["FBD"].ToString();
                UserJiFenLabel.Text = myReader["JiFen"].ToString();
                // Both branches show the same level HTML from GetUserJiFenDenJiHtml and link to
                // /User/VIP.aspx. A result of "1" from GetUserVip picks the icon with a tooltip;
                // anything else picks the plain button image.
                if (GlobalDB.tb.GetUserVip(Session["LoginID"].ToString()) == "1")
                { UserJiFenDenJiLabel.Text = "<a href='' target='_blank'>" + GlobalDB.tb.GetUserJiFenDenJiHtml(Session["LoginID"].ToString()) + "</a> <a title='尊贵VIP' href='/User/VIP.aspx' target='_blank'><img src='/images/xin/vip.gif' /></a>"; }
                else
                { UserJiFenDenJiLabel.Text = "<a href='' target='_blank'>" + GlobalDB.tb.GetUserJiFenDenJiHtml(Session["LoginID"].ToString()) + "</a> <a href='/User/VIP.aspx' target='_blank'><img src='/images/ico-btn4.png' /></a>"; }

            }
            myReader.Close(); myCon.Close();
        }

        using (SqlConnection myCon2 = new SqlConnection(GlobalDB.tb.SqlConnString))
        {
            // Takes at most the two newest login records for the user, ordered by
            // LastLoginDateTime descending.
            string strSqlCmd2 = "select top 2 * from xx_userlogininfo where loginid=@LoginID order by LastLoginDateTime desc";
            SqlCommand myCmd2 = new SqlCommand(strSqlCmd2, myCon2);
            myCmd2.Parameters.AddWithValue("@LoginID", Session["LoginID"].ToString());
            myCon2.Open(); SqlDataReader myReader2 = myCmd2.ExecuteReader();
            while (myReader2.Read())
            {
               try
                {
                    myReader2.Read();
                    IpLabel.Text = myReader2["LastLoginIP"].ToString();
                    // The city is looked up from the IP text just written to IpLabel, so these two
                    // assignments must stay in this order.
                    CityNameLabel.Text = GlobalDB.SystemXuKe.GetIpSourceCity(IpLabel.Text);
                    LastLoginDateTimeLabel.Text = myReader2["LastLoginDateTime"].ToString();
                }
               catch
               {
                   IpLabel.Text = "首次登陆";
                   CityNameLabel.Text = "首次登陆";
                   LastLoginDateTimeLabel.Text = "首次登陆";
               }
               
            }
            myReader2.Close(); myCon2.Close();
        }
    }
    protected void BindLogGridView()
    {
        using (SqlConnection myCon = new SqlConnection(GlobalDB.tb.SqlConnString))
        {
            string strSelectCmd = "select top 15 *,'' as loginfo from xx_log where loginid=@LoginID order by indate desc";
            SqlDataAdapter myCmd = new SqlDataAdapter(strSelectCmd, myCon);
            myCmd.SelectCommand.Parameters.AddWithValue("@LoginID", Session["LoginID"].ToString());
            myCon.Open(); DataSet ds = new DataSet();
            myCmd.Fill(ds);
            if (ds.Tables.Count > 0)
            {
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    ds.Tables[0].Rows[i].BeginEdit();
                    // Each LogInfo value is replaced by FormatTit's result, called with 14, before
                    // the grid binds, so the grid shows only the processed text.
                    ds.Tables[0].Rows[i]["LogInfo"] = GlobalDB.CleanString.FormatTit(ds.Tables[0].Rows[i]["LogInfo"].ToString(), 14);
                    ds.Tables[0].Rows[i].EndEdit();
                }
            }
            LogGridView.DataSource = ds; LogGridView.DataBind();
            myCon.Close();
        }
    }
    protected void BindGunGaoLabel()
    {
        using (SqlConnection myCon = new SqlConnection(GlobalDB.tb.SqlConnString))
        {
            // Only the newest row with helpkindid 1 is taken, so the loop runs once or not at all.
            // With no row, the label keeps its markup text.
            string strSqlCmd = "select top 1 * from xx_helpinfo where helpkindid=1 order by indate desc";//用户中心只显示公告
            SqlCommand myCmd = new SqlCommand(strSqlCmd, myCon);
            myCon.Open(); SqlDataReader myReader = myCmd.ExecuteReader();
            while (myReader.Read())
            {
                // The link has the form
                // /Help/{HelpTemplateViewStateName}_{HelpKindID}_{HelpID}.html, so setting "v",
                // kind 1 and help 42 give /Help/v_1_42.html. The title is inserted as HTML.
                GunGaoLabel.Text = "<a href='/Help/" + XmlClass.GetSystemSet("HelpTemplateViewStateName") + "_" + myReader["HelpKindID"].ToString() + "_" + myReader["HelpID"].ToString() + ".html' target='_blank'>" + myReader["Title"].ToString() + "</a>";
            }
            myReader.Close(); myCon.Close();
        }
    }
    protected void BindUserIndexLinkLabel()
    {
        // Reads the first row of the first table in SystemSet.xml; a table with no rows or without
        // these columns throws. The name and URL are copied out before Clear empties the table.
        System.Data.DataTable dt = XmlClass.GetDataSetByXml("~/App_Data/SystemSet.xml").Tables[0];
        string UserIndexLinkLabel1Text = dt.Rows[0]["UserIndexLink1Name"].ToString();
        string UserIndexLinkLabel1Http = dt.Rows[0]["UserIndexLink1Http"].ToString();
        dt.Clear();
        UserIndexLinkLabel.Text = "<a href='" + UserIndexLinkLabel1Http + "' target='_blank'>" + UserIndexLinkLabel1Text + "</a>";
    }
}
