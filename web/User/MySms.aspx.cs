/*
 * Runs the user's site message box: a received list in GridView1, a sent list in GridView2, and a
 * compose panel. The two image buttons switch lists, and each bind method swaps the button images
 * and shows NoSmsLabel when its list is empty. GoBtn_Click stores a new xx_SmsInfo row from the
 * session user to an existing login name, then shows the sent list. Deleting from the received
 * list sets Look to 1 and keeps the row; Look also controls the bold marking that both lists
 * apply.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;

public partial class User_MySms : System.Web.UI.Page
{
    protected string WebTitle = XmlClass.GetSystemSet("WebTitle") + " - 站内短信中心";
    protected string WebKeyWords = "<meta name='keywords' content='" + XmlClass.GetSystemSet("WebKeyWords") + "'>";
    protected string WebDescription = "<meta name='description' content='" + XmlClass.GetSystemSet("WebDescription") + "'>";
    protected void Page_Load(object sender, EventArgs e)
    {
        Menu1.MenuClassID = "8";
        if (this.Page.IsPostBack == false)
        {
            // The first request opens on the received list with the compose panel closed.
            FaSmsPanel.Visible = false;
            BindShouList();
        }
    }
    protected void SmsShouBtn_Click(object sender, ImageClickEventArgs e)
    {
        BindShouList();
    }
    protected void SmsFaBtn_Click(object sender, ImageClickEventArgs e)
    {
        BindFaList();
    }
    protected void FaBtn_Click(object sender, EventArgs e)
    {
        // Opens the compose panel with cleared fields and hides the button that opened it;
        // CancelBtn_Click reverses this.
        FaBtn.Visible = false;
        FaSmsPanel.Visible = true;
        ToLoginIDText.Text = "";
        SmsText.Text = "";
        GoErrorLabel.Text = "";
    }
    protected void CancelBtn_Click(object sender, EventArgs e)
    {
        FaBtn.Visible = true;
        FaSmsPanel.Visible = false;
        ToLoginIDText.Text = "";
        SmsText.Text = "";
    }
    protected void GoBtn_Click(object sender, EventArgs e)
    {
        string SmsType = "user";                                   //信息类型
        string LoginID = Session["LoginID"].ToString();              //发信人登录名
        string ToLoginID = GlobalDB.CleanString.InputText(ToLoginIDText.Text, ToLoginIDText.Text.Length);     //收信人登录名
        string SmsInfo = GlobalDB.CleanString.InputText(SmsText.Text, SmsText.Text.Length);       //信息内容
        // Both fields must be non-empty after InputText, and then CheckLoginID must return 1 for
        // the recipient.
        if (ToLoginID.Length > 0 && SmsInfo.Length > 0)
        {
            //检查收信人是否存在
            if (GlobalDB.tb.CheckLoginID(ToLoginID) == 1)
            {
                using (DBClassesDataContext dc = new DBClassesDataContext())
                {
                    xx_SmsInfo insertsms = new xx_SmsInfo();
                    insertsms.SmsType = SmsType;
                    insertsms.LoginID = LoginID;
                    insertsms.ToLoginID = ToLoginID;
                    insertsms.SmsInfo = SmsInfo;
                    insertsms.InDate = System.DateTime.Now;
                    // New messages start with Look 0, so both lists show them in bold until Look
                    // changes.
                    insertsms.Look = 0;
                    dc.xx_SmsInfo.InsertOnSubmit(insertsms);
                    dc.SubmitChanges();
                }
                ToLoginIDText.Text = "";
                SmsText.Text = "";
                GoErrorLabel.Text = "信息发送成功！";
                // After sending, the view switches to the sent list. That list is ordered by
                // InDate descending, so the new message appears at the top.
                BindFaList();

            }
            else
            {
                GoErrorLabel.Text = "收信人不存在！";
                ToLoginIDText.Text = "";
            }
        }
        else
        {
            GoErrorLabel.Text = "请输入收信人及信息内容！";
        }
    }
    protected void GridView1_RowDeleting(object sender, GridViewDeleteEventArgs e)
    {
        // DataKeys works here because BindShouList sets DataKeyNames to SmsID on GridView1.
        int SmsID = Convert.ToInt32(GridView1.DataKeys[e.RowIndex].Value.ToString());
        string LoginID = Session["LoginID"].ToString();
        using (DBClassesDataContext dc = new DBClassesDataContext())
        {
            // Matching on ToLoginID as well means only a message the session user received can
            // change. Single throws when nothing matches.
            var deletesms = (from ta in dc.xx_SmsInfo
                        where ta.SmsID == SmsID && ta.ToLoginID == LoginID
                        select ta).Single();
            deletesms.Look = 1;
            dc.SubmitChanges();
        }
        // The received query does not filter on Look, so after rebinding the row is still listed,
        // now without bold.
        BindShouList();
    }
    protected void BindShouList()
    {
        SmsShouBtn.ImageUrl = "/images/b_sms_10.gif";
        SmsFaBtn.ImageUrl = "/images/b_sms_21.gif";
        using (SqlConnection conn = new SqlConnection(GlobalDB.tb.SqlConnString))
        {
            string sql = "select * from xx_smsinfo where tologinid=@loginid order by indate desc";
            SqlDataAdapter cont = new SqlDataAdapter(sql, conn);
            cont.SelectCommand.Parameters.AddWithValue("@loginid", Session["LoginID"].ToString());
            conn.Open();
            DataSet ds = new DataSet();
            cont.Fill(ds);
            if (ds.Tables.Count > 0)
            {
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    ds.Tables[0].Rows[i].BeginEdit();
                    // Rows with Look "0" get their text wrapped in <b> tags in the DataSet copy
                    // only; the text in the database is unchanged.
                    if (ds.Tables[0].Rows[i]["Look"].ToString() == "0")
                    {
                        ds.Tables[0].Rows[i]["SmsInfo"] = "<b>" + ds.Tables[0].Rows[i]["SmsInfo"].ToString() + "</b>";
                    }
                    ds.Tables[0].Rows[i].EndEdit();
                }
            }
            GridView1.DataSource = ds;
            // Only GridView1 gets data keys; GridView1_RowDeleting reads them by row index.
            GridView1.DataKeyNames = new string[] { "SmsID" };
            GridView1.DataBind();
            conn.Close();
        }
        GridView1.Visible = true;
        GridView2.Visible = false;
        // The test runs after DataBind, so Rows holds the bound data; zero rows shows the empty
        // message.
        NoSmsLabel.Visible = (GridView1.Rows.Count == 0 ? true : false);
        NoSmsLabel.Text = "暂无收到的信息！";
    }
    protected void BindFaList()
    {
        // Uses the reverse image pair from BindShouList.
        SmsShouBtn.ImageUrl = "/images/b_sms_11.gif";
        SmsFaBtn.ImageUrl = "/images/b_sms_20.gif";
        using (SqlConnection conn = new SqlConnection(GlobalDB.tb.SqlConnString))
        {
            string sql = "select * from xx_smsinfo where loginid=@loginid order by indate desc";
            SqlDataAdapter cont = new SqlDataAdapter(sql, conn);
            cont.SelectCommand.Parameters.AddWithValue("@loginid", Session["LoginID"].ToString());
            conn.Open();
            DataSet ds = new DataSet();
            cont.Fill(ds);
            if (ds.Tables.Count > 0)
            {
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    ds.Tables[0].Rows[i].BeginEdit();
                    // Sent messages are bolded by the same Look rule, so the sender sees which of
                    // their messages still have Look 0.
                    if (ds.Tables[0].Rows[i]["Look"].ToString() == "0")
                    {
                        ds.Tables[0].Rows[i]["SmsInfo"] = "<b>" + ds.Tables[0].Rows[i]["SmsInfo"].ToString() + "</b>";
                    }
                    ds.Tables[0].Rows[i].EndEdit();
                }
            }
            GridView2.DataSource = ds;
            GridView2.DataBind();
            conn.Close();
        }
        GridView1.Visible = false;
        GridView2.Visible = true;
        NoSmsLabel.Visible = (GridView2.Rows.Count == 0 ? true : false);
        NoSmsLabel.Text = "暂无发出的信息！";
    }

}
