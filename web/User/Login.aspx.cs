/*
 * Handles the dedicated login page. A posted form must first match the session's verification
 * code, then pass the login ID and password check, and, when the SystemSet.xml setting
 * UserLoginMailCheck is "1", the user's e-mail check. Success stores the ID in Session["LoginID"],
 * records the login and redirects to Session["FromUrl"] or /User/. Failures show a script alert
 * and clear fields. An unverified e-mail reveals a link whose handler asks GlobalDB.tb to resend
 * the registration mail.
 */
using System;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class User_Login : System.Web.UI.Page
{
    /// <summary>
    /// These initializers run for each new page instance, so every request rereads SystemSet.xml
    /// four times; a missing column gives an empty string, e.g. "" + " - 用户登陆".
    /// </summary>
    protected string WebTitle = XmlClass.GetSystemSet("WebTitle") + " - 用户登陆";
    protected string WebKeyWords = "<meta name='keywords' content='" + XmlClass.GetSystemSet("WebKeyWords") + "'>";
    protected string WebDescription = "<meta name='description' content='" + XmlClass.GetSystemSet("WebDescription") + "'>";
    protected string WebName = XmlClass.GetSystemSet("WebTitle");
    protected void Page_Load(object sender, EventArgs e)
    {
        Menu1.MenuClassID = "8";
    }

    protected void LoginBtn_Click(object sender, EventArgs e)
    {
        // A missing session value, such as after the session expires, fails the same way as a
        // mistyped code, since the null check comes first.
        string CodeStr = GlobalDB.CleanString.InputText(CodeText.Text, CodeText.Text.Length);
        if (Session["ValiCode"] != null && CodeStr == Session["ValiCode"].ToString())
        {
            // The code is dropped as soon as it matches, before the password check, so a failed
            // password attempt needs a fresh code.
            Session.Remove("ValiCode"); // 验证码用过即作废
            string LoginID = GlobalDB.CleanString.InputText(LoginIDText.Text, LoginIDText.Text.Length);
            string Pass = GlobalDB.CleanString.InputText(PassText.Text, PassText.Text.Length);
            int CheckResult = GlobalDB.tb.CheckUserLogin(LoginID, Pass);
            if (CheckResult == 1)
            {
                if (XmlClass.GetSystemSet("UserLoginMailCheck") == "1")
                {
                    if (GlobalDB.tb.GetUserEmailCheck(LoginID) == 1)
                    {
                        // Response.Redirect(url) ends the request, so the session and the login
                        // record must be written before it.
                        Session["LoginID"] = LoginID;
                        UpdateUserLoginData(LoginID);
                        // An absent or empty FromUrl falls back to the user centre.
                        if (Session["FromUrl"] != null && Session["FromUrl"].ToString() != "")
                        {
                            Response.Redirect(Session["FromUrl"].ToString());
                        }
                        else
                        {
                            Response.Redirect("/User/");
                        }
                    }
                    else
                    {
                        this.ClientScript.RegisterStartupScript(this.GetType(), "", "<script>alert('系统设置需要验证邮件后才能登陆！您可以选择重发邮件！');</script>");
                        // Only the code box is cleared, which keeps the typed ID for
                        // SendMailLink_Click to read.
                        CodeText.Text = "";
                        SendMailLink.Visible = true;
                    }
                }
                else
                {
                    Session["LoginID"] = LoginID;
                    UpdateUserLoginData(LoginID);
                    if (Session["FromUrl"] != null && Session["FromUrl"].ToString() != "")
                    {
                        Response.Redirect(Session["FromUrl"].ToString());
                    }
                    else
                    {
                        Response.Redirect("/User/");
                    }
                }

            }
            else
            {
                this.ClientScript.RegisterStartupScript(this.GetType(), "", "<script>alert('用户名或密码错误！');</script>");
                // Wrong credentials clear all three inputs.
                LoginIDText.Text = "";
                PassText.Text = "";
                CodeText.Text = "";
            }
        }
        else
        {
            // On a wrong code the stored code stays in the session, so the same image's code can
            // still be retried.
            this.ClientScript.RegisterStartupScript(this.GetType(), "", "<script>alert('随机码错误或者已过期！');</script>");
            CodeText.Text = "";
        }
    }
    /// <summary>
    /// Two separate steps with no shared transaction: one history row through the LINQ context,
    /// then LoginNum + 1 through a plain SqlCommand.
    /// </summary>
    protected void UpdateUserLoginData(String sLoginID)
    {
        string sLoginIp = Request.UserHostAddress.ToString();
        string sLoginCity = GlobalDB.SystemXuKe.GetIpSourceCity(sLoginIp);

        using (DBClassesDataContext SystemDB = new DBClassesDataContext())
        {
            xx_UserLoginInfo logininfo = new xx_UserLoginInfo();
            logininfo.LoginID = sLoginID;
            logininfo.LastLoginDateTime = System.DateTime.Now;
            logininfo.LastLoginIP = sLoginIp;
            logininfo.LastLoginCity = sLoginCity;
            SystemDB.xx_UserLoginInfo.InsertOnSubmit(logininfo);
            SystemDB.SubmitChanges();
        }

        using (SqlConnection con = new SqlConnection(GlobalDB.tb.SqlConnString))
        {
            string CheckSql = "update xx_user set LoginNum = LoginNum + 1 where loginid = @LoginID";
            SqlCommand cmd = new SqlCommand(CheckSql, con);
            cmd.Parameters.AddWithValue("@LoginID", sLoginID);
            con.Open();
            cmd.ExecuteNonQuery();
            con.Close(); 
        }
    }
    /// <summary>
    /// Takes the ID from the login box. The bool returned by ReSendRegMail chooses which alert is
    /// shown.
    /// </summary>
    protected void SendMailLink_Click(object sender, EventArgs e)
    {
        string LoginID = GlobalDB.CleanString.InputText(LoginIDText.Text, LoginIDText.Text.Length);
        if (LoginID.Length > 0)
        {
            if (GlobalDB.tb.ReSendRegMail(LoginID))
            {
                this.ClientScript.RegisterStartupScript(this.GetType(), "", "<script>alert('验证邮件已发送，请查看您的邮箱！');</script>");   
            }
            else
            {
                this.ClientScript.RegisterStartupScript(this.GetType(), "", "<script>alert('发送失败，请确认邮箱正确填写！');</script>");   
            }            
        }
        else
        {
            this.ClientScript.RegisterStartupScript(this.GetType(), "", "<script>alert('请输入需要重新发送的用户ID！');</script>");
        }       
        
    }
}
