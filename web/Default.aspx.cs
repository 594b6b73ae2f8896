/*
 * Home page code-behind: it shows either a login form or the signed-in user's balances, depending
 * on Session["LoginID"]. A successful login writes the ID to the session, records the visit, and
 * rebinds the panels within the same postback. Logout blanks the session value and redirects to
 * the root. The page title and meta tags are built from system settings.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Data.SqlClient;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class _Default : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        Menu1.MenuClassID = "1"; //1是默认页头部菜单的编号
        // Postbacks are not rebound here, so the login handler must call BindUserInfoPanel itself
        // after changing the session.
        if (!Page.IsPostBack)
        {
            BindUserInfoPanel();
        }
    }

    protected void BindUserInfoPanel()
    {
        // An empty string means a guest, and ExitLink_Click writes that value back on logout.
        String sUserID = Session["LoginID"].ToString();

        // 如果是没登录的游客，则就设置NoPanel可见=true，YesPanel可见=false;
        if (sUserID == "")
        {
            NoPanel.Visible = true;
            YesPanel.Visible = false;
        }
        else
        {
            // 设置NoPanel可见=false，YesPanel可见=true 
            NoPanel.Visible = false;
            YesPanel.Visible = true;

            LoginIDLabel.Text = sUserID;
            // Each bind makes three separate lookups: money, FBD and JiFen.
            MyMoneyLabel.Text = GlobalDB.tb.GetUserMoney(sUserID).ToString();
            FBDLabel.Text = GlobalDB.tb.GetUserFBD(sUserID).ToString();
            JiFenLabel.Text = GlobalDB.tb.GetUserJiFen(sUserID).ToString();
        }
    }

    protected void LoginBtn_Click(object sender, EventArgs e)
    {
        // The cleaning length limit is the field's own length, so input is never shortened by
        // length alone.
        String sLoginID = GlobalDB.CleanString.InputText(this.LoginIDText.Text, this.LoginIDText.Text.Length);
        String sPassword = GlobalDB.CleanString.InputText(this.PassText.Text, this.PassText.Text.Length);

        if (sLoginID.Length > 0 && sPassword.Length > 0)
        {
            // Only a return value of exactly 1 counts as valid credentials.
            if (GlobalDB.tb.CheckUserLogin(sLoginID, sPassword) == 1)
            {
                //判断系统参数是否设置了是否需要邮件验证
                if (XmlClass.GetSystemSet("UserLoginMailCheck") == "1")
                {
                    // When mail checking is enabled, a user with correct credentials but an
                    // unverified address gets no session entry and stays a guest.
                    if (GlobalDB.tb.GetUserEmailCheck(sLoginID) == 1)
                    {
                        // The session must be set before BindUserInfoPanel, because that method
                        // reads the login from the session.
                        Session["LoginID"] = sLoginID; //登录成功
                        UpdateUserLoginData(sLoginID); //更新登录信息
                        LoginInfoLabel.Text = "";
                        BindUserInfoPanel(); //登陆后，绑定登陆后的信息
                    }
                    else
                    {
                        LoginInfoLabel.Text = "请先验证邮件地址！";
                    }
                }
                else
                {
                    Session["LoginID"] = sLoginID; //登录成功
                    UpdateUserLoginData(sLoginID); //更新登录信息
                    LoginInfoLabel.Text = "";
                    BindUserInfoPanel(); //登陆后，绑定登陆后的信息
                }
            }
            else
            {
                LoginInfoLabel.Text = "登陆名或密码错误";
            }
        }
        else
        {
            LoginInfoLabel.Text = "请输入登陆名及密码";
        }
    }

    /// <summary>
    /// Makes two independent writes: a LINQ insert of a login record, then a SQL update of the
    /// login counter. They share no transaction, so the insert can persist even if the update
    /// fails.
    /// </summary>
    protected void UpdateUserLoginData(string sLoginID)
    {
        //ip        	
        String sUserHostAddress = Request.UserHostAddress.ToString();

        //获取源城市
        string sSourceCity = GlobalDB.SystemXuKe.GetIpSourceCity(sUserHostAddress);

        //首先插入到登陆数据表
        using (DBClassesDataContext dc = new DBClassesDataContext())
        {
            xx_UserLoginInfo LoginInfo = new xx_UserLoginInfo();
            LoginInfo.LoginID = sLoginID;
            LoginInfo.LastLoginDateTime = DateTime.Now;
            LoginInfo.LastLoginIP = sUserHostAddress;
            LoginInfo.LastLoginCity = sSourceCity;
            dc.xx_UserLoginInfo.InsertOnSubmit(LoginInfo);
            dc.SubmitChanges();
        }

        //更新用户XX_user表的登陆次数
        using (SqlConnection conn = new SqlConnection(GlobalDB.tb.SqlConnString))
        {
            // LoginNum is incremented in SQL itself, using a parameterized login ID.
            String sUpdateStr = "update xx_user set LoginNum = LoginNum + 1 where loginid = @LoginID";
            SqlCommand cmd2 = new SqlCommand(sUpdateStr, conn);
            cmd2.Parameters.AddWithValue("@LoginID", sLoginID);
            conn.Open();
            cmd2.ExecuteNonQuery();
            conn.Close();
        }
    }

    protected void ExitLink_Click(object sender, EventArgs e)
    {
        // An empty string is stored rather than the key being removed, so BindUserInfoPanel's
        // ToString call still succeeds and reads the user as a guest.
        Session["LoginID"] = "";
        //退出后重载首页
        Response.Redirect("/");
    }

    /// <summary>
    /// These fields are initialized for each page instance, so settings are re-read on every
    /// request. Their values are placed into the markup strings unchanged.
    /// </summary>
    protected string WebTitle = XmlClass.GetSystemSet("WebTitle") + " - 首页 - 信用提升好帮手";
    protected string WebKeyWords = "<meta name='keywords' content='" + XmlClass.GetSystemSet("WebKeyWords") + "'>";
    protected string WebDescription = "<meta name='description' content='" + XmlClass.GetSystemSet("WebDescription") + "'>";
}
