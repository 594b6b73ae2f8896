/*
 * Runs whatever SQL text is typed into TextBox1 against the configured connection string and shows
 * the returned rows in GridView1. A label then reports how many rows came back.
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

public partial class Admin_select : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        
    }

    protected void Button1_Click(object sender, EventArgs e)
    {
        string sqlstr = TextBox1.Text.ToString();
        using (SqlConnection conn = new SqlConnection(GlobalDB.tb.SqlConnString))
        {
            SqlDataAdapter myCmd = new SqlDataAdapter(sqlstr, conn);
            conn.Open();

            DataSet myds = new DataSet();

            // Fill loads every result set the statement returns into the DataSet. When it is
            // bound, the grid shows the first of them.
            myCmd.Fill(myds);

            GridView1.DataSource = myds;
            GridView1.DataBind();

            conn.Close();
        }
        // This counts the rows shown in the grid, which are the rows the query returned, not the
        // rows a statement changed.
        Label1.Text="影响行数："+GridView1.Rows.Count.ToString();
    }
}
