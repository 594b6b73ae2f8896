/*
 * Member sign-up page. On the first GET it shows the form and agreement text only when the
 * UserRegCheck setting is "1". The submit handler checks, in order, the session verification code,
 * the two passwords, the login ID length, a duplicate login ID and a duplicate email, and each
 * failure shows a script alert and clears some fields. On success it writes an optional referral
 * row, the user row, a log entry, an optional sign-up bonus and a mail check code, then tries to
 * send the verification mail. RepeatSendLink retries that send.
 */
using System;
using System.Data;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Data.SqlClient;

public class User_Registration : System.Web.UI.Page
{
    protected ScriptManager ScriptManager1;
    protected Inc_Header1 Header11;
    protected Inc_Menu Menu1;
    protected TextBox LoginIDText;
    protected RequiredFieldValidator RequiredFieldValidator1;
    protected TextBox Pass1Text;
    protected RequiredFieldValidator RequiredFieldValidator3;
    protected TextBox Pass2Text;
    protected RequiredFieldValidator RequiredFieldValidator4;
    protected TextBox AnQuanText;
    protected RequiredFieldValidator RequiredFieldValidator5;
    protected TextBox NameText;
    protected RequiredFieldValidator RequiredFieldValidator6;
    protected RadioButtonList XinBieList;
    protected TextBox QQText;
    protected AjaxControlToolkit.FilteredTextBoxExtender QQText_FilteredTextBoxExtender;
    protected RequiredFieldValidator RequiredFieldValidator7;
    protected TextBox EmailText;
    protected RequiredFieldValidator RequiredFieldValidator2;
    protected RegularExpressionValidator RegularExpressionValidator1;
    protected TextBox MobileText;
    protected AjaxControlToolkit.FilteredTextBoxExtender MobileText_FilteredTextBoxExtender;
    protected RequiredFieldValidator RequiredFieldValidator8;
    protected TextBox TuiJianText;
    protected TextBox CodeText;
    protected RequiredFieldValidator RequiredFieldValidator9;
    protected Image Image1;
    protected Button Button1;
    protected Label XieYiLabel;
    protected Panel RegFormPanel;
    protected Label EnabledRegLabel;
    protected Label RegOkLabel;
    protected LinkButton RepeatSendLink;
    protected Inc_Footer1 Footer11;
    protected HtmlForm form1;

    protected void Page_Load(object sender, EventArgs e)
    {
        // Runs on every request, postbacks included, so the menu always marks item "8".
        Menu1.MenuClassID = "8";

        // Panel and label visibility set here is kept across postbacks by view state, so it only
        // needs setting on the first GET.
        if (!Page.IsPostBack)
        {
            //开启注册
            if (XmlClass.GetSystemSet("UserRegCheck") == "1")
            {
                RegFormPanel.Visible = true;
                EnabledRegLabel.Visible = false;

                BindXieYi();               

            }
            else
            {
                RegFormPanel.Visible = false;
                EnabledRegLabel.Visible = true;
            }

            // Hidden until a registration's verification mail fails to send.
            RepeatSendLink.Visible = false;
        }
    }

    /// <summary>
    /// Field initializers run each time the page object is created, before Page_Load.
    /// </summary>
    protected string WebTitle = XmlClass.GetSystemSet("WebTitle") + " - 用户注册 - 信用提升专家爆款利器";
    protected string WebKeyWords = "<meta name='keywords' content='" + XmlClass.GetSystemSet("WebKeyWords") + "'>";
    protected string WebDescription = "<meta name='description' content='" + XmlClass.GetSystemSet("WebDescription") + "'>";
    protected string WebName = XmlClass.GetSystemSet("WebTitle");


    //绑定协议
    protected void BindXieYi()
    {
        // Takes the Agreement column of the first row of the first table in Agreement.xml; a file
        // with no rows would make Rows[0] throw.
        DataTable tempdsa = XmlClass.GetDataSetByXml("~/App_Data/Agreement.xml").Tables[0];
        XieYiLabel.Text = tempdsa.Rows[0]["Agreement"].ToString();
        tempdsa.Clear();
    }

    //注册处理程序
    protected void Button1_Click(object sender, EventArgs e)
    {
        //核对验证码
        string mycode = GlobalDB.CleanString.InputText(CodeText.Text, CodeText.Text.Length);
        // A missing session value and a mismatch both fall to the last else branch; the comparison
        // is exact, so letter case matters.
        if (Session["ValiCode"] != null && mycode == Session["ValiCode"].ToString())
        {
            // The code is removed before any later check runs, so after a failure in any branch
            // below the next submit needs a fresh code.
            Session.Remove("ValiCode"); // 验证码用过即作废
            //判断密码
            string mypass1 = GlobalDB.CleanString.InputText(Pass1Text.Text, Pass1Text.Text.Length);
            string mypass2 = GlobalDB.CleanString.InputText(Pass2Text.Text, Pass2Text.Text.Length);

            // Both entries must be at least 6 characters after cleaning and identical. For example
            // "abc123" twice passes, while "abc12" twice fails on length and gets the same alert
            // as a mismatch.
            if (mypass1.Length >= 6 && mypass2.Length >= 6 && mypass1 == mypass2)
            {
                string myloginid = GlobalDB.CleanString.InputText(LoginIDText.Text, LoginIDText.Text.Length);
                // Only a lower bound of 6 characters is tested here.
                if (myloginid.Length >= 6)
                {
                    //检测注册账号是否重复
                    int checkrs = GlobalDB.tb.CheckLoginID(myloginid);
                    // Registration proceeds only when CheckLoginID returns 0 for this ID.
                    if (checkrs == 0)
                    {
                        //检测邮件重复
                        string myemail = GlobalDB.CleanString.InputText(EmailText.Text, EmailText.Text.Length);
                        myemail = myemail.Trim().ToLower();
                        int myemailrs;
                        // The using block disposes the connection even if ExecuteScalar throws;
                        // the email goes in as a parameter and is not spliced into the SQL.
                        using (SqlConnection myConn = new SqlConnection(GlobalDB.tb.SqlConnString))
                        {
                            SqlCommand myCommand = new SqlCommand("select count(*) as num from xx_user where email=@email", myConn);
                            myCommand.Parameters.AddWithValue("@email", myemail);
                            myConn.Open();
                            myemailrs = System.Convert.ToInt32(myCommand.ExecuteScalar());
                        }
                        if (myemailrs == 0)
                        {
                            // Only mypass1 is passed to Get_MD5, since it equals mypass2 at this
                            // point; UserPass stores that result rather than the typed text.
                            string mypass = GlobalDB.tb.Get_MD5(mypass1);

                            string myanquan = GlobalDB.CleanString.InputText(AnQuanText.Text, AnQuanText.Text.Length);
                            // The answer in AnQuanText also goes through Get_MD5 and has no length
                            // check.
                            myanquan = GlobalDB.tb.Get_MD5(myanquan);

                            string myname = GlobalDB.CleanString.InputText(NameText.Text, NameText.Text.Length);
                            // SelectedValue is an empty string when no item in XinBieList is
                            // selected.
                            string myxinbie = XinBieList.SelectedValue.ToString();
                            string myqq = GlobalDB.CleanString.InputText(QQText.Text, QQText.Text.Length);
                            string mymobile = GlobalDB.CleanString.InputText(MobileText.Text, MobileText.Text.Length);

                            //...推荐人
                            if (TuiJianText.Text.Length > 0)
                            {
                                //检测账号是否存在
                                string mytuijianloginid = GlobalDB.CleanString.InputText(TuiJianText.Text, TuiJianText.Text.Length);
                                // The referral is recorded only when CheckLoginID returns exactly
                                // 1; any other result skips it without a message, and registration
                                // continues.
                                int myrs = GlobalDB.tb.CheckLoginID(mytuijianloginid);
                                if (myrs == 1)
                                {
                                    //写入推荐表
                                    using (DBClassesDataContext myDB = new DBClassesDataContext())
                                    {
                                        // Each using block has its own data context and
                                        // SubmitChanges, so these inserts are not one unit. This
                                        // referral row is committed before the user row, and a
                                        // later exception leaves earlier rows in place.
                                        xx_UserTuiJian addtuijian = new xx_UserTuiJian();
                                        addtuijian.LoginID = myloginid;
                                        addtuijian.TuiJianLoginID = mytuijianloginid;
                                        addtuijian.InDate = DateTime.Now;
                                        myDB.xx_UserTuiJian.InsertOnSubmit(addtuijian);
                                        myDB.SubmitChanges();
                                    }
                                }
                            }
                            //...推荐人




                            //写入数据表
                            using (DBClassesDataContext myDB = new DBClassesDataContext())
                            {
                                xx_User adduser = new xx_User();
                                adduser.LoginID = myloginid;
                                adduser.UserPass = mypass;
                                adduser.AnQuanPass = myanquan;
                                // Balances start at zero; the bonus block below adds to them
                                // through WriteUserMoney and WriteUserFBD after the row exists.
                                adduser.Money = 0;
                                adduser.FBD = 0;
                                adduser.JiFen = 0;
                                adduser.Name = myname;
                                adduser.XinBie = myxinbie;
                                adduser.QQ = myqq;
                                adduser.Email = myemail;
                                // EmailCheck starts at 0; a check code row for the verification
                                // mail is written further down.
                                adduser.EmailCheck = 0;
                                adduser.Mobile = mymobile;
                                adduser.LoginNum = 0;
                                adduser.MyTouXian = "tou01";
                                adduser.InDate = DateTime.Now;
                                adduser.EditDate = DateTime.Now;
                                adduser.Demo = 0;
                                myDB.xx_User.InsertOnSubmit(adduser);
                                // The user row is committed here, before the log and bonus calls
                                // that take myloginid.
                                myDB.SubmitChanges();
                            }

                            //写入流水记录
                            string myremark = "新用户注册";
                            // This first log entry records the sign-up itself, with every amount
                            // argument 0.
                            GlobalDB.tb.WriteLog(myloginid, 0, "注册", myremark, 0, 0, 0, 0, 0, 0);


                            //...注册福利
                            if (XmlClass.GetSystemSet("UserRegAddCheck") == "1")
                            {
                                // Both settings are parsed with Convert.ToDecimal, which throws on
                                // a non-numeric value after the user row is already saved.
                                // Example: "5" and "10" give regmoney 5 and regfbd 10.
                                decimal regmoney = System.Convert.ToDecimal(XmlClass.GetSystemSet("UserRegAddMoney"));
                                decimal regfbd = System.Convert.ToDecimal(XmlClass.GetSystemSet("UserRegAddFBD"));

                                myremark = "新用户福利：本站赠送" + regmoney.ToString() + "元、发布点" + regfbd + "个";
                                // The bonus is logged with regmoney as the fifth argument and
                                // regfbd as the seventh, then the balances are credited.
                                GlobalDB.tb.WriteLog(myloginid, 0, "注册", myremark, regmoney, 0, regfbd, 0, 0, 0);
                                //写入余额
                                GlobalDB.tb.WriteUserMoney(myloginid, regmoney, 0);
                                GlobalDB.tb.WriteUserFBD(myloginid, regfbd, 0);

                            }
                            //...注册福利



                            //发送验证邮件==写入验证码
                            string mailcheck = GlobalDB.GenerateRandomNumber(50);
                            // The check code row is committed before ReSendRegMail is called with
                            // the login ID.
                            using (DBClassesDataContext myDB = new DBClassesDataContext())
                            {
                                xx_UserMailCheck tempmailcheck = new xx_UserMailCheck();
                                tempmailcheck.LoginID = myloginid;
                                tempmailcheck.MailCheckCode = mailcheck;
                                myDB.xx_UserMailCheck.InsertOnSubmit(tempmailcheck);
                                myDB.SubmitChanges();
                            }
                            //发送邮件
                            bool mailrs = GlobalDB.tb.ReSendRegMail(myloginid);
                            // The account exists in both branches; the result of the send only
                            // changes the message and whether RepeatSendLink is shown.
                            if (mailrs == true)
                            {
                                RegFormPanel.Visible = false;
                                RegOkLabel.Text = "　　　<span style='color:#666666;'>" + myloginid + "</span> 注册成功！验证邮件已发送到您的邮箱！　<a href='/User/Login.aspx' style='color:blue;font-size:14px;'>现在登陆</a>";

                                RepeatSendLink.Visible = false;
                            }
                            else
                            {
                                RegFormPanel.Visible = false;
                                RegOkLabel.Text = "　　　<span style='color:#666666;'>" + myloginid + "</span> 注册成功！验证邮件发送失败请确认您的邮件地址或者";

                                // Shown so the user can retry the send through
                                // RepeatSendLink_Click.
                                RepeatSendLink.Visible = true;
                            }
                        }
                        else
                        {
                            // Every alert uses the same empty script key; only one branch runs per
                            // click, so one alert is registered.
                            ClientScript.RegisterStartupScript(this.GetType(), "", "<script>alert('邮件地址已经存在请更换！');</script>");
                            CodeText.Text = "";
                            EmailText.Text = "";
                        }



                    }
                    else
                    {
                        // LoginIDText and CodeText are cleared, so the user must type a new ID and
                        // a new verification code.
                        ClientScript.RegisterStartupScript(this.GetType(), "", "<script>alert('账号已被使用请更换后注册！');</script>");
                        CodeText.Text = "";
                        LoginIDText.Text = "";
                    }
                }
                else
                {
                    ClientScript.RegisterStartupScript(this.GetType(), "", "<script>alert('账号不符合规范，请输入6-20的英文或数字！');</script>");
                    LoginIDText.Text = "";
                    CodeText.Text = "";
                }
            }
            else
            {
                ClientScript.RegisterStartupScript(this.GetType(), "", "<script>alert('两次密码输入不一致或输入密码不符合规范！');</script>");
                CodeText.Text = "";
            }
        }
        else
        {
            // Reached when the session has no ValiCode or the typed code differs; nothing has been
            // written to the database at this point.
            ClientScript.RegisterStartupScript(this.GetType(), "", "<script>alert('随机码错误或者已过期！');</script>");
            CodeText.Text = "";
        }

    }
    /// <summary>
    /// The only result is an alert; the boolean from ReSendRegMail for the ID in the text box
    /// decides which one is shown.
    /// </summary>
    protected void RepeatSendLink_Click(object sender, EventArgs e)
    {
        //刚注册的账号仍在 LoginIDText 中
        if (GlobalDB.tb.ReSendRegMail(LoginIDText.Text))
        {
            ClientScript.RegisterStartupScript(this.GetType(), "", "<script>alert('验证邮件已发送，请查看您的邮箱！');</script>");
        }
        else
        {
            ClientScript.RegisterStartupScript(this.GetType(), "", "<script>alert('发送失败，请确认邮箱正确填写！');</script>");
        }
    }
}
