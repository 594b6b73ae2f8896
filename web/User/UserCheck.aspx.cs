/*
 * Handles the verification links sent to users, chosen by the mod value. "mailcheck" marks the
 * account's email as checked when the u and code pair matches exactly one xx_usermailcheck row.
 * "anquancheck" shows a form for a new security code when code equals the newest
 * xx_useranquanmacheck row for u. Submitting that form runs AnQuanMaBtn_Click, which repeats the
 * check through GetAnQuanCheckCode and also requires u to match the ID shown on first load. After
 * either success the user's check rows are deleted, so the same link fails afterwards.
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
using System.Security.Cryptography;

public partial class User_UserCheck : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!this.Page.IsPostBack)
        {
            // Request[...] searches the query string, form, cookies and server variables; a
            // missing value becomes an empty string before cleaning.
            string modStr = Request["mod"] ?? ""; modStr = GlobalDB.CleanString.InputText(modStr, modStr.Length);
            string LoginID = Request["u"] ?? ""; LoginID = GlobalDB.CleanString.InputText(LoginID, LoginID.Length);
            string paramCode = Request["code"] ?? "";  paramCode = GlobalDB.CleanString.InputText(paramCode, paramCode.Length);

            //邮箱验证
            if(modStr=="mailcheck")
            {
                // Quotes are doubled because both values go into the SQL text. Zero matches and
                // more than one match both fail.
                int i = GlobalDB.tb.GetSqlCount("select count(*) as num from xx_usermailcheck where loginid='" + LoginID.Replace("'", "''") + "' and mailcheckcode='" + paramCode.Replace("'", "''") + "'");
                if (i == 1)
                {
                    DBClassesDataContext db = new DBClassesDataContext();
                    // Single throws unless exactly one user has this login ID.
                    xx_User mysu = db.xx_User.Single(p => p.LoginID == LoginID);
                    mysu.EmailCheck = 1;
                    db.SubmitChanges();

                    //再删除验证记录
                    SqlConnection myCon = new SqlConnection(GlobalDB.tb.SqlConnString);
                    // Deletes every mail-check row for the login, not just the matched one, so
                    // none of its codes works again.
                    string strSqlCmd = "delete from xx_UserMailCheck where loginid = @LoginID";
                    SqlCommand myCmd = new SqlCommand(strSqlCmd, myCon);
                    myCmd.Parameters.AddWithValue("@LoginID", LoginID);
                    myCon.Open();
                    myCmd.ExecuteNonQuery();
                    myCon.Close();

                    Label1.Text = "邮箱验证成功！<a href='/User/Login.aspx'>马上登陆</a>";
                }
                else
                {
                    Label1.Text = "验证失败！";
                }
            }

            //安全码验证
            if (modStr == "anquancheck")
            {
                string AnQuanCode = "";
                SqlConnection myCon = new SqlConnection(GlobalDB.tb.SqlConnString);
                // Only the code in the row with the highest checkid is compared.
                string strSqlCmd = "select top 1 * from xx_useranquanmacheck where loginid=@LoginID order by checkid desc";
                SqlCommand myCmd = new SqlCommand(strSqlCmd, myCon);
                myCmd.Parameters.AddWithValue("@LoginID", LoginID);
                myCon.Open(); SqlDataReader myReader = myCmd.ExecuteReader();
                while (myReader.Read())
                {
                    AnQuanCode = myReader["AnQuanMaCheck"].ToString();
                }
                myReader.Close(); myCon.Close();

                // The empty check stops an empty code parameter from matching when the user has no
                // check row.
                if (AnQuanCode != "" && AnQuanCode == paramCode)
                {
                    AnQuanMaPanel.Visible = true;
                    // The ID shown here is compared with u again when the form is submitted.
                    LoginIDLabel.Text = LoginID;
                }
                else
                {
                    Label1.Text = "验证失败或链接已过期！";
                }
            }

        }
    }
    /// <summary>
    /// Returns the code from the row with the highest checkid for the login, or an empty string if
    /// there is none.
    /// </summary>
    private static string GetAnQuanCheckCode(string loginID)
    {
        string AnQuanCode = "";
        using (SqlConnection myCon = new SqlConnection(GlobalDB.tb.SqlConnString))
        {
            SqlCommand myCmd = new SqlCommand("select top 1 * from xx_useranquanmacheck where loginid=@LoginID order by checkid desc", myCon);
            myCmd.Parameters.AddWithValue("@LoginID", loginID);
            myCon.Open(); SqlDataReader myReader = myCmd.ExecuteReader();
            while (myReader.Read())
            {
                AnQuanCode = myReader["AnQuanMaCheck"].ToString();
            }
            myReader.Close(); myCon.Close();
        }
        return AnQuanCode;
    }
    protected void AnQuanMaBtn_Click(object sender, EventArgs e)
    {
        string LoginID = Convert.ToString(Request["u"]); LoginID = GlobalDB.CleanString.InputText(LoginID, LoginID.Length);
        string paramCode = Convert.ToString(Request["code"]); paramCode = GlobalDB.CleanString.InputText(paramCode, paramCode.Length);
        string CheckCode = GetAnQuanCheckCode(LoginID);
        // All three must hold: a current code exists, it equals the code parameter, and u equals
        // the ID written to LoginIDLabel on first load.
        if (CheckCode == "" || CheckCode != paramCode || LoginID != LoginIDLabel.Text)
        {
            Label1.Text = "验证失败或链接已过期！";
            AnQuanMaPanel.Visible = false;
            return;
        }

        string AnQuanMa1 = GlobalDB.CleanString.InputText(AnQuanMaText1.Text, AnQuanMaText1.Text.Length);
        string AnQuanMa2 = GlobalDB.CleanString.InputText(AnQuanMaText2.Text, AnQuanMaText2.Text.Length);
        // Both entries must be at least 6 characters long after cleaning and must be identical;
        // otherwise an alert script is registered and nothing is saved.
        if (AnQuanMa1.Length >= 6 && AnQuanMa2.Length >= 6)
        {
            if (AnQuanMa1 == AnQuanMa2)
            {
                string MD5AnQuanMa = GlobalDB.tb.Get_MD5(AnQuanMa1);
                DBClassesDataContext db = new DBClassesDataContext();
                xx_User mysu = db.xx_User.Single(p => p.LoginID == LoginID);
                // AnQuanPass receives the Get_MD5 result, not the typed code.
                mysu.AnQuanPass = MD5AnQuanMa;
                db.SubmitChanges();

                //删除验证
                SqlConnection myCon = new SqlConnection(GlobalDB.tb.SqlConnString);
                // Removing the check rows makes GetAnQuanCheckCode return an empty string for this
                // login, so the same link fails on later submissions.
                string strSqlCmd = "delete from xx_UserAnQuanMaCheck where loginid = @LoginID";
                SqlCommand myCmd = new SqlCommand(strSqlCmd, myCon);
                myCmd.Parameters.AddWithValue("@LoginID", LoginID);
                myCon.Open();
                myCmd.ExecuteNonQuery();
                myCon.Close();

                Label1.Text = "安全码修改成功！<a href='/User/'>[用户中心]</a>";
                AnQuanMaPanel.Visible = false;
            }
            else
            {
                ClientScript.RegisterStartupScript(this.GetType(), "", "<script>alert('两次输入不正确！');</script>");
            }
        }
        else
        {
            ClientScript.RegisterStartupScript(this.GetType(), "", "<script>alert('安全码须由6-20位的字符组成！');</script>");
        }
    }
}
