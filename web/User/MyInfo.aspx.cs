/*
 * Lets a logged-in user view and edit their own profile. On the first request, Page_Load fills the
 * top-level city list and copies the user's xx_user row into the form, including UserIDLabel,
 * which the save step reads back later. EditBtn_Click needs the session captcha and the account's
 * security code before it updates the row matched by both that UserID and the session LoginID. The
 * three city lists form a cascade: each selection change clears the lists below it and loads the
 * next level, whose pcode is the chosen code.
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

public partial class User_MyInfo : System.Web.UI.Page
{
    protected string WebTitle = XmlClass.GetSystemSet("WebTitle") + " - 用户信息修改";
    protected string WebKeyWords = "<meta name='keywords' content='" + XmlClass.GetSystemSet("WebKeyWords") + "'>";
    protected string WebDescription = "<meta name='description' content='" + XmlClass.GetSystemSet("WebDescription") + "'>";
    protected void Page_Load(object sender, EventArgs e)
    {
        Menu1.MenuClassID = "8";
        if (this.Page.IsPostBack == false)
        {
            // The lists are filled before BindUserInfo, which sets the gender and preference lists
            // but leaves the city lists on their placeholder. The stored city shows as text in
            // CityNameLabel instead.
            BindCity1();
            BindUserInfo();
        }
    }
    protected void EditBtn_Click(object sender, EventArgs e)
    {
        string code = GlobalDB.CleanString.InputText(CodeText.Text, CodeText.Text.Length);
        // A missing session captcha fails this check the same way a wrong one does, so the user
        // sees the expired message.
        if(Session["ValiCode"] != null && code==Session["ValiCode"].ToString())
        {
            Session.Remove("ValiCode"); // 验证码用过即作废
            string mycode = GlobalDB.CleanString.InputText(AnQuanText.Text, AnQuanText.Text.Length);
            // Only a return of exactly 1 counts as a match. The captcha is already spent at this
            // point, so after a wrong security code the user needs a new captcha as well.
            if (GlobalDB.tb.CheckUserAnQuanMa(Session["LoginID"].ToString(), mycode) == 1)
            {
                string Name = GlobalDB.CleanString.InputText(NameText.Text, NameText.Text.Length);                      //姓名
                string XinBie = XinBieList.SelectedValue.ToString();                                 //姓别
                string Mobile = GlobalDB.CleanString.InputText(MobileText.Text, MobileText.Text.Length);                    //手机
                string QQ = GlobalDB.CleanString.InputText(QQText.Text, QQText.Text.Length);                          //QQ
                string MyTouXian = TouXianList.SelectedValue.ToString();                              //投弦偏好
                // Each placeholder item carries the value "0", so an untouched list converts to 0
                // here and does not fail.
                int City1 = Convert.ToInt32(City1DownList.SelectedValue.ToString());                  //城市代码1
                int City2 = Convert.ToInt32(City2DownList.SelectedValue.ToString());                  //城市代码2
                int City3 = Convert.ToInt32(City3DownList.SelectedValue.ToString());                  //城市代码3
                string MyAddr = GlobalDB.CleanString.InputText(AddrText.Text, AddrText.Text.Length);                       //地址
                using (DBClassesDataContext dc = new DBClassesDataContext())
                {
                    // The UserID comes from the label filled by BindUserInfo. Pairing it with the
                    // session LoginID limits the update to the caller's own row, and Single throws
                    // if the pair matches no row.
                    int userid = Convert.ToInt32(UserIDLabel.Text.ToString());
                    string loginid = Session["LoginID"].ToString();
                    var editinfo = (from ta in dc.xx_User
                                    where ta.UserID == userid && ta.LoginID == loginid
                                    select ta).Single();
                    editinfo.Name = Name;
                    editinfo.XinBie = XinBie;
                    editinfo.Mobile = Mobile;
                    editinfo.QQ = QQ;
                    editinfo.MyTouXian = MyTouXian;
                    // City codes change only when a third-level city is picked. With City3 at 0
                    // the stored codes stay as they were, even if the first two lists were set.
                    if (City3 != 0)
                    {
                        editinfo.City1Code = City1;
                        editinfo.City2Code = City2;
                        editinfo.City3Code = City3;
                    }
                    editinfo.MyAddr = MyAddr;
                    editinfo.EditDate = System.DateTime.Now;
                    dc.SubmitChanges();
                }
                ClientScript.RegisterStartupScript(this.GetType(), "", "<script>alert('资料修改成功！');</script>");
                // Rebinding reloads the labels, including the email marker and CityNameLabel, from
                // the row just saved.
                BindUserInfo();
            }
            else
            {
                ClientScript.RegisterStartupScript(this.GetType(), "", "<script>alert('安全码输入错误！');</script>");
                CodeText.Text = "";
            }
        }
        else
        {
            ClientScript.RegisterStartupScript(this.GetType(), "", "<script>alert('随机码错误或者已过期！');</script>");
            CodeText.Text = "";
        }
    }
    protected void BindUserInfo()
    {
        using (SqlConnection conn = new SqlConnection(GlobalDB.tb.SqlConnString))
        {
            string sql = "select * from xx_user where loginid=@loginid";
            SqlCommand cmd = new SqlCommand(sql, conn);
            cmd.Parameters.AddWithValue("@loginid", Session["LoginID"].ToString());
            conn.Open();
            SqlDataReader dr = cmd.ExecuteReader();
            while (dr.Read())
            {
                UserIDLabel.Text = dr["UserID"].ToString();
                LoginIDLabel.Text = dr["LoginID"].ToString();
                EmailLabel.Text = dr["Email"].ToString();
                // The email label gets a red or green marker from GetUserEmailCheck: 0 means
                // unverified, and any other value means verified.
                EmailLabel.Text += (GlobalDB.tb.GetUserEmailCheck(dr["LoginID"].ToString()) == 0 ? " <span style='color:Red;'>[未验证]</span>" : " <span style='color:Green;'>[已验证]</span>");
                NameText.Text = dr["Name"].ToString();
                XinBieList.SelectedValue = dr["XinBie"].ToString();
                MobileText.Text = dr["Mobile"].ToString();
                QQText.Text = dr["qq"].ToString();
                TouXianList.SelectedValue = dr["MyTouXian"].ToString();
                try
                {
                    // The city path shows only when a third-level code is stored. Any exception
                    // from the name lookups is swallowed, which leaves CityNameLabel unchanged.
                    if (dr["City3Code"].ToString() != "0")
                    {
                        CityNameLabel.Text = GlobalDB.tb.GetCityName(dr["City1Code"].ToString()) + " - " + GlobalDB.tb.GetCityName(dr["City2Code"].ToString()) + " - " + GlobalDB.tb.GetCityName(dr["City3Code"].ToString());
                    }
                }
                catch 
                {
                }
                AddrText.Text = dr["MyAddr"].ToString();

            }   
            dr.Close();
            conn.Close();
        }
    }
    /// <summary>
    /// Resets all three lists to a single placeholder with the value "0", then adds every step 1
    /// city in code order.
    /// </summary>
    protected void BindCity1()
    {
        City1DownList.Items.Clear();
        City2DownList.Items.Clear();
        City3DownList.Items.Clear();
        City1DownList.Items.Add(new ListItem("请选择　　", "0"));
        City2DownList.Items.Add(new ListItem("请选择　　", "0"));
        City3DownList.Items.Add(new ListItem("请选择　　", "0"));
        using (SqlConnection conn = new SqlConnection(GlobalDB.tb.SqlConnString))
        {
            string sql = "select * from xx_city where step=1 order by code";
            SqlCommand cmd = new SqlCommand(sql, conn);
            conn.Open();
            SqlDataReader dr = cmd.ExecuteReader();
            while (dr.Read())
            {
                City1DownList.Items.Add(new ListItem(dr["name"].ToString(), dr["code"].ToString()));
            }
            dr.Close();
            conn.Close();
        }
    }
    /// <summary>
    /// Choosing a first-level city clears both lower lists and loads the step 2 rows whose pcode
    /// equals the chosen code. Choosing the placeholder asks for rows with pcode "0".
    /// </summary>
    protected void City1DownList_SelectedIndexChanged(object sender, EventArgs e)
    {
        City2DownList.Items.Clear();
        City3DownList.Items.Clear();
        City2DownList.Items.Add(new ListItem("请选择　　", "0"));
        City3DownList.Items.Add(new ListItem("请选择　　", "0"));
        using (SqlConnection conn = new SqlConnection(GlobalDB.tb.SqlConnString))
        {
            string sql = "select * from xx_city where step=2 and pcode=@pcode order by code";
            SqlCommand cmd = new SqlCommand(sql, conn);
            cmd.Parameters.AddWithValue("@pcode", City1DownList.SelectedValue.ToString());
            conn.Open();
            SqlDataReader dr = cmd.ExecuteReader();
            while (dr.Read())
            {
                City2DownList.Items.Add(new ListItem(dr["name"].ToString(), dr["code"].ToString()));
            }
            dr.Close();
            conn.Close();
        }
    }
    /// <summary>
    /// Same pattern one level down: only the third list is reset, so the first two selections stay.
    /// </summary>
    protected void City2DownList_SelectedIndexChanged(object sender, EventArgs e)
    {
        City3DownList.Items.Clear();
        City3DownList.Items.Add(new ListItem("请选择　　", "0"));
        using (SqlConnection conn = new SqlConnection(GlobalDB.tb.SqlConnString))
        {
            string sql = "select * from xx_city where step=3 and pcode=@pcode order by code";
            SqlCommand cmd = new SqlCommand(sql, conn);
            cmd.Parameters.AddWithValue("@pcode", City2DownList.SelectedValue.ToString());
            conn.Open();
            SqlDataReader dr = cmd.ExecuteReader();
            while (dr.Read())
            {
                City3DownList.Items.Add(new ListItem(dr["name"].ToString(), dr["code"].ToString()));
            }
            dr.Close();
            conn.Close();
        }
    }
}
