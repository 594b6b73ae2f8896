using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Profile;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;
using System.Data.Sql;

public class User_VIP : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState
{
    protected ScriptManager ScriptManager1;
    protected Inc_YanZen YanZen1;
    protected Inc_Header1 Header11;
    protected Inc_Menu Menu1;
    protected Label VipOkLabel;
    protected LinkButton GoVIPLink;
    protected Panel VIPokPanel;
    protected ImageButton BuyVIPBtn;
    protected Inc_Footer1 Footer11;
    protected HtmlForm form1;

    protected DefaultProfile Profile
    {
        get { return (DefaultProfile)Context.Profile; }
    }
    protected ASP.global_asax ApplicationInstance
    {
        get { return (ASP.global_asax)Context.ApplicationInstance; }
    }
    protected void Page_Load(object sender, EventArgs e)
    {
        Menu1.MenuClassID = "8";

        if (!Page.IsPostBack)
        {
            string myloginid = Session["LoginID"].ToString();
            string myvip = GlobalDB.tb.GetUserVip(myloginid);

            if (myvip == "1")//是VIP
            {
                VIPokPanel.Visible = true;
                VipOkLabel.Text = "<span style='color:red'>您已是尊贵的VIP用户！</span> 有效期至" + GlobalDB.tb.GetUserVipEndDate(myloginid).ToString() + " 您还可以";
                BuyVIPBtn.Visible = false;
            }
            else
            {
                VIPokPanel.Visible = false;
                BuyVIPBtn.Visible = true;
            }
        }

        BuyVIPBtn.Attributes.Add("onclick", "return confirm('80元/年,确认购买VIP吗?');");
    }
    protected string WebTitle = XmlClass.GetSystemSet("WebTitle") + " - VIP中心";
    protected string WebKeyWords = "<meta name='keywords' content='" + XmlClass.GetSystemSet("WebKeyWords") + "'>";
    protected string WebDescription = "<meta name='description' content='" + XmlClass.GetSystemSet("WebDescription") + "'>";

    protected void BuyVIPBtn_Click(object sender, ImageClickEventArgs e)
    {
        decimal vipmoney = 80;//VIP价格
        decimal mymoney = GlobalDB.tb.GetUserMoney(Session["LoginID"].ToString());
        string myloginid = Session["LoginID"].ToString();

        if (mymoney >= vipmoney)
        {
            //扣款
            GlobalDB.tb.WriteUserMoney(myloginid, 0, vipmoney);

            //开通VIP                
            DateTime nowdate = DateTime.Now;
            DateTime enddate = nowdate.AddYears(1);
            using (DBClassesDataContext myDB = new DBClassesDataContext())
            {
                xx_UserVIP myvip = new xx_UserVIP();
                myvip.LoginID = myloginid;
                myvip.StateDate = nowdate;
                myvip.EndDate = enddate;
                myDB.xx_UserVIP.InsertOnSubmit(myvip);
                myDB.SubmitChanges();
            }

            //写入流水记录
            string myremark = "购买尊贵VIP,有效期至[" + enddate.ToString("yyyy-MM-dd") + "]";
            GlobalDB.tb.WriteLog(myloginid, 0, "VIP", myremark, 0, vipmoney, 0, 0, 0, 0);


            VIPokPanel.Visible = true;
            VipOkLabel.Text = "<span style='color:red'>您已成功购买VIP尊贵身份！</span>";
            BuyVIPBtn.Visible = false;
        }
        else
        {
            ClientScript.RegisterStartupScript(this.GetType(), "", "<script>alert('您账户余额不足，请充值！');</script>");
            return;
        }

    }
    protected void GoVIPLink_Click(object sender, EventArgs e)
    {
        decimal vipmoney = 80;//VIP价格
        decimal mymoney = GlobalDB.tb.GetUserMoney(Session["LoginID"].ToString());
        string myloginid = Session["LoginID"].ToString();

        if (mymoney >= vipmoney)
        {
            //扣款
            GlobalDB.tb.WriteUserMoney(myloginid, 0, vipmoney);

            //续期VIP      
            DateTime enddate = GlobalDB.tb.GetUserVipEndDate(myloginid);
            DateTime newenddate = enddate.AddYears(1);

            using (DBClassesDataContext myDB = new DBClassesDataContext())
            {
                xx_UserVIP tempvip = myDB.xx_UserVIP.Where(p => p.LoginID == myloginid).OrderByDescending(p => p.EndDate).First();
                tempvip.EndDate = newenddate;
                myDB.SubmitChanges();
            }

            //写入流水记录
            string myremark = "续费尊贵VIP,有效期至[" + newenddate.ToString("yyyy-MM-dd") + "]";
            GlobalDB.tb.WriteLog(myloginid, 0, "VIP", myremark, 0, vipmoney, 0, 0, 0, 0);


            VIPokPanel.Visible = true;
            VipOkLabel.Text = "<span style='color:red'>您已成功续费VIP尊贵身份！</span>";
            BuyVIPBtn.Visible = false;
        }
        else
        {
            ClientScript.RegisterStartupScript(this.GetType(), "", "<script>alert('您账户余额不足，请充值！');</script>");
            return;
        }
    }
}

public class User_TiXian : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState
{
    protected Inc_YanZen YanZen1;
    protected ScriptManager ScriptManager1;
    protected Inc_Header1 Header11;
    protected Inc_Menu Menu1;
    protected Label MyMoneyLabel;
    protected RadioButtonList TiXianKindList;
    protected DropDownList BankList;
    protected RequiredFieldValidator RequiredFieldValidator1;
    protected Label TiXianKindNameLabel;
    protected TextBox ZanHaoText;
    protected RequiredFieldValidator RequiredFieldValidator2;
    protected TextBox ZanHaoNameText;
    protected RequiredFieldValidator RequiredFieldValidator5;
    protected TextBox TiMoneyText;
    protected AjaxControlToolkit.FilteredTextBoxExtender TiMoneyText_FilteredTextBoxExtender;
    protected RequiredFieldValidator RequiredFieldValidator3;
    protected TextBox AnQuanPassText;
    protected RequiredFieldValidator RequiredFieldValidator4;
    protected Button TiBtn;
    protected Label Label1;
    protected Panel TiXianPanel;
    protected Label TiXianOkLabel;
    protected UpdatePanel UpdatePanel1;
    protected GridView TiXianGridView;
    protected Inc_Footer1 Footer11;
    protected HtmlForm form1;

    protected DefaultProfile Profile
    {
        get { return (DefaultProfile)Context.Profile; }
    }
    protected ASP.global_asax ApplicationInstance
    {
        get { return (ASP.global_asax)Context.ApplicationInstance; }
    }
    protected void Page_Load(object sender, EventArgs e)
    {
        Menu1.MenuClassID = "8";

        if (!Page.IsPostBack)
        {
            try
            {
                string mk = Request["k"].ToString();
                mk = GlobalDB.CleanString.InputText(mk, mk.Length);

                if (mk == "list")
                {
                    BindTiXianGridView();
                    TiXianGridView.Visible = true;
                    UpdatePanel1.Visible = false;
                    TiXianOkLabel.Visible = false;                    
                }
                else
                {
                    BindTiXianKindNameLabel();
                    TiXianOkLabel.Visible = false;
                    UpdatePanel1.Visible = true;
                    TiXianOkLabel.Visible = false;
                }
            }
            catch
            {
                BindTiXianKindNameLabel();
                TiXianOkLabel.Visible = false;
                UpdatePanel1.Visible = true;
                TiXianOkLabel.Visible = false;
            }

            MyMoneyLabel.Text = GlobalDB.tb.GetUserMoney(Session["LoginID"].ToString()).ToString();


        }

    }
    protected string WebTitle = XmlClass.GetSystemSet("WebTitle") + " - 提现申请";
    protected string WebKeyWords = "<meta name='keywords' content='" + XmlClass.GetSystemSet("WebKeyWords") + "'>";
    protected string WebDescription = "<meta name='description' content='" + XmlClass.GetSystemSet("WebDescription") + "'>";

    //提现记录
    protected void BindTiXianGridView()
    {
        using (SqlConnection myConn = new SqlConnection(GlobalDB.tb.SqlConnString))
        {
            string mysql = "select *,'' as StateText from xx_usertixian where loginid=@loginid order by indate desc";
            SqlDataAdapter myAdapter = new SqlDataAdapter(mysql, myConn);
            myAdapter.SelectCommand.Parameters.AddWithValue("@loginid", Session["LoginID"].ToString());
            myConn.Open();
            DataSet tempds = new DataSet();
            myAdapter.Fill(tempds);
            if (tempds.Tables.Count > 0)
            {
                for (int i = 0; i < tempds.Tables[0].Rows.Count; i++)
                {
                    tempds.Tables[0].Rows[i].BeginEdit();

                    switch (tempds.Tables[0].Rows[i]["TiXianKind"].ToString())
                    {
                        case "alipay":
                            tempds.Tables[0].Rows[i]["TiXianZanHao"] = "支付宝提现 [" + tempds.Tables[0].Rows[i]["TiXianZanHaoName"] + "]" + tempds.Tables[0].Rows[i]["TiXianZanHao"].ToString();
                            break;
                        case "tenpay":
                            tempds.Tables[0].Rows[i]["TiXianZanHao"] = "财付通提现 [" + tempds.Tables[0].Rows[i]["TiXianZanHaoName"] + "]" + tempds.Tables[0].Rows[i]["TiXianZanHao"].ToString();
                            break;
                        case "bank":
                            tempds.Tables[0].Rows[i]["TiXianZanHao"] = tempds.Tables[0].Rows[i]["BankName"].ToString() + " [" + tempds.Tables[0].Rows[i]["TiXianZanHaoName"].ToString() + "]" + tempds.Tables[0].Rows[i]["TiXianZanHao"].ToString();
                            break;
                    }

                    switch (tempds.Tables[0].Rows[i]["TiXianState"].ToString())
                    {
                        case "0":
                            tempds.Tables[0].Rows[i]["StateText"] = "<span style='color:red;'>未处理</span>";
                            break;
                        case "1":
                            tempds.Tables[0].Rows[i]["StateText"] = "<span style='color:green;'>已处理</span>";
                            break;
                        case "2":
                            tempds.Tables[0].Rows[i]["StateText"] = "<span style='color:#666666;'>已关闭</span>";
                            break;
                    }

                    tempds.Tables[0].Rows[i].EndEdit();

                }
            }

            TiXianGridView.DataSource = tempds;
            TiXianGridView.DataBind();
            myConn.Close();
        }
    }


    //单选按钮：按钮文字
    protected void BindTiXianKindNameLabel()
    {
        switch (TiXianKindList.SelectedValue.ToString())
        {
            case "alipay":
                TiXianKindNameLabel.Text = "支付宝账号：";
                BankList.Visible = false;
                RequiredFieldValidator1.Enabled = false;

                break;
            case "tenpay":
                TiXianKindNameLabel.Text = "财付通账号：";
                BankList.Visible = false;
                RequiredFieldValidator1.Enabled = false;

                break;
            case "bank":
                TiXianKindNameLabel.Text = "银行账号：";
                BankList.Visible = true;
                RequiredFieldValidator1.Enabled = true;

                break;
        }
    }
    protected void TiXianKindList_SelectedIndexChanged(object sender, EventArgs e)
    {
        BindTiXianKindNameLabel();
    }
    protected void TiBtn_Click(object sender, EventArgs e)
    {
        string myloginid = Session["LoginID"].ToString();
        string myanquanma = GlobalDB.CleanString.InputText(AnQuanPassText.Text, AnQuanPassText.Text.Length);
        //核对安全码
        int myrs = GlobalDB.tb.CheckUserAnQuanMa(myloginid, myanquanma);
        if (myrs == 1)
        {
            //安全码正确
            int mycode = GetTiXianCode();
            string mykind = TiXianKindList.SelectedValue.ToString();
            string mybankname = "";
            if (mykind == "bank")
            {
                mybankname = BankList.SelectedValue.ToString();
            }
            string myzanghao = GlobalDB.CleanString.InputText(ZanHaoText.Text, ZanHaoText.Text.Length);
            string myname = GlobalDB.CleanString.InputText(ZanHaoNameText.Text, ZanHaoNameText.Text.Length);
            decimal mymoney;
            decimal.TryParse(GlobalDB.CleanString.InputText(TiMoneyText.Text, TiMoneyText.Text.Length), out mymoney); //格式不对时为 0，下面提示金额不正确
            //核对提现金额
            decimal mybalance = GlobalDB.tb.GetUserMoney(myloginid);
            if (mymoney <= 0 || mymoney > mybalance)
            {
                Label1.Text = "提现金额不正确或超出账户余额！";
                Label1.Visible = true;
                return;
            }
            //写入数据
            using (DBClassesDataContext myDB = new DBClassesDataContext())
            {
                xx_UserTiXian tempadd = new xx_UserTiXian();
                tempadd.TiXianCode = mycode;
                tempadd.LoginID = myloginid;
                tempadd.TiXianKind = mykind;
                tempadd.TiXianZanHao = myzanghao;
                tempadd.TiXianZanHaoName = myname;
                tempadd.TiXianMoney = mymoney; ;
                tempadd.BankName = mybankname;
                tempadd.TiXianState = 0;
                tempadd.InDate = DateTime.Now;
                myDB.xx_UserTiXian.InsertOnSubmit(tempadd);
                myDB.SubmitChanges();
            }

            TiXianPanel.Visible = false;
            TiXianOkLabel.Visible = true;
            Label1.Visible = false;


        }
        else
        {
            Label1.Text = "安全码错误！";
            Label1.Visible = true;
        }
    }

    //获取随机编码
    protected int GetTiXianCode()
    {
        //获取最后一位
        int rs = 0;
        using (SqlConnection myConn = new SqlConnection(GlobalDB.tb.SqlConnString))
        {
            string mysql = "select top 1 tixiancode from xx_usertixian order by tixiancode desc";
            SqlCommand myCommand = new SqlCommand(mysql, myConn);
            myConn.Open();
            SqlDataReader myReader = myCommand.ExecuteReader();
            while (myReader.Read())
            {
                if (myReader["tixiancode"].ToString() != "")
                {
                    rs = System.Convert.ToInt32(myReader["tixiancode"].ToString());
                }
            }
            myReader.Close();
            myConn.Close();
            if (rs == 0)
            {
                rs = System.Convert.ToInt32("729" + GetRandomint());
            }
            else
            {
                rs = rs + System.Convert.ToInt32(GetRandomint());
            }
        }
        return rs;

    }

    //10到29之间的随机数
    private string GetRandomint()
    {
        Random ro = new Random();
        return ro.Next(10, 30).ToString();
    }

}

public class User_MyJiaoYi : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState
{
    protected ScriptManager ScriptManager1;
    protected Inc_YanZen YanZen1;
    protected Inc_Header1 Header11;
    protected Inc_Menu Menu2;
    protected Menu Menu1;
    protected DropDownList DropDownList1;
    protected DropDownList DropDownList3;
    protected DropDownList DropDownList2;
    protected TextBox TextBox1;
    protected TextBox TextBox2;
    protected TextBox TextBox3;
    protected Button Button1;
    protected GridView GridView1;
    protected UpdatePanel UpdatePanel1;
    protected Inc_Footer1 Footer11;
    protected HtmlForm form1;

    protected DefaultProfile Profile
    {
        get { return (DefaultProfile)Context.Profile; }
    }
    protected ASP.global_asax ApplicationInstance
    {
        get { return (ASP.global_asax)Context.ApplicationInstance; }
    }
    protected void Page_Load(object sender, EventArgs e)
    {
        Menu2.MenuClassID = "8";
    }

    protected void Menu1_MenuItemClick(object sender, MenuEventArgs e)
    {

    }

    protected string WebTitle = XmlClass.GetSystemSet("WebTitle") + " - 交易中心管理";
    protected string WebKeyWords = "<meta name='keywords' content='" + XmlClass.GetSystemSet("WebKeyWords") + "'>";
    protected string WebDescription = "<meta name='description' content='" + XmlClass.GetSystemSet("WebDescription") + "'>";
}
public class User_Registration : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState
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

    protected DefaultProfile Profile
    {
        get { return (DefaultProfile)Context.Profile; }
    }
    protected ASP.global_asax ApplicationInstance
    {
        get { return (ASP.global_asax)Context.ApplicationInstance; }
    }
    protected void Page_Load(object sender, EventArgs e)
    {
        Menu1.MenuClassID = "8";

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

            RepeatSendLink.Visible = false;
        }
    }

    protected string WebTitle = XmlClass.GetSystemSet("WebTitle") + " - 用户注册 - 信用提升专家爆款利器";
    protected string WebKeyWords = "<meta name='keywords' content='" + XmlClass.GetSystemSet("WebKeyWords") + "'>";
    protected string WebDescription = "<meta name='description' content='" + XmlClass.GetSystemSet("WebDescription") + "'>";
    protected string WebName = XmlClass.GetSystemSet("WebTitle");


    //绑定协议
    protected void BindXieYi()
    {
        DataTable tempdsa = XmlClass.GetDataSetByXml("~/App_Data/Agreement.xml").Tables[0];
        XieYiLabel.Text = tempdsa.Rows[0]["Agreement"].ToString();
        tempdsa.Clear();
    }

    //注册处理程序
    protected void Button1_Click(object sender, EventArgs e)
    {
        //核对验证码
        string mycode = GlobalDB.CleanString.InputText(CodeText.Text, CodeText.Text.Length);
        if (Session["ValiCode"] != null && mycode == Session["ValiCode"].ToString())
        {
            Session.Remove("ValiCode"); // 验证码用过即作废
            //判断密码
            string mypass1 = GlobalDB.CleanString.InputText(Pass1Text.Text, Pass1Text.Text.Length);
            string mypass2 = GlobalDB.CleanString.InputText(Pass2Text.Text, Pass2Text.Text.Length);

            if (mypass1.Length >= 6 && mypass2.Length >= 6 && mypass1 == mypass2)
            {
                string myloginid = GlobalDB.CleanString.InputText(LoginIDText.Text, LoginIDText.Text.Length);
                if (myloginid.Length >= 6)
                {
                    //检测注册账号是否重复
                    int checkrs = GlobalDB.tb.CheckLoginID(myloginid);
                    if (checkrs == 0)
                    {
                        //检测邮件重复
                        string myemail = GlobalDB.CleanString.InputText(EmailText.Text, EmailText.Text.Length);
                        myemail = myemail.Trim().ToLower();
                        int myemailrs;
                        using (SqlConnection myConn = new SqlConnection(GlobalDB.tb.SqlConnString))
                        {
                            SqlCommand myCommand = new SqlCommand("select count(*) as num from xx_user where email=@email", myConn);
                            myCommand.Parameters.AddWithValue("@email", myemail);
                            myConn.Open();
                            myemailrs = System.Convert.ToInt32(myCommand.ExecuteScalar());
                        }
                        if (myemailrs == 0)
                        {
                            string mypass = GlobalDB.tb.Get_MD5(mypass1);

                            string myanquan = GlobalDB.CleanString.InputText(AnQuanText.Text, AnQuanText.Text.Length);
                            myanquan = GlobalDB.tb.Get_MD5(myanquan);

                            string myname = GlobalDB.CleanString.InputText(NameText.Text, NameText.Text.Length);
                            string myxinbie = XinBieList.SelectedValue.ToString();
                            string myqq = GlobalDB.CleanString.InputText(QQText.Text, QQText.Text.Length);
                            string mymobile = GlobalDB.CleanString.InputText(MobileText.Text, MobileText.Text.Length);

                            //...推荐人
                            if (TuiJianText.Text.Length > 0)
                            {
                                //检测账号是否存在
                                string mytuijianloginid = GlobalDB.CleanString.InputText(TuiJianText.Text, TuiJianText.Text.Length);
                                int myrs = GlobalDB.tb.CheckLoginID(mytuijianloginid);
                                if (myrs == 1)
                                {
                                    //写入推荐表
                                    using (DBClassesDataContext myDB = new DBClassesDataContext())
                                    {
                                        xx_UserTuiJian adduser = new xx_UserTuiJian();
                                        adduser.LoginID = myloginid;
                                        adduser.TuiJianLoginID = mytuijianloginid;
                                        adduser.InDate = DateTime.Now;
                                        myDB.xx_UserTuiJian.InsertOnSubmit(adduser);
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
                                adduser.Money = 0;
                                adduser.FBD = 0;
                                adduser.JiFen = 0;
                                adduser.Name = myname;
                                adduser.XinBie = myxinbie;
                                adduser.QQ = myqq;
                                adduser.Email = myemail;
                                adduser.EmailCheck = 0;
                                adduser.Mobile = mymobile;
                                adduser.LoginNum = 0;
                                adduser.MyTouXian = "tou01";
                                adduser.InDate = DateTime.Now;
                                adduser.EditDate = DateTime.Now;
                                adduser.Demo = 0;
                                myDB.xx_User.InsertOnSubmit(adduser);
                                myDB.SubmitChanges();
                            }

                            //写入流水记录
                            string myremark = "新用户注册";
                            GlobalDB.tb.WriteLog(myloginid, 0, "注册", myremark, 0, 0, 0, 0, 0, 0);


                            //...注册福利
                            if (XmlClass.GetSystemSet("UserRegAddCheck") == "1")
                            {
                                decimal regmoney = System.Convert.ToDecimal(XmlClass.GetSystemSet("UserRegAddMoney"));
                                decimal regfbd = System.Convert.ToDecimal(XmlClass.GetSystemSet("UserRegAddFBD"));

                                myremark = "新用户福利：本站赠送" + regmoney.ToString() + "元、发布点" + regfbd + "个";
                                GlobalDB.tb.WriteLog(myloginid, 0, "注册", myremark, regmoney, 0, regfbd, 0, 0, 0);
                                //写入余额
                                GlobalDB.tb.WriteUserMoney(myloginid, regmoney, 0);
                                GlobalDB.tb.WriteUserFBD(myloginid, regfbd, 0);

                            }
                            //...注册福利



                            //发送验证邮件==写入验证码
                            string mailcheck = GlobalDB.GenerateRandomNumber(50);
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

                                RepeatSendLink.Visible = true;
                            }
                        }
                        else
                        {
                            ClientScript.RegisterStartupScript(this.GetType(), "", "<script>alert('邮件地址已经存在请更换！');</script>");
                            CodeText.Text = "";
                            EmailText.Text = "";
                        }



                    }
                    else
                    {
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
            ClientScript.RegisterStartupScript(this.GetType(), "", "<script>alert('随机码错误或者已过期！');</script>");
            CodeText.Text = "";
        }

    }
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
