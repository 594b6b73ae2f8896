/*
 * Loads one help article into an edit form, then saves or deletes it. On first load the category
 * drop-down is filled before the article is bound, because selecting the article's category needs
 * the list items to exist already. The article id from the "helpid" request value is kept in
 * HelpIDLabel, so the later save and delete postbacks find the row through that label instead of
 * the query string. Reading uses ADO.NET readers, writing goes through the LINQ to SQL context,
 * and both actions end by redirecting to the list page.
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

public partial class Admin_xx_helpedit : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!this.Page.IsPostBack)
        {
            // Must run before BindEditData, which sets KindList.SelectedValue and so needs the
            // kind items in place.
            BindKindList();
            string helpid = Request["helpid"].ToString();
            helpid = GlobalDB.CleanString.InputText(helpid, helpid.Length);
            BindEditData(helpid);
        }
        // Added on every request, postbacks included, so the button keeps its prompt; cancelling
        // the confirm returns false and stops the delete postback.
        DelBtn.Attributes.Add("onclick", "return confirm('删除后无法恢复！确定吗？');");
    }
    protected void EditBtn_Click(object sender, EventArgs e)
    {
        string Title = GlobalDB.CleanString.InputText(TitleText.Text, TitleText.Text.Length);
        int HelpKindID = Convert.ToInt32(KindList.SelectedValue.ToString());
        // Flags are stored as 1 or 0, the same values BindEditData compares against "1" when
        // ticking the boxes.
        int New = NewCheck.Checked?1:0;
        int Hot = HotCheck.Checked?1:0;
        int Up = UpCheck.Checked?1:0;
        int Img = ImgCheck.Checked?1:0;
        // Convert.ToInt32 throws a FormatException when the text is empty or not a number, so
        // nothing is saved in that case.
        int Hits=Convert.ToInt32(GlobalDB.CleanString.InputText(HitsText.Text, HitsText.Text.Length));
        string Detail = Editor1.Value.ToString();

        using (DBClassesDataContext dbdata = new DBClassesDataContext())
        {
            int helpid = Convert.ToInt32(HelpIDLabel.Text.ToString());
            // Single throws if no row has this id, for example when the article was deleted from
            // another page in the meantime.
            xx_HelpInfo getrs = dbdata.xx_HelpInfo.Single(p => p.HelpID == helpid);
            getrs.Title = Title;
            getrs.HelpKindID = HelpKindID;
            getrs.Detail = Detail;
            getrs.New = New;
            getrs.Hot = Hot;
            getrs.Up = Up;
            getrs.Img = Img;
            getrs.Hits = Hits;
            // The edit date is always reset to the server's current time, whatever was shown in
            // EditDateLabel.
            getrs.EditDate = DateTime.Now;
            dbdata.SubmitChanges();
        }

        Response.Redirect("xx_helplist.aspx");
    }
    protected void DelBtn_Click(object sender, EventArgs e)
    {
        xx_HelpInfo getrs;
        using (DBClassesDataContext dbdata = new DBClassesDataContext())
        {
            int helpid = Convert.ToInt32(HelpIDLabel.Text.ToString());
            getrs = dbdata.xx_HelpInfo.Single(p => p.HelpID == helpid);
            dbdata.xx_HelpInfo.DeleteOnSubmit(getrs);
            dbdata.SubmitChanges();
        }
        Response.Redirect("xx_helplist.aspx");
    }
    protected void BindKindList()//绑定分类列表
    {
        KindList.Items.Clear();
        using (SqlConnection myConn = new SqlConnection(GlobalDB.tb.SqlConnString))
        {
            string myQuery = "select * from xx_helpkind order by orderby";
            SqlCommand myComm = new SqlCommand(myQuery, myConn);
            myConn.Open();
            SqlDataReader myReader = myComm.ExecuteReader();
            while (myReader.Read())
            {
                // The visible text is the kind name and the value is the kind id, so SelectedValue
                // later yields the id saved as HelpKindID.
                KindList.Items.Add(new ListItem(myReader["kindname"].ToString(), myReader["kindid"].ToString()));
            }
            myReader.Close();
            myConn.Close();
        }
    }
    protected void BindEditData(string HelpID)//绑定数据
    {

        using (SqlConnection myConn = new SqlConnection(GlobalDB.tb.SqlConnString))
        {
            string myQuery = "select * from xx_helpinfo where helpid=@helpid";
            SqlCommand myComm = new SqlCommand(myQuery, myConn);
            myComm.Parameters.AddWithValue("@helpid", HelpID);
            myConn.Open();
            SqlDataReader myReader = myComm.ExecuteReader();
            // The id matches at most one article; if none matches, the controls keep their empty
            // defaults.
            while (myReader.Read())
            {
                HelpIDLabel.Text = myReader["HelpID"].ToString();
                TitleText.Text = myReader["Title"].ToString();
                KindList.SelectedValue = myReader["HelpKindID"].ToString();
                NewCheck.Checked = myReader["New"].ToString() == "1" ? true : false;
                HotCheck.Checked = myReader["Hot"].ToString() == "1" ? true : false;
                UpCheck.Checked = myReader["Up"].ToString() == "1" ? true : false;
                ImgCheck.Checked = myReader["Img"].ToString() == "1" ? true : false;
                HitsText.Text = myReader["Hits"].ToString();
                Editor1.Value = myReader["Detail"].ToString();
                EditDateLabel.Text = myReader["EditDate"].ToString();
            }
            myReader.Close();
            myConn.Close();
        }
    }
}
