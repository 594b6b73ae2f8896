/*
 * Lists non-demo users (demo=0) from xx_user, newest first, one page at a time through the
 * AspNetPager control. The total count is queried once on the first load to set RecordCount. Each
 * page change stores the new index and calls BindData again.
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

public partial class Admin_xx_userlist : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (this.Page.IsPostBack == false)
        {
            using (SqlConnection conn = new SqlConnection(GlobalDB.tb.SqlConnString))
            {
                string sql = "select count(*) from xx_user where demo=0";
                SqlCommand myCmd = new SqlCommand(sql, conn);
                conn.Open();

                // COUNT(*) returns an int, so the cast holds. This filter has to match the one in
                // BindData, or the pager's page count will not fit the rows shown.
                AspNetPager1.RecordCount = (int)myCmd.ExecuteScalar();

                conn.Close();
            }

            BindData();
        }
        
    }

    protected void BindData()
    {
        using (SqlConnection conn = new SqlConnection(GlobalDB.tb.SqlConnString))
        {
            string sql = "select * from xx_user where demo=0 order by indate desc";
            SqlCommand myCmd = new SqlCommand(sql, conn);
            SqlDataAdapter myAapter = new SqlDataAdapter(myCmd);
            DataSet myDs = new DataSet();
            // This overload skips startRecord rows and keeps PageSize rows in memory. For example,
            // with PageSize 20 on page 3 it starts at record 40 and keeps records 40 to 59.
            // CurrentPageIndex is 1-based.
            myAapter.Fill(myDs, AspNetPager1.PageSize * (AspNetPager1.CurrentPageIndex - 1), AspNetPager1.PageSize, "news");

            GridView1.DataSource = myDs.Tables["news"];
            GridView1.DataKeyNames = new string[] { "UserID" };
            GridView1.DataBind();

            conn.Close();
        }
        // The label appears when the current page has no rows.
        NoDataLabel.Visible = GridView1.Rows.Count == 0;
    }

    protected void AspNetPager1_PageChanging(object src, Wuqi.Webdiyer.PageChangingEventArgs e)
    {
        AspNetPager1.CurrentPageIndex = e.NewPageIndex;
        BindData();
    }
}
