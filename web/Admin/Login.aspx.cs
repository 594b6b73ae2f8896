/*
 * Checks an administrator's name and password against xx_Admin. On a match it stores the cleaned
 * name in Session["Admin"] and redirects to Session["AdminFromUrl"], or to /Admin/ when that is
 * empty; a failed check only shows a message.
 */
using System;
using System.Data.SqlClient;

/// <summary>
/// 管理员登录：用户名和密码（MD5）与 xx_Admin 比对，成功后回到原页面或管理首页。
/// </summary>
public partial class Admin_Login : System.Web.UI.Page
{
    protected void LoginBtn_Click(object sender, EventArgs e)
    {
        // Passing the text's own length as the limit means nothing is cut; only tags and
        // surrounding spaces are removed.
        string name = GlobalDB.CleanString.InputText(AdminNameText.Text, AdminNameText.Text.Length);
        string pass = GlobalDB.tb.Get_MD5(AdminPassText.Text);
        using (SqlConnection myConn = new SqlConnection(GlobalDB.tb.SqlConnString))
        {
            SqlCommand myCmd = new SqlCommand("select count(*) from xx_Admin where AdminName=@name and AdminPass=@pass", myConn);
            myCmd.Parameters.AddWithValue("@name", name);
            myCmd.Parameters.AddWithValue("@pass", pass);
            myConn.Open();
            if ((int)myCmd.ExecuteScalar() == 0)
            {
                MsgLabel.Text = "用户名或密码错误！";
                return;
            }
        }
        Session["Admin"] = name;
        string fromurl = Session["AdminFromUrl"] == null ? "" : Session["AdminFromUrl"].ToString();
        Response.Redirect(fromurl != "" ? fromurl : "/Admin/");
    }
}
