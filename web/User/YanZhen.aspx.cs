/*
 * Shows the signed-in user's stored email. When GetUserEmailCheck reports 1, it disables the check
 * controls and shows a verified message in the code box. SendEmailBtn asks ReSendRegMail to send
 * the mail again and reports the result in a startup alert, while CheckBtn only alerts that
 * verification is done through the mailed link.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class User_YanZhen : System.Web.UI.Page
{
    protected string WebTitle = XmlClass.GetSystemSet("WebTitle") + " - 用户身份验证";
    protected string WebKeyWords = "<meta name='keywords' content='" + XmlClass.GetSystemSet("WebKeyWords") + "'>";
    protected string WebDescription = "<meta name='description' content='" + XmlClass.GetSystemSet("WebDescription") + "'>";

    protected void Page_Load(object sender, EventArgs e)
    {
        Menu1.MenuClassID = "8";
        // Filled only on first load, so postbacks keep what the controls already hold.
        if (!Page.IsPostBack)
        {
            EmailText.Text = GlobalDB.tb.GetUserEmail(Session["LoginID"].ToString());
            // Only a result of 1 locks the controls; any other value leaves sending and checking
            // available.
            if (GlobalDB.tb.GetUserEmailCheck(Session["LoginID"].ToString()) == 1)
            {
                SendEmailBtn.Enabled = false;
                CheckBtn.Enabled = false;
                CheckCodeText.Enabled = false;
                CheckCodeText.ForeColor = System.Drawing.ColorTranslator.FromHtml("#999999");
                CheckCodeText.Text = "已通过验证";
            }
        }
    }
    protected void SendEmailBtn_Click(object sender, EventArgs e)
    {
        string UserLoginID = Session["LoginID"].ToString();
        // An empty session value gets the alert instead of a send; a missing one throws on
        // ToString first.
        if (UserLoginID.Length > 0)
        {
            if (GlobalDB.tb.ReSendRegMail(UserLoginID))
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
    protected void CheckBtn_Click(object sender, EventArgs e)
    {
        this.ClientScript.RegisterStartupScript(this.GetType(), "", "<script>alert('请通过收到的邮件当中链接完成验证！');</script>");         
    }
}
