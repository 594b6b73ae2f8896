/*
 * Lets the signed-in user add other accounts to a personal block list, and view or delete its
 * entries. AddBtn_Click checks in a fixed order: not self, security code, target exists, not
 * already listed. It inserts through the LINQ to SQL context only when all four pass, and each
 * failure shows one error label and hides the rest. Two image buttons swap the visible panel. Only
 * the list view queries the database, through BindMyBlack, which RowDeleting also calls after a
 * delete.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.Linq.Mapping;
using System.Data.Linq;
using System.Data.SqlClient;

public partial class User_MyBlackList : System.Web.UI.Page
{
    protected string WebTitle = XmlClass.GetSystemSet("WebTitle") + " - 黑名单管理";
    protected string WebKeyWords = "<meta name='keywords' content='" + XmlClass.GetSystemSet("WebKeyWords") + "'>";
    protected string WebDescription = "<meta name='description' content='" + XmlClass.GetSystemSet("WebDescription") + "'>";

    protected void Page_Load(object sender, EventArgs e)
    {
        Menu1.MenuClassID = "8";
        if (!this.Page.IsPostBack)
        {
            // The error labels start hidden on the first request; after that, only the click
            // handlers decide their visibility.
            Error1Label.Visible = false;
            Error2Label.Visible = false;
        }
    }
    protected void AddBtn_Click(object sender, EventArgs e)
    {
        string s_loginid = Session["LoginID"].ToString();
        string t_loginid = GlobalDB.CleanString.InputText(BlackLoginIDText.Text, BlackLoginIDText.Text.Length);
        int i_jierenwu=0;
        if (JieRenWuCheck.Checked == true) { i_jierenwu=1; }
        string t_yuanyin = GlobalDB.CleanString.InputText(YuanYinText.Text, YuanYinText.Text.Length);
        string t_anquanpass = GlobalDB.CleanString.InputText(AnQuanPassText.Text, AnQuanPassText.Text.Length);

        // Ordinal, case-sensitive comparison with the session ID. Equal IDs skip every lookup and
        // show the self-add error.
        if (s_loginid != t_loginid)
        {
            // CheckUserAnQuanMa, and CheckLoginID below, count as passing only when they return 1;
            // any other value takes the matching else branch.
            int i_anquanrs = GlobalDB.tb.CheckUserAnQuanMa(s_loginid, t_anquanpass);
            if (i_anquanrs == 1)
            {
                int i_userrs = GlobalDB.tb.CheckLoginID(t_loginid);
                if (i_userrs == 1)
                {
                    // Both IDs have their quotes doubled because they are pasted into the SQL. Any
                    // existing row for this pair makes the count non-zero and shows the duplicate
                    // error.
                    int i_blackrs = GlobalDB.tb.GetSqlCount("select count(*) as num from xx_userblack where loginid='" + s_loginid.Replace("'", "''") + "' and blackloginid='" + t_loginid.Replace("'", "''") + "'");
                    if (i_blackrs == 0)
                    {
                        using (DBClassesDataContext db = new DBClassesDataContext())
                        {
                            xx_UserBlack myUserBlack = new xx_UserBlack();
                            myUserBlack.LoginID = s_loginid;
                            myUserBlack.BlackLoginID = t_loginid;
                            // Stores the checkbox state as 1 or 0.
                            myUserBlack.JieRenWu = i_jierenwu;
                            myUserBlack.YuanYin = t_yuanyin;
                            myUserBlack.InDate = DateTime.Now;
                            db.xx_UserBlack.InsertOnSubmit(myUserBlack);
                            // The insert is committed before the success message is built, so an
                            // exception from SubmitChanges leaves the handler without showing a
                            // message.
                            db.SubmitChanges();
                        }

                        AddBlackLabel.Visible = true;
                        // Reads the text box before the next line clears it; the form is then
                        // reset for another entry.
                        AddBlackLabel.Text = "添加用户" + BlackLoginIDText.Text.ToString() + "到黑名单成功！";
                        BlackLoginIDText.Text = "";
                        JieRenWuCheck.Checked = false;
                        YuanYinText.Text = "";
                        Error1Label.Visible = false; Error2Label.Visible = false;
                    }
                    else
                    {
                        Error1Label.Text = "此用户已存在黑名单中！"; Error1Label.Visible = true;
                        Error2Label.Visible = false; AddBlackLabel.Visible = false;

                    }
                }
                else
                { Error1Label.Visible = true; Error1Label.Text = "要屏蔽的用户名错误请重新输入！"; BlackLoginIDText.Text = ""; Error2Label.Visible = false; AddBlackLabel.Visible = false; }
            }
            else
            { Error1Label.Visible = false; Error2Label.Text = "安全码错误！"; Error2Label.Visible = true; AddBlackLabel.Visible = false; }
        }
        else
        { Error1Label.Visible = true; Error1Label.Text = "不能添加自己啊兄弟！"; BlackLoginIDText.Text = ""; Error2Label.Visible = false; AddBlackLabel.Visible = false; }

    }
    protected void BindMyBlack()
    {
        string MyLoginID = Session["LoginID"].ToString();

        using (SqlConnection myCon = new SqlConnection(GlobalDB.tb.SqlConnString))
        {
            // The current user's entries, oldest first by indate.
            string strSelectCmd = "select * from xx_userblack where loginid=@LoginID order by indate";
            SqlDataAdapter myCmd = new SqlDataAdapter(strSelectCmd, myCon);
            myCmd.SelectCommand.Parameters.AddWithValue("@LoginID", MyLoginID);
            myCon.Open(); DataSet ds = new DataSet();
            myCmd.Fill(ds);
            // DataKeyNames is set to BlackID on each bind so RowDeleting can get the key of the
            // clicked row.
            MyBlackGridView.DataSource = ds; MyBlackGridView.DataKeyNames = new string[] { "BlackID" }; MyBlackGridView.DataBind();
            myCon.Close();
        }
    }
    protected void BindBlackTop()
    {

    }
    protected void MyBlackGridView_RowDeleting(object sender, GridViewDeleteEventArgs e)
    {
        // Gets the BlackID of the clicked row from the data keys kept from the last bind.
        string BlackID = MyBlackGridView.DataKeys[e.RowIndex].Value.ToString();

        using (SqlConnection myCon = new SqlConnection(GlobalDB.tb.SqlConnString))
        {
            string strSelectCmd = "delete from xx_userblack where blackid=@BlackID";
            SqlCommand myCmd = new SqlCommand(strSelectCmd, myCon);
            myCmd.Parameters.AddWithValue("@BlackID", BlackID);
            myCon.Open(); myCmd.ExecuteNonQuery();
            myCon.Close();
        }
        // Rebinds so the deleted entry disappears from the grid.
        BindMyBlack();
    }
    protected void BlackAddViewBtn_Click(object sender, ImageClickEventArgs e)
    {
        AddBlackPanel.Visible = true;
        MyBlackPanel.Visible = false;
        BlackTopPanel.Visible = false;
        // The image URLs mark the active view. This view leaves the grid unbound.
        BlackAddViewBtn.ImageUrl = "/images/b_black_10.gif";
        BlackListViewBtn.ImageUrl = "/images/b_black_21.gif";
    }
    protected void BlackListViewBtn_Click(object sender, ImageClickEventArgs e)
    {
        AddBlackPanel.Visible = false;
        MyBlackPanel.Visible = true;
        BlackTopPanel.Visible = false;
        // Binds on every switch to the list view, so the grid shows the current rows.
        BindMyBlack();
        BlackAddViewBtn.ImageUrl = "/images/b_black_11.gif";
        BlackListViewBtn.ImageUrl = "/images/b_black_20.gif";
    }
}
