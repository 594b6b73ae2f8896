/*
 * Lists withdrawal requests from xx_usertixian, filtered by the state text chosen in KindList and
 * paged through AspNetPager. The count query and the data query build the same WHERE clause from
 * the selection, so RecordCount matches the filtered rows; a selection outside the three cases
 * lists every request. Each bound row gets colored HTML in the extra StateText column and a
 * readable payment-method name in place of the stored code. Changing the filter recounts and
 * rebinds.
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

public partial class Admin_xx_usertixian : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (this.Page.IsPostBack == false)
        {
            using (SqlConnection conn = new SqlConnection(GlobalDB.tb.SqlConnString))
            {
                string sql = "select count(*) from xx_usertixian ";
                // Only fixed literal clauses are appended, chosen by matching the selected text. A
                // value outside these cases leaves the count unfiltered.
                switch (KindList.SelectedValue.ToString())
                {
                    case "未处理":
                        sql += "where tixianstate=0";
                        break;
                    case "已处理":
                        sql += "where tixianstate=1";
                        break;
                    case "已关闭":
                        sql += "where tixianstate=2";
                        break;
                }

                SqlCommand myCmd = new SqlCommand(sql, conn);
                conn.Open();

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
            // The empty StateText column is selected in SQL so each row has a column that the loop
            // below can fill.
            string sql = "select *,'' as StateText from xx_usertixian ";
            switch (KindList.SelectedValue.ToString())
            {
                case "未处理":
                    // ORDER BY is only added inside the cases, so the unfiltered query has no
                    // ordering clause.
                    sql += "where tixianstate=0 order by indate desc";
                    break;
                case "已处理":
                    sql += "where tixianstate=1 order by indate desc";
                    break;
                case "已关闭":
                    sql += "where tixianstate=2 order by indate desc";
                    break;
            }

            SqlCommand myCmd = new SqlCommand(sql, conn);
            SqlDataAdapter myAapter = new SqlDataAdapter(myCmd);
            DataSet myDs = new DataSet();
            // The paging works as in the user list. For example, PageSize 10 on page 2 starts at
            // record 10 and keeps 10 rows.
            myAapter.Fill(myDs, AspNetPager1.PageSize * (AspNetPager1.CurrentPageIndex - 1), AspNetPager1.PageSize, "news");

            // Tables[0] is the "news" table filled above, which is also the table later bound to
            // the grid.
            if (myDs.Tables.Count > 0)
            {
                for (int i = 0; i < myDs.Tables[0].Rows.Count; i++)
                {
                    // The rows are only changed in memory for display; nothing is written back to
                    // the database.
                    myDs.Tables[0].Rows[i].BeginEdit();
                    switch (myDs.Tables[0].Rows[i]["TiXianState"].ToString())
                    {
                        case "0":
                            // The cell holds HTML markup for a colored state label: red, green or
                            // grey.
                            myDs.Tables[0].Rows[i]["StateText"] = "<span style='color:red;'>未处理</span>";
                            break;
                        case "1":
                            myDs.Tables[0].Rows[i]["StateText"] = "<span style='color:green;'>已处理</span>";
                            break;
                        case "2":
                            myDs.Tables[0].Rows[i]["StateText"] = "<span style='color:#666666;'>已关闭</span>";
                            break;
                    }

                    // The codes alipay, tenpay and bank are replaced with display names; any other
                    // code is shown as stored.
                    switch (myDs.Tables[0].Rows[i]["TiXianKind"].ToString())
                    {
                        case "alipay":
                            myDs.Tables[0].Rows[i]["TiXianKind"] = "支付宝";
                            break;
                        case "tenpay":
                            myDs.Tables[0].Rows[i]["TiXianKind"] = "财付通";
                            break;
                        case "bank":
                            myDs.Tables[0].Rows[i]["TiXianKind"] = "银行转账";
                            break;
                    }
                    myDs.Tables[0].Rows[i].EndEdit();
                }
            }

            GridView1.DataSource = myDs.Tables["news"];
            GridView1.DataKeyNames = new string[] { "TiXianID" };
            GridView1.DataBind();

            conn.Close();
        }
        NoDataLabel.Visible = GridView1.Rows.Count == 0;
    }
    protected void AspNetPager1_PageChanging(object src, Wuqi.Webdiyer.PageChangingEventArgs e)
    {
        AspNetPager1.CurrentPageIndex = e.NewPageIndex;
        BindData();
    }
    /// <summary>
    /// The count is recomputed with the new filter before rebinding, so RecordCount follows the
    /// filtered row count.
    /// </summary>
    protected void KindList_SelectedIndexChanged(object sender, EventArgs e)
    {
        using (SqlConnection conn = new SqlConnection(GlobalDB.tb.SqlConnString))
        {
            string sql = "select count(*) from xx_usertixian ";
            switch (KindList.SelectedValue.ToString())
            {
                case "未处理":
                    sql += "where tixianstate=0";
                    break;
                case "已处理":
                    sql += "where tixianstate=1";
                    break;
                case "已关闭":
                    sql += "where tixianstate=2";
                    break;
            }

            SqlCommand myCmd = new SqlCommand(sql, conn);
            conn.Open();

            AspNetPager1.RecordCount = (int)myCmd.ExecuteScalar();

            conn.Close();
        }

        BindData();
    }
}
