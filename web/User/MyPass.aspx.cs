/*
 * Serves the signed-in user's account page, where four image buttons switch between four panels,
 * each with its own save handler: UserPass, AnQuanPass, an emailed AnQuanMa reset, and WenTi/DaAn.
 * Each tab handler shows one panel, swaps the button images and clears that panel's message label.
 * Each save handler reads the login ID from session, cleans its inputs with CleanString.InputText
 * and checks a current credential or the stored email. It then updates the xx_User row or inserts
 * an xx_UserAnQuanMaCheck row through DBClassesDataContext, and reports the outcome in the panel's
 * label.
 */
using System;
using System.Data.SqlClient;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

public partial class User_MyPass : System.Web.UI.Page
{
    /// <summary>
    /// Built from the XmlClass settings each time a page instance is created; WebKeyWords and
    /// WebDescription hold complete meta tag strings, not bare values.
    /// </summary>
    protected string WebTitle = XmlClass.GetSystemSet("WebTitle") + " - 用户密码管理";
    protected string WebKeyWords = "<meta name='keywords' content='" + XmlClass.GetSystemSet("WebKeyWords") + "'>";
    protected string WebDescription = "<meta name='description' content='" + XmlClass.GetSystemSet("WebDescription") + "'>";

    protected void Page_Load(object sender, EventArgs e)
    {
        Menu1.MenuClassID = "8";

        // Only the first load sets the default panel; postbacks leave visibility as it already is,
        // so a tab chosen earlier is not reset here.
        if (!Page.IsPostBack)
        {
            Panel1.Visible = true;
            Panel2.Visible = false;
            Panel3.Visible = false;
            Panel4.Visible = false;
        }
    }
    /// <summary>
    /// Every tab handler follows one pattern: exactly one panel visible, the clicked button's image
    /// name ends in 0 and the other three in 1, and only that panel's message is cleared. A save
    /// button hidden after a success is not made visible again by any tab handler.
    /// </summary>
    protected void View1Btn_Click(object sender, ImageClickEventArgs e)
    {
        Panel1.Visible = true;
        Panel2.Visible = false;
        Panel3.Visible = false;
        Panel4.Visible = false;
        View1Btn.ImageUrl = "~/Images/b_pass_10.gif";
        View2Btn.ImageUrl = "~/Images/b_pass_21.gif";
        View3Btn.ImageUrl = "~/Images/b_pass_31.gif";
        View4Btn.ImageUrl = "~/Images/b_pass_41.gif";
        ErrPassLabel.Text = "";
    }
    protected void View2Btn_Click(object sender, ImageClickEventArgs e)
    {
        Panel1.Visible = false;
        Panel2.Visible = true;
        Panel3.Visible = false;
        Panel4.Visible = false;
        View1Btn.ImageUrl = "~/Images/b_pass_11.gif";
        View2Btn.ImageUrl = "~/Images/b_pass_20.gif";
        View3Btn.ImageUrl = "~/Images/b_pass_31.gif";
        View4Btn.ImageUrl = "~/Images/b_pass_41.gif";
        ErrJiaoYiLabel.Text = "";
    }
    protected void View3Btn_Click(object sender, ImageClickEventArgs e)
    {
        Panel1.Visible = false;
        Panel2.Visible = false;
        Panel3.Visible = true;
        Panel4.Visible = false;
        View1Btn.ImageUrl = "~/Images/b_pass_11.gif";
        View2Btn.ImageUrl = "~/Images/b_pass_21.gif";
        View3Btn.ImageUrl = "~/Images/b_pass_30.gif";
        View4Btn.ImageUrl = "~/Images/b_pass_41.gif";
        UserMailText.Text = "";
        ErrMailLabel.Text = "";
    }
    protected void View4Btn_Click(object sender, ImageClickEventArgs e)
    {
        Panel1.Visible = false;
        Panel2.Visible = false;
        Panel3.Visible = false;
        Panel4.Visible = true;
        View1Btn.ImageUrl = "~/Images/b_pass_11.gif";
        View2Btn.ImageUrl = "~/Images/b_pass_21.gif";
        View3Btn.ImageUrl = "~/Images/b_pass_31.gif";
        View4Btn.ImageUrl = "~/Images/b_pass_40.gif";
        DaAnText.Text = "";
        ErrDaAnLabel.Text = "";
    }
    protected void EditPassBtn_Click(object sender, EventArgs e)
    {
        // Requires Session["LoginID"]; if it is missing, ToString throws a NullReferenceException
        // before any input is read.
        string loginid = Session["LoginID"].ToString();
        string OldPass = GlobalDB.CleanString.InputText(OldPassText.Text, OldPassText.Text.Length);
        string NewPass = GlobalDB.CleanString.InputText(NewPass1Text.Text, NewPass1Text.Text.Length);
        string NewPass2 = GlobalDB.CleanString.InputText(NewPass2Text.Text, NewPass2Text.Text.Length);
        // All three cleaned values must be at least 6 characters; for example, a 5-character old
        // password stops here with the fill-in message before any database work.
        if (OldPass.Length >= 6 && NewPass.Length >= 6 && NewPass2.Length >= 6)
        {
            if (NewPass == NewPass2)
            {
                // Only a result of 1 counts as a match; the old password is passed as typed, not
                // through Get_MD5.
                if (GlobalDB.tb.CheckUserLogin(loginid, OldPass) == 1)
                {
                    // UserPass receives the Get_MD5 result, not the typed text.
                    NewPass = GlobalDB.tb.Get_MD5(NewPass);
                    using (DBClassesDataContext SystemDB = new DBClassesDataContext())
                    {
                        // Single throws if no row or more than one row has this LoginID, so the
                        // update relies on exactly one row per login ID.
                        xx_User myuser = SystemDB.xx_User.Single(p => p.LoginID == loginid);
                        myuser.UserPass = NewPass;
                        myuser.EditDate = System.DateTime.Now;
                        SystemDB.SubmitChanges();
                    }

                    ErrPassLabel.Text = "登陆密码修改成功！";
                    // Hiding the button stops a second submit from this panel; nothing on the page
                    // shows it again.
                    EditPassBtn.Visible = false;
                }
                else
                {
                    ErrPassLabel.Text = "原密码输入错误！";
                }
            }
            else
            {
                ErrPassLabel.Text = "两次密码输入不符！";
            }
        }
        else
        {
            ErrPassLabel.Text = "请完整填写信息，密码应由6-20位字符组成！";
        }
    }
    protected void EditJiaoYiBtn_Click(object sender, EventArgs e)
    {
        string loginid = Session["LoginID"].ToString();
        string OldPass = GlobalDB.CleanString.InputText(OldJiaoYiText.Text, OldJiaoYiText.Text.Length);
        string NewPass = GlobalDB.CleanString.InputText(NewJiaoYi1Text.Text, NewJiaoYi1Text.Text.Length);
        string NewPass2 = GlobalDB.CleanString.InputText(NewJiaoYi2Text.Text, NewJiaoYi2Text.Text.Length);
        // Same three checks as the login password change, but the current value is verified with
        // CheckUserAnQuanMa and the Get_MD5 result goes into AnQuanPass.
        if (OldPass.Length >= 6 && NewPass.Length >= 6 && NewPass2.Length >= 6)
        {
            if (NewPass == NewPass2)
            {               
                if (GlobalDB.tb.CheckUserAnQuanMa(loginid, OldPass) == 1)
                {
                    NewPass = GlobalDB.tb.Get_MD5(NewPass);

                    
                    using (DBClassesDataContext SystemDB = new DBClassesDataContext())
                    {
                        xx_User myuser = SystemDB.xx_User.Single(p => p.LoginID == loginid);
                        myuser.AnQuanPass = NewPass;
                        myuser.EditDate = System.DateTime.Now;
                        SystemDB.SubmitChanges();
                    }

                    ErrJiaoYiLabel.Text = "安全交易码修改成功！";
                    EditJiaoYiBtn.Visible = false;
                }
                else
                {
                    ErrJiaoYiLabel.Text = "原安全交易码输入错误！";
                }
            }
            else
            {
                ErrJiaoYiLabel.Text = "两次安全交易码输入不符！";
            }
        }
        else
        {
            ErrJiaoYiLabel.Text = "请完整填写信息，安全交易码应由6-20位字符组成！";
        }
    }
    protected void FaMailBtn_Click(object sender, EventArgs e)
    {
        string loginid = Session["LoginID"].ToString();
        string NewEmail = GlobalDB.CleanString.InputText(UserMailText.Text, UserMailText.Text.Length);
        // Only emptiness is checked here; whether the address is right is settled by the count
        // query below.
        if (NewEmail.Length > 0)
        {
            int CheckResult;
            using (SqlConnection con = new SqlConnection(GlobalDB.tb.SqlConnString))
            {
                // Parameters carry the login ID and the typed address, so the query counts rows
                // where both match.
                SqlCommand cmd = new SqlCommand("select count(*) as num from xx_user where loginid=@LoginID and email=@Email", con);
                cmd.Parameters.AddWithValue("@LoginID", loginid);
                cmd.Parameters.AddWithValue("@Email", NewEmail);
                con.Open();
                CheckResult = Convert.ToInt32(cmd.ExecuteScalar());
            }
            // Exactly one matching row is required; a count of 0 or of 2 or more gives the address
            // error.
            if (CheckResult == 1)
            {
                string UserCheck = GlobalDB.GenerateRandomNumber(50);

                // The token row is saved before the mail is built, so it stays stored even when
                // sending fails.
                using (DBClassesDataContext SystemDB = new DBClassesDataContext())
                {
                    xx_UserAnQuanMaCheck mycheck = new xx_UserAnQuanMaCheck();
                    mycheck.LoginID = loginid;
                    mycheck.AnQuanMaCheck = UserCheck;
                    SystemDB.xx_UserAnQuanMaCheck.InsertOnSubmit(mycheck);
                    SystemDB.SubmitChanges();
                }
                

                string MailStr = GlobalDB.GetFileHtml("/HtmlTemplate/mail/ResetAnQuanMa.htm");
                string WebHttp = XmlClass.GetSystemSet("WebHttp");
                // Drops one trailing slash, so "abc/" becomes "abc" and the value put into
                // <$WebHttp$> has no trailing slash.
                WebHttp = WebHttp.Substring(WebHttp.Length - 1, 1) == "/" ? WebHttp.Substring(0, (WebHttp.Length - 1)) : WebHttp;
                MailStr = MailStr.Replace("<$LoginID$>", loginid);
                MailStr = MailStr.Replace("<$UserCheck$>", UserCheck);
                MailStr = MailStr.Replace("<$WebTitle$>", XmlClass.GetSystemSet("WebTitle"));
                MailStr = MailStr.Replace("<$WebHttp$>", WebHttp);
                // The mail goes to the address the user typed, which the count above has tied to
                // this login ID.
                if (GlobalDB.tb.SendAnQuanMaCheckMail(NewEmail, MailStr))
                {
                    ErrMailLabel.Text = "重置邮件发送成功请查收！";
                    FaMailBtn.Visible = false;
                }
                else
                {
                    ErrMailLabel.Text = "邮件发送失败请稍候再试！";
                }
            }
            else
            {
                ErrMailLabel.Text = "邮件地址错误！";
            }
        }
        else
        {
            ErrMailLabel.Text = "请输入邮件地址！";
        }
    }
    protected void EditDaAnBtn_Click(object sender, EventArgs e)
    {
        string loginid = Session["LoginID"].ToString();
        // WenTi is taken straight from the list's selected value, while the answer and code are
        // cleaned.
        string ChkWenti = WenTiList.SelectedValue.ToString();
        string ChkDaAn = GlobalDB.CleanString.InputText(DaAnText.Text, DaAnText.Text.Length);
        string ChkJiaoYiPass = GlobalDB.CleanString.InputText(AnQuanText.Text, AnQuanText.Text.Length);

        // The answer needs at least 2 cleaned characters; the AnQuan code has no length check here
        // and is judged only by CheckUserAnQuanMa.
        if (ChkDaAn.Length >= 2)
        {
            if (GlobalDB.tb.CheckUserAnQuanMa(loginid, ChkJiaoYiPass) == 1)
            {
                using (DBClassesDataContext SystemDB = new DBClassesDataContext())
                {
                    // WenTi, DaAn and EditDate are written in one SubmitChanges call, so they are
                    // saved together.
                    xx_User myuser = SystemDB.xx_User.Single(p => p.LoginID == loginid);
                    myuser.WenTi = ChkWenti;
                    myuser.DaAn = ChkDaAn;
                    myuser.EditDate = System.DateTime.Now;
                    SystemDB.SubmitChanges();
                }

                ErrDaAnLabel.Text = "密码保护修改成功！";
                EditDaAnBtn.Visible = false;
            }
            else
            {
                ErrDaAnLabel.Text = "安全交易码错误！";
            }
        }
        else
        {
            ErrDaAnLabel.Text = "答案至少两个字符组成！";
        }
    }
}
