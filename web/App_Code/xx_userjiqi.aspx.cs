/*
 * Lists demo member accounts (rows with demo=1) one page at a time and lets staff create new ones.
 * On first load the demo count goes into the pager's RecordCount and the count label, and then
 * BindData fills the grid with the rows for the pager's current page. Each page change and each
 * successful add calls BindData again. A new account gets a random points value and Demo=1, so the
 * list query picks it up. It can also get a VIP row keyed by the same login ID.
 */
using System;
using System.Data;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using Wuqi.Webdiyer;

public class Admin_xx_userjiqi : System.Web.UI.Page
{
    protected Admin_YanZen YanZen1;
    protected ScriptManager ScriptManager1;
    protected TextBox LoginIDText;
    protected CheckBox VIPCheck;
    protected Button AddBtn;
    protected Button PiDelBtn;
    protected Label CountLabel;
    protected GridView GridView1;
    protected Label NoDataLabel;
    protected AspNetPager AspNetPager1;
    protected HtmlForm form1;

    /// <summary>
    /// Queries run only on the first GET; on postbacks the grid and pager keep their state and the
    /// event handlers rebind them.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!this.Page.IsPostBack)
        {
            using (SqlConnection SqlConn = new SqlConnection(GlobalDB.tb.SqlConnString))
            {
                string strSql = "select count(*) from xx_user where demo=1";
                SqlCommand Cmd = new SqlCommand(strSql, SqlConn);
                SqlConn.Open();
                // The total lets the pager work out how many pages to offer, e.g. 45 rows at a
                // PageSize of 20 gives 3 pages.
                this.AspNetPager1.RecordCount = (int)Cmd.ExecuteScalar();
                SqlConn.Close();
            }
            BindData();
            this.CountLabel.Text = GlobalDB.tb.GetSqlCount("select count(*) as num from xx_user where demo=1").ToString();
        }
    }
    /// <summary>
    /// Fills the grid with one page of demo users, newest first, using the pager's PageSize and
    /// 1-based CurrentPageIndex.
    /// </summary>
    protected void BindData()
    {
        using (SqlConnection SqlConn = new SqlConnection(GlobalDB.tb.SqlConnString))
        {
            string strSql = "select * from xx_user where demo=1 order by indate desc";
            SqlCommand sqlComm = new SqlCommand(strSql, SqlConn);
            SqlDataAdapter sqlAdap = new SqlDataAdapter(sqlComm);
            DataSet sqlDs = new DataSet();
            // Fill skips PageSize*(CurrentPageIndex-1) rows and keeps the next PageSize rows in a
            // table named news; e.g. PageSize 20 on page 3 skips 40 and keeps rows 41 to 60, or
            // fewer on the last page.
            sqlAdap.Fill(sqlDs, this.AspNetPager1.PageSize * (this.AspNetPager1.CurrentPageIndex - 1), this.AspNetPager1.PageSize, "news");

            if (sqlDs.Tables.Count > 0)
            {
                for (int i = 0; i < sqlDs.Tables[0].Rows.Count; i++)
                {
                    sqlDs.Tables[0].Rows[i].BeginEdit();
                    sqlDs.Tables[0].Rows[i].EndEdit();
                }
            }

            this.GridView1.DataSource = sqlDs.Tables["news"];
            // Each grid row carries its UserID as the data key.
            this.GridView1.DataKeyNames = new string[] { "UserID" };
            this.GridView1.DataBind();
            SqlConn.Close();
        }
        // This is read after DataBind, so the label shows whenever the current page came back
        // empty, including when there are no demo users at all.
        this.NoDataLabel.Visible = (this.GridView1.Rows.Count == 0);
    }
    protected void AspNetPager1_PageChanging(object src, PageChangingEventArgs e)
    {
        // The new index must be stored before BindData, which reads CurrentPageIndex to choose the
        // rows.
        this.AspNetPager1.CurrentPageIndex = e.NewPageIndex;
        BindData();
    }
    protected void AddBtn_Click(object sender, EventArgs e)
    {
        // The ID is cleaned, trimmed and lower-cased before both checks below, so "AbcDef " and
        // "abcdef" count as the same account.
        string LoginID = GlobalDB.CleanString.InputText(this.LoginIDText.Text, this.LoginIDText.Text.Length).Trim().ToLower();
        Random ran = new Random();
        // Next(100, 5000) yields 100 to 4999; e.g. 2345 becomes the new account's JiFen.
        int jf = ran.Next(100, 5000);

        // A shorter ID shows an alert and leaves the typed text in the box.
        if (LoginID.Length >= 6)
        {
            // A result of 0 from CheckLoginID is treated as "ID is free"; any other value shows
            // the duplicate alert and clears the box.
            if (GlobalDB.tb.CheckLoginID(LoginID) == 0)
            {
                //插入用户数据
                using (DBClassesDataContext db = new DBClassesDataContext())
                {
                    xx_User newInfo = new xx_User();
                    newInfo.LoginID = LoginID;
                    newInfo.UserPass = "";
                    newInfo.AnQuanPass = "";
                    newInfo.Money = 0;
                    newInfo.FBD = 0;
                    newInfo.JiFen = jf;
                    newInfo.Name = "";
                    newInfo.XinBie = "男士";
                    newInfo.QQ = "";
                    newInfo.Email = "";
                    newInfo.EmailCheck = 1;                   
                    newInfo.Mobile = "";
                    newInfo.LoginNum = 0;
                    newInfo.MyTouXian = "tou02";
                    newInfo.InDate = DateTime.Now;
                    newInfo.EditDate = DateTime.Now;
                    // Demo=1 is what makes the account match this page's count and list queries.
                    newInfo.Demo = 1;
                    db.xx_User.InsertOnSubmit(newInfo);
                    db.SubmitChanges();
                }

                //插入VIP数据
                if (this.VIPCheck.Checked == true)
                {
                    DateTime StateDate = Convert.ToDateTime("2010-01-01");
                    DateTime EndDate = Convert.ToDateTime("2099-01-01");
                    // The VIP row is written in its own context after the user row has already
                    // been committed, so a failure here leaves the user in place without VIP.
                    using (DBClassesDataContext db = new DBClassesDataContext())
                    {
                        xx_UserVIP newInfo = new xx_UserVIP();
                        newInfo.LoginID = LoginID;
                        newInfo.StateDate = StateDate;
                        newInfo.EndDate = EndDate;
                        db.xx_UserVIP.InsertOnSubmit(newInfo);
                        db.SubmitChanges();
                    }
                }

                //自动更新记录数
                using (SqlConnection SqlConn = new SqlConnection(GlobalDB.tb.SqlConnString))
                {
                    // Recounted because the add changed the total; without this the pager would
                    // keep the old page count.
                    string strSql = "select count(*) from xx_user where demo=1";
                    SqlCommand Cmd = new SqlCommand(strSql, SqlConn);
                    SqlConn.Open();
                    this.AspNetPager1.RecordCount = (int)Cmd.ExecuteScalar();
                    SqlConn.Close();
                }
                this.CountLabel.Text = this.AspNetPager1.RecordCount.ToString();
                //刷新数据
                BindData();
                this.LoginIDText.Text = "";
            }
            else
            {
                Page.ClientScript.RegisterStartupScript(this.GetType(), "", "<script>alert('账号已存在请更换！');</script>");
                this.LoginIDText.Text = "";
            }
        }
        else
        {
            Page.ClientScript.RegisterStartupScript(this.GetType(), "", "<script>alert('帐户名必须为6-20的英文数字或中文组成！');</script>");
        }

    }
    protected void PiDelBtn_Click(object sender, EventArgs e)
    {
        //删除勾选的机器人会员
        using (DBClassesDataContext db = new DBClassesDataContext())
        {
            foreach (GridViewRow row in this.GridView1.Rows)
            {
                int UserID = (int)this.GridView1.DataKeys[row.RowIndex].Value;
                if (((CheckBox)row.FindControl("DelCheck")).Checked)
                {
                    xx_User robot = db.xx_User.Single(p => p.UserID == UserID);
                    db.xx_UserVIP.DeleteAllOnSubmit(db.xx_UserVIP.Where(p => p.LoginID == robot.LoginID));
                    db.xx_User.DeleteOnSubmit(robot);
                }
            }
            db.SubmitChanges();
        }
        this.AspNetPager1.RecordCount = GlobalDB.tb.GetSqlCount("select count(*) as num from xx_user where demo=1");
        this.CountLabel.Text = this.AspNetPager1.RecordCount.ToString();
        BindData();
    }
}
