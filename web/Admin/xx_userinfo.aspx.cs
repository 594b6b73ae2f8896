/*
 * Shows one user's account to an administrator and lets them adjust it. Page_Load takes the userid
 * request value, BindUserInfo fills the profile labels, and the grid binders then query login
 * history, tasks the user published, tasks they accepted and their log rows. All of those queries
 * are keyed by the login id read back from LoginIDLabel, so BindUserInfo has to run first. Each
 * adjust button parses an amount, writes a log entry through GlobalDB.tb, applies the change, then
 * re-reads the stored total into its label. The two reset links overwrite the password or security
 * code hash through a LINQ to SQL data context.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;
using System.Linq;

public partial class Admin_xx_userinfo : System.Web.UI.Page
{

    /// <summary>
    /// Data is bound only on the first request, so postbacks from the adjust buttons keep labels
    /// and grids from view state instead of querying again; the confirm handlers are attached on
    /// every request, and a false return from the browser dialog cancels the click.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!Page.IsPostBack)
        {
            // Request looks in the query string, form, cookies and server variables; if no userid
            // value exists it returns null and ToString throws before anything is bound.
            string UserID = Request["userid"].ToString();
            UserID = GlobalDB.CleanString.InputText(UserID, UserID.Length);
            // Order matters here: BindUserInfo sets LoginIDLabel, which the later calls decode and
            // use as their query key.
            BindUserInfo(UserID);
            BindLoginInfo();
            BindFaGridView();
            BindJieGridView();
            BindLogGridView();
            
            // The adjust panels start hidden; each More link opens one and its Add or Del button
            // closes it again.
            MoneyMorePanel.Visible = false;
            FBDMorePanel.Visible = false;
            JiFenMorePanel.Visible = false;
        }
        PassNowLink.Attributes.Add("onclick", "return confirm('确定要重置用户密码?');");
        AnQuanPassNowLink.Attributes.Add("onclick", "return confirm('确定要重置用户安全码?');");
    }
    protected void BindUserInfo(string UserID)
    {
        using (SqlConnection myConnection = new SqlConnection(GlobalDB.tb.SqlConnString))
        {
            // If no row matches, the loop body never runs and every label keeps its previous text;
            // if several rows matched, the last one read would win.
            string strExec = "select * from xx_user where userid=@userid";
            SqlCommand myCommand = new SqlCommand(strExec, myConnection);
            myCommand.Parameters.AddWithValue("@userid", UserID);
            myConnection.Open();
            SqlDataReader myDataReader = myCommand.ExecuteReader();
            while (myDataReader.Read())
            {
                // Label renders Text as raw HTML, so free-text fields are HTML-encoded while the
                // numeric and date fields are written as they are.
                UserIDLabel.Text = HttpUtility.HtmlEncode(myDataReader["UserID"].ToString());
                LoginIDLabel.Text = HttpUtility.HtmlEncode(myDataReader["LoginID"].ToString());
                MoneyLabel.Text = myDataReader["Money"].ToString();
                FBDLabel.Text = myDataReader["FBD"].ToString();
                JiFenLabel.Text = myDataReader["JiFen"].ToString();

                NameLabel.Text = HttpUtility.HtmlEncode(myDataReader["Name"].ToString());
                XinBieLabel.Text = HttpUtility.HtmlEncode(myDataReader["XinBie"].ToString());
                QQLabel.Text = HttpUtility.HtmlEncode(myDataReader["QQ"].ToString());
                EmailLabel.Text = HttpUtility.HtmlEncode(myDataReader["Email"].ToString());
                MobileLabel.Text = HttpUtility.HtmlEncode(myDataReader["Mobile"].ToString());
                LoginNumLabel.Text = myDataReader["LoginNum"].ToString();
                // The address appears only when the third city code is set; each of the three
                // codes is turned into a name by GetCityName and the parts are joined with spaces,
                // e.g. codes X, Y, Z and MyAddr "No. 5" give "nameX nameY nameZ No. 5", encoded as
                // a whole.
                if (myDataReader["City3Code"].ToString() != "")
                {
                    AddrLabel.Text = HttpUtility.HtmlEncode(GlobalDB.tb.GetCityName(myDataReader["City1Code"].ToString()) + " " + GlobalDB.tb.GetCityName(myDataReader["City2Code"].ToString()) + " " + GlobalDB.tb.GetCityName(myDataReader["City3Code"].ToString()) + " " + myDataReader["MyAddr"].ToString());
                }
                // The value is attribute-encoded because it sits inside a quoted src; a MyTouXian
                // of 3 yields the image path /images/touxian/3.jpg.
                TouXianLabel.Text = "<img src='/images/touxian/" + HttpUtility.HtmlAttributeEncode(myDataReader["MyTouXian"].ToString()) + ".jpg' style='width:50px;hight:50px;' />";
                InDateLabel.Text = myDataReader["InDate"].ToString();
                EditDateLabel.Text = myDataReader["EditDate"].ToString();
            }
            myDataReader.Close();
            myConnection.Close();
        }
    }
    protected void BindLoginInfo()
    {
        using (SqlConnection myConnection = new SqlConnection(GlobalDB.tb.SqlConnString))
        {
            string strExec = "select *,'' as CityName from xx_userlogininfo where loginid=@loginid order by lastlogindatetime desc";
            SqlDataAdapter myAdapter = new SqlDataAdapter(strExec, myConnection);
            // LoginIDLabel holds the encoded login id, so HtmlDecode restores the stored value; a
            // login id a&b is shown as a&amp;b and decoded back to a&b before it is sent as the
            // parameter.
            myAdapter.SelectCommand.Parameters.AddWithValue("@loginid", HttpUtility.HtmlDecode(LoginIDLabel.Text));
            myConnection.Open();
            DataSet myds = new DataSet();
            myAdapter.Fill(myds);
            LoginInfoGridView.DataSource = myds;
            LoginInfoGridView.DataBind();
            myConnection.Close();
        }
    }
    protected void BindFaGridView()
    {
        using (SqlConnection myConnection = new SqlConnection(GlobalDB.tb.SqlConnString))
        {
            // The two empty columns are placeholders that the loop below fills with display markup
            // before the grid binds to the DataSet.
            string strExec = "select *,'' as StateText,'' as VisibleText from xx_renwulist where loginid=@loginid order by fabudate desc";
            SqlDataAdapter myAdapter = new SqlDataAdapter(strExec, myConnection);
            myAdapter.SelectCommand.Parameters.AddWithValue("@loginid", HttpUtility.HtmlDecode(LoginIDLabel.Text));
            myConnection.Open();
            DataSet myds = new DataSet();
            myAdapter.Fill(myds);

            if (myds.Tables.Count > 0)
            {
                for (int i = 0; i < myds.Tables[0].Rows.Count; i++)
                {
                    // BeginEdit and EndEdit bracket each row's changes so they are applied as one
                    // edit.
                    myds.Tables[0].Rows[i].BeginEdit();

                    // Any Visible value other than 1, including the empty string a database null
                    // turns into, marks the task as cancelled in red.
                    myds.Tables[0].Rows[i]["VisibleText"] = myds.Tables[0].Rows[i]["Visible"].ToString() != "1" ? "<span style='color:red;'>已取消</span>" : "";
                    // Only the three known type strings are wrapped in colored spans; any other
                    // type value is shown unchanged.
                    switch (myds.Tables[0].Rows[i]["RenWuType"].ToString())
                    {
                        case "淘宝任务":
                            myds.Tables[0].Rows[i]["RenWuType"] = "<span style='color:red'>淘宝任务</span>";
                            break;
                        case "淘宝来路":
                            myds.Tables[0].Rows[i]["RenWuType"] = "<span style='color:red'>淘宝</span><span style='color:#C43FB6'>来路</span>";
                            break;
                        case "拍拍任务":
                            myds.Tables[0].Rows[i]["RenWuType"] = "<span style='color:green'>拍拍任务</span>";
                            break;
                    }

                    // State 0 means waiting for someone to accept, 4 means finished with a good
                    // rating, and every other value, including empty, is shown as accepted and in
                    // progress.
                    switch (myds.Tables[0].Rows[i]["RenWuState"].ToString())
                    {
                        case "0":
                            //未接手
                            myds.Tables[0].Rows[i]["StateText"] = "<span style='color:blue;'>等待任务接手中</span>";
                            break;
                        case "4":
                            myds.Tables[0].Rows[i]["StateText"] = "<span style='color:#000;'>已完结，获得好评</span>";
                            break;
                        default:
                            //已接手
                            myds.Tables[0].Rows[i]["StateText"] = "<span style='color:red;'>已接手,任务进行中...</span>";
                            break;
                    }

                    myds.Tables[0].Rows[i].EndEdit();
                }
            }
            FaGridView.DataSource = myds;
            FaGridView.DataBind();

            myConnection.Close();
        }

        // NoFaLabel is shown only when the grid rendered no rows.
        NoFaLabel.Visible = FaGridView.Rows.Count > 0 ? false : true;

    }
    protected void BindJieGridView()
    {
        using (SqlConnection myConnection = new SqlConnection(GlobalDB.tb.SqlConnString))
        {
            // Same formatting as BindFaGridView, but selects tasks whose jieloginid is this user,
            // ordered by jiedate descending.
            string strExec = "select *,'' as StateText,'' as VisibleText from xx_renwulist where jieloginid=@loginid order by jiedate desc";
            SqlDataAdapter myAdapter = new SqlDataAdapter(strExec, myConnection);
            myAdapter.SelectCommand.Parameters.AddWithValue("@loginid", HttpUtility.HtmlDecode(LoginIDLabel.Text));
            myConnection.Open();
            DataSet myds = new DataSet();
            myAdapter.Fill(myds);

            if (myds.Tables.Count > 0)
            {
                for (int i = 0; i < myds.Tables[0].Rows.Count; i++)
                {
                    myds.Tables[0].Rows[i].BeginEdit();

                    myds.Tables[0].Rows[i]["VisibleText"] = myds.Tables[0].Rows[i]["Visible"].ToString() != "1" ? "<span style='color:red;'>已取消</span>" : "";
                    switch (myds.Tables[0].Rows[i]["RenWuType"].ToString())
                    {
                        case "淘宝任务":
                            myds.Tables[0].Rows[i]["RenWuType"] = "<span style='color:red'>淘宝任务</span>";
                            break;
                        case "淘宝来路":
                            myds.Tables[0].Rows[i]["RenWuType"] = "<span style='color:red'>淘宝</span><span style='color:#C43FB6'>来路</span>";
                            break;
                        case "拍拍任务":
                            myds.Tables[0].Rows[i]["RenWuType"] = "<span style='color:green'>拍拍任务</span>";
                            break;
                    }

                    switch (myds.Tables[0].Rows[i]["RenWuState"].ToString())
                    {
                        case "0":
                            //未接手
                            myds.Tables[0].Rows[i]["StateText"] = "<span style='color:blue;'>等待任务接手中</span>";
                            break;
                        case "4":
                            myds.Tables[0].Rows[i]["StateText"] = "<span style='color:#000;'>已完结，获得好评</span>";
                            break;
                        default:
                            //已接手
                            myds.Tables[0].Rows[i]["StateText"] = "<span style='color:red;'>已接手,任务进行中...</span>";
                            break;
                    }

                    myds.Tables[0].Rows[i].EndEdit();
                }
            }
            JieGridView.DataSource = myds;
            JieGridView.DataBind();

            myConnection.Close();
        }

        // NoJieLabel is shown only when JieGridView rendered no rows.
        NoJieLabel.Visible = JieGridView.Rows.Count > 0 ? false : true;

    }
    protected void BindLogGridView()
    {
        using (SqlConnection myConnection = new SqlConnection(GlobalDB.tb.SqlConnString))
        {
            // MoneyInfo, FBDInfo and JiFenInfo start empty and receive a signed, red bold summary
            // of each change below.
            string strExec = "select *,'' as MoneyInfo,'' as FBDInfo,'' as JiFenInfo from xx_log where loginid=@loginid order by indate desc";
            SqlDataAdapter myAdapter = new SqlDataAdapter(strExec, myConnection);
            myAdapter.SelectCommand.Parameters.AddWithValue("@loginid", HttpUtility.HtmlDecode(LoginIDLabel.Text));
            myConnection.Open();
            DataSet myds = new DataSet();
            myAdapter.Fill(myds);

            if (myds.Tables.Count > 0)
            {
                for (int i = 0; i < myds.Tables[0].Rows.Count; i++)
                {
                    myds.Tables[0].Rows[i].BeginEdit();
                    // A database null becomes an empty string here, and Convert.ToDecimal of an
                    // empty string throws FormatException, so every amount column has to hold a
                    // number.
                    decimal MoneyAdd = Convert.ToDecimal(myds.Tables[0].Rows[i]["MoneyAdd"].ToString());
                    decimal MoneyDel = Convert.ToDecimal(myds.Tables[0].Rows[i]["MoneyDel"].ToString());
                    // Text is set only for a one-sided change: MoneyAdd 5 with MoneyDel 0 gives "+
                    // 5", MoneyAdd 0 with MoneyDel 2 gives "- 2", and both zero or both positive
                    // leave the column empty.
                    if (MoneyAdd > 0 && MoneyDel == 0)
                    {
                        myds.Tables[0].Rows[i]["MoneyInfo"] = "<b style='color:red;'>+ " + MoneyAdd.ToString() + "</b>";
                    }
                    if (MoneyAdd == 0 && MoneyDel > 0)
                    {
                        myds.Tables[0].Rows[i]["MoneyInfo"] = "<b style='color:red;'>- " + MoneyDel.ToString() + "</b>";
                    }
                    //fbd
                    decimal FBDAdd = Convert.ToDecimal(myds.Tables[0].Rows[i]["FBDAdd"].ToString());
                    decimal FBDDel = Convert.ToDecimal(myds.Tables[0].Rows[i]["FBDDel"].ToString());
                    if (FBDAdd > 0 && FBDDel == 0)
                    {
                        myds.Tables[0].Rows[i]["FBDInfo"] = "<b style='color:red;'>+ " + FBDAdd.ToString() + "</b>";
                    }
                    if (FBDAdd == 0 && FBDDel > 0)
                    {
                        myds.Tables[0].Rows[i]["FBDInfo"] = "<b style='color:red;'>- " + FBDDel.ToString() + "</b>";
                    }
                    //jifen
                    int JiFenAdd = Convert.ToInt32(myds.Tables[0].Rows[i]["JiFenAdd"].ToString());
                    // Points follow the same one-sided rule as money and FBD, but are parsed as
                    // whole numbers.
                    int JiFenDel = Convert.ToInt32(myds.Tables[0].Rows[i]["JiFenDel"].ToString());
                    if (JiFenAdd > 0 && JiFenDel == 0)
                    {
                        myds.Tables[0].Rows[i]["JiFenInfo"] = "<b style='color:red;'>+ " + JiFenAdd.ToString() + "</b>";
                    }
                    if (JiFenAdd == 0 && JiFenDel > 0)
                    {
                        myds.Tables[0].Rows[i]["JiFenInfo"] = "<b style='color:red;'>- " + JiFenDel.ToString() + "</b>";
                    }
                    myds.Tables[0].Rows[i].EndEdit();
                }
            }
            LogGridView.DataSource = myds;
            LogGridView.DataBind();

            myConnection.Close();
        }

        NoJieLabel.Visible = JieGridView.Rows.Count > 0 ? false : true;

    }
    /// <summary>
    /// Each More link shows its panel and hides itself; the matching Add and Del buttons restore
    /// both.
    /// </summary>
    protected void MoneyMore1Link_Click(object sender, EventArgs e)
    {
        MoneyMorePanel.Visible = true;
        MoneyMore1Link.Visible = false;
    }
    protected void FBDMore1Link_Click(object sender, EventArgs e)
    {
        FBDMorePanel.Visible = true;
        FBDMore1Link.Visible = false;
    }
    protected void JiFenMore1Link_Click(object sender, EventArgs e)
    {
        JiFenMorePanel.Visible = true;
        JiFenMore1Link.Visible = false;
    }
    /// <summary>
    /// The amount is parsed before anything is written, so empty or non-numeric input throws
    /// FormatException and neither the log nor the balance changes.
    /// </summary>
    protected void AddMoneyBtn_Click(object sender, EventArgs e)
    {
        decimal Money = Convert.ToDecimal(GlobalDB.CleanString.InputText(MoneyText.Text, MoneyText.Text.Length));
        string MemoInfo = GlobalDB.CleanString.InputText(MoneyBzText.Text, MoneyBzText.Text.Length);
        string LoginID = HttpUtility.HtmlDecode(LoginIDLabel.Text.ToString());
        // The memo records the amount with the admin's note in brackets, e.g. 10.5 and note refund
        // become 管理员存入10.5元[refund].
        string MyMemo = "管理员存入" + Money.ToString() + "元[" + MemoInfo + "]";
        //记录日志
        GlobalDB.tb.WriteLog(LoginID, 0, "admin", MyMemo, Money, 0, 0, 0, 0, 0);
        //更新金额
        GlobalDB.tb.WriteUserMoney(LoginID, Money, 0);

        // The label is refreshed from the database rather than computed from its old text, so it
        // shows whatever total WriteUserMoney stored.
        MoneyLabel.Text = GlobalDB.tb.GetUserMoney(LoginID).ToString();
        MoneyMorePanel.Visible = false;
        MoneyMore1Link.Visible = true;
    }
    /// <summary>
    /// Mirrors AddMoneyBtn_Click, but the amount goes in the sixth WriteLog argument instead of the
    /// fifth and as WriteUserMoney's third argument rather than its second.
    /// </summary>
    protected void DelMoneyBtn_Click(object sender, EventArgs e)
    {
        decimal Money = Convert.ToDecimal(GlobalDB.CleanString.InputText(MoneyText.Text, MoneyText.Text.Length));
        string MemoInfo = GlobalDB.CleanString.InputText(MoneyBzText.Text, MoneyBzText.Text.Length);
        string LoginID = HttpUtility.HtmlDecode(LoginIDLabel.Text.ToString());
        string MyMemo = "管理员扣除" + Money.ToString() + "元[" + MemoInfo + "]";
        //记录日志
        GlobalDB.tb.WriteLog(LoginID, 0, "admin", MyMemo, 0, Money, 0, 0, 0, 0);
        //更新金额
        GlobalDB.tb.WriteUserMoney(LoginID, 0, Money);

        MoneyLabel.Text = GlobalDB.tb.GetUserMoney(LoginID).ToString();
        MoneyMorePanel.Visible = false;
        MoneyMore1Link.Visible = true;

    }
    /// <summary>
    /// Follows the money pattern: the amount is passed as WriteLog's seventh argument and
    /// WriteUserFBD's second.
    /// </summary>
    protected void AddFBDBtn_Click(object sender, EventArgs e)
    {
        decimal FBD = Convert.ToDecimal(GlobalDB.CleanString.InputText(FBDText.Text, FBDText.Text.Length));
        string MemoInfo = GlobalDB.CleanString.InputText(FBDBzText.Text, FBDBzText.Text.Length);
        string LoginID = HttpUtility.HtmlDecode(LoginIDLabel.Text.ToString());
        string MyMemo = "管理员新增" + FBD.ToString() + "个发布点[" + MemoInfo + "]";
        //记录日志
        GlobalDB.tb.WriteLog(LoginID, 0, "admin", MyMemo, 0, 0, FBD, 0, 0, 0);
        //更新发布点
        GlobalDB.tb.WriteUserFBD(LoginID, FBD, 0);

        FBDLabel.Text = GlobalDB.tb.GetUserFBD(LoginID).ToString();
        FBDMorePanel.Visible = false;
        FBDMore1Link.Visible = true;
    }
    /// <summary>
    /// The deduction passes the amount as WriteLog's eighth argument and WriteUserFBD's third.
    /// </summary>
    protected void DelFBDBtn_Click(object sender, EventArgs e)
    {
        decimal FBD = Convert.ToDecimal(GlobalDB.CleanString.InputText(FBDText.Text, FBDText.Text.Length));
        string MemoInfo = GlobalDB.CleanString.InputText(FBDBzText.Text, FBDBzText.Text.Length);
        string LoginID = HttpUtility.HtmlDecode(LoginIDLabel.Text.ToString());
        string MyMemo = "管理员扣除" + FBD.ToString() + "个发布点[" + MemoInfo + "]";
        //记录日志
        GlobalDB.tb.WriteLog(LoginID, 0, "admin", MyMemo, 0, 0, 0, FBD, 0, 0);
        //更新发布点
        GlobalDB.tb.WriteUserFBD(LoginID, 0, FBD);

        FBDLabel.Text = GlobalDB.tb.GetUserFBD(LoginID).ToString();
        FBDMorePanel.Visible = false;
        FBDMore1Link.Visible = true;
    }
    /// <summary>
    /// Points are parsed with Convert.ToInt32, so a value such as 1.5 throws FormatException and
    /// nothing is written; the amount goes in WriteLog's ninth argument.
    /// </summary>
    protected void AddJiFenBtn_Click(object sender, EventArgs e)
    {
        int JiFen = Convert.ToInt32(GlobalDB.CleanString.InputText(JiFenText.Text, JiFenText.Text.Length));
        string MemoInfo = GlobalDB.CleanString.InputText(JiFenBzText.Text, JiFenBzText.Text.Length);
        string LoginID = HttpUtility.HtmlDecode(LoginIDLabel.Text.ToString());
        string MyMemo = "管理员新增" + JiFen.ToString() + "个积分[" + MemoInfo + "]";
        //记录日志
        GlobalDB.tb.WriteLog(LoginID, 0, "admin", MyMemo, 0, 0, 0, 0, JiFen, 0);
        //更新积分
        GlobalDB.tb.WriteUserJiFen(LoginID, JiFen, 0);

        JiFenLabel.Text = GlobalDB.tb.GetUserJiFen(LoginID).ToString();
        JiFenMorePanel.Visible = false;
        JiFenMore1Link.Visible = true;
    }
    /// <summary>
    /// The points deduction uses WriteLog's tenth argument and WriteUserJiFen's third.
    /// </summary>
    protected void DelJiFenBtn_Click(object sender, EventArgs e)
    {
        int JiFen = Convert.ToInt32(GlobalDB.CleanString.InputText(JiFenText.Text, JiFenText.Text.Length));
        string MemoInfo = GlobalDB.CleanString.InputText(JiFenBzText.Text, JiFenBzText.Text.Length);
        string LoginID = HttpUtility.HtmlDecode(LoginIDLabel.Text.ToString());
        string MyMemo = "管理员扣除" + JiFen.ToString() + "个积分[" + MemoInfo + "]";
        //记录日志
        GlobalDB.tb.WriteLog(LoginID, 0, "admin", MyMemo, 0, 0, 0, 0, 0, JiFen);
        //更新积分
        GlobalDB.tb.WriteUserJiFen(LoginID, 0, JiFen);

        JiFenLabel.Text = GlobalDB.tb.GetUserJiFen(LoginID).ToString();
        JiFenMorePanel.Visible = false;
        JiFenMore1Link.Visible = true;
    }
    /// <summary>
    /// Sets the stored password to the Get_MD5 result of the fixed string 000000. Single throws
    /// InvalidOperationException when no user, or more than one, has this login id, so nothing is
    /// saved in that case; otherwise SubmitChanges writes the changed field back.
    /// </summary>
    protected void PassNowLink_Click(object sender, EventArgs e)
    {
        string NewPass = GlobalDB.tb.Get_MD5("000000");
        string loginid = HttpUtility.HtmlDecode(LoginIDLabel.Text.ToString());
        using (DBClassesDataContext mydata = new DBClassesDataContext())
        {
            var MyUser = mydata.xx_User.Single(p => p.LoginID == loginid);

            MyUser.UserPass = NewPass;
            mydata.SubmitChanges();
        }

        // The alert runs when the returned page loads in the browser.
        ClientScript.RegisterStartupScript(this.GetType(), "", "<script>alert('重置密码成功！');</script>");
    }
    /// <summary>
    /// Same as PassNowLink_Click but changes AnQuanPass, leaving the login password as it was.
    /// </summary>
    protected void AnQuanPassNowLink_Click(object sender, EventArgs e)
    {
        string NewPass = GlobalDB.tb.Get_MD5("000000");
        string loginid = HttpUtility.HtmlDecode(LoginIDLabel.Text.ToString());
        using (DBClassesDataContext mydata = new DBClassesDataContext())
        {
            var MyUser = mydata.xx_User.Single(p => p.LoginID == loginid);

            MyUser.AnQuanPass = NewPass;
            mydata.SubmitChanges();
        }

        ClientScript.RegisterStartupScript(this.GetType(), "", "<script>alert('重置安全码成功！');</script>");
    }
}
