/*
 * Shows the signed-in user a referral link on first load. On request, it shows a grid of
 * xx_usertuijian rows whose tuijianloginid is that user, newest first; that request hides Panel1
 * and shows the grid.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.Linq.Mapping;
using System.Data.Linq;
using System.Linq;
using System.Data.SqlClient;

public partial class User_TuiGuan : System.Web.UI.Page
{
    protected string WebTitle = XmlClass.GetSystemSet("WebTitle") + " - 推广中心";
    protected string WebKeyWords = "<meta name='keywords' content='" + XmlClass.GetSystemSet("WebKeyWords") + "'>";
    protected string WebDescription = "<meta name='description' content='" + XmlClass.GetSystemSet("WebDescription") + "'>";
    /// <summary>
    /// Set only on the first request; on postbacks it keeps this empty value.
    /// </summary>
    protected string tuiUrl = "";

    protected void Page_Load(object sender, EventArgs e)
    {
        Menu1.MenuClassID = "8";
        if (!this.Page.IsPostBack)
        {
            Panel1.Visible = true;
            TuiGuanGridView.Visible = false;
            tuiUrl = "http://" + XmlClass.GetSystemSet("WebHttp").Replace("http://", "").Replace("/", "") + "/tg/?n=" + Session["LoginID"].ToString();
        }
    }
    protected void LookTuiGuanLink_Click(object sender, EventArgs e)
    {
        using (SqlConnection myCon = new SqlConnection(GlobalDB.tb.SqlConnString))
        {
            string strSelectCmd = "select* from xx_usertuijian where tuijianloginid=@LoginID order by indate desc";
            SqlDataAdapter myCmd = new SqlDataAdapter(strSelectCmd, myCon);
            myCmd.SelectCommand.Parameters.AddWithValue("@LoginID", Session["LoginID"].ToString());
            myCon.Open(); DataSet ds = new DataSet();
            myCmd.Fill(ds);
            TuiGuanGridView.DataSource = ds; TuiGuanGridView.DataBind();
            myCon.Close();
        }

        Panel1.Visible = false;
        TuiGuanGridView.Visible = true;
    }
}
