/*
 * Maintains help-article categories, shown in a list box ordered by their sort number. The page
 * starts in add mode. Selecting an item loads its name and sort number into the text boxes and
 * switches to edit mode, with Edit and Delete shown. Add, Edit and Delete each write through LINQ
 * to SQL and then redirect back here, which reloads the list and returns to add mode. Edit and
 * Delete use the list box's selected value as the category ID.
 */
using System;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using AjaxControlToolkit;

public class Admin_xx_helpkind : System.Web.UI.Page
{
    protected Admin_YanZen YanZen1;
    protected ScriptManager ScriptManager1;
    protected ListBox ListBox1;
    protected TextBox KindNameText;
    protected RequiredFieldValidator RequiredFieldValidator3;
    protected TextBox OrderByText;
    protected FilteredTextBoxExtender OrderByText_FilteredTextBoxExtender;
    protected RequiredFieldValidator RequiredFieldValidator2;
    protected Button AddBtn;
    protected Button EditBtn;
    protected Button DelBtn;
    protected HtmlForm form1;

    protected void Page_Load(object sender, EventArgs e)
    {
        // Only the first load rebuilds the list and sets add mode; postbacks keep the selection
        // and the button visibility from view state.
        if (!this.Page.IsPostBack)
        {
            BindListBox();
            this.AddBtn.Visible = true;
            this.EditBtn.Visible = false;
            this.DelBtn.Visible = false;
        }
        // Cancelling the confirm returns false and stops the delete postback.
        this.DelBtn.Attributes.Add("onclick", "return confirm('确定删除分类吗？');");
    }
    protected void BindListBox()
    {
        // The list is cleared first so a rebuild never duplicates items.
        this.ListBox1.Items.Clear();
        using (SqlConnection SqlConn = new SqlConnection(GlobalDB.tb.SqlConnString))
        {
            string strSql = "select * from xx_helpkind order by orderby";
            SqlCommand Cmd = new SqlCommand(strSql, SqlConn);
            SqlConn.Open();
            SqlDataReader drd = Cmd.ExecuteReader();
            while (drd.Read())
            {
                // Each item shows the name and sort number, e.g. "Payments [3]", and keeps kindid
                // as its value for Edit, Delete and the selection query.
                this.ListBox1.Items.Add(new ListItem(drd["kindname"].ToString()+" ["+ drd["orderby"].ToString()+"]", drd["kindid"].ToString()));
            }
            drd.Close();
            SqlConn.Close();

        }
    }
    protected void AddBtn_Click(object sender, EventArgs e)
    {
        string KindName = GlobalDB.CleanString.InputText(this.KindNameText.Text, this.KindNameText.Text.Length);
        // Convert.ToInt32 throws on empty or non-numeric text, so the sort number depends on the
        // validator and the numeric filter.
        int OrderBy = Convert.ToInt32(GlobalDB.CleanString.InputText(this.OrderByText.Text, this.OrderByText.Text.Length));
        //插入新信息
        using (DBClassesDataContext db = new DBClassesDataContext())
        {
            xx_HelpKind newInfo = new xx_HelpKind();
            newInfo.KindName = KindName;
            newInfo.OrderBy = OrderBy;
            newInfo.EditDate = DateTime.Now;
            db.xx_HelpKind.InsertOnSubmit(newInfo);
            db.SubmitChanges();
        }

        // Redirecting rather than rebinding gives a fresh first load, so the list reloads and the
        // form returns to add mode.
        Response.Redirect("xx_helpkind.aspx");
    }
    protected void EditBtn_Click(object sender, EventArgs e)
    {
        string KindName = GlobalDB.CleanString.InputText(this.KindNameText.Text, this.KindNameText.Text.Length);
        int OrderBy = Convert.ToInt32(GlobalDB.CleanString.InputText(this.OrderByText.Text, this.OrderByText.Text.Length));
        //更新信息
        using (DBClassesDataContext db = new DBClassesDataContext())
        {
            // With nothing selected, SelectedValue is empty and this parse throws.
            int KindID = Convert.ToInt32(this.ListBox1.SelectedValue.ToString());
            xx_HelpKind updateInfo = db.xx_HelpKind.Single(p => p.KindID == KindID);
            updateInfo.KindName = KindName;
            updateInfo.OrderBy = OrderBy;
            updateInfo.EditDate = DateTime.Now;
            db.SubmitChanges();
        }

        Response.Redirect("xx_helpkind.aspx");
    }
    protected void DelBtn_Click(object sender, EventArgs e)
    {
        // The ID is parsed to an int before it is joined into the SQL text; any help article still
        // in this kind blocks the delete, e.g. 3 articles give i=3 and show the alert.
        int i = GlobalDB.tb.GetSqlCount("select count(*) as num from xx_helpinfo where helpkindid=" + Convert.ToInt32(this.ListBox1.SelectedValue.ToString()));
        if (i == 0)
        {
            //删除栏目
            using (DBClassesDataContext db = new DBClassesDataContext())
            {
                int KindID = Convert.ToInt32(this.ListBox1.SelectedValue.ToString());
                // Single throws if the category was removed between the selection and the delete.
                xx_HelpKind delInfo = db.xx_HelpKind.Single(p => p.KindID == KindID);
                db.xx_HelpKind.DeleteOnSubmit(delInfo);
                db.SubmitChanges();
            }
            Response.Redirect("xx_helpkind.aspx");
        }
        else
        {
            Page.ClientScript.RegisterStartupScript(this.GetType(), "", "<script>alert('分类下有信息存在，无法删除！');</script>");
        }
    }
    protected void ListBox1_SelectedIndexChanged(object sender, EventArgs e)
    {
        //查看分类信息
        using (SqlConnection SqlConn = new SqlConnection(GlobalDB.tb.SqlConnString))
        {
            string strSql = "select * from xx_helpkind where kindid=@kindid";
            SqlCommand Cmd = new SqlCommand(strSql, SqlConn);
            Cmd.Parameters.AddWithValue("@kindid", this.ListBox1.SelectedValue.ToString());
            SqlConn.Open();
            SqlDataReader drd = Cmd.ExecuteReader();
            while (drd.Read())
            {
                this.KindNameText.Text = drd["kindname"].ToString();
                // Filling the boxes lets Edit save changes to this category; Add stays hidden
                // until the next fresh load.
                this.OrderByText.Text = drd["OrderBy"].ToString();
            }
            drd.Close();
            SqlConn.Close();
        }

        this.AddBtn.Visible = false;
        this.EditBtn.Visible = true;
        this.DelBtn.Visible = true;
    }
}
