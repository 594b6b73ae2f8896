/*
 * Manages admin accounts. On the first load a list box is filled from the xx_admin table, oldest
 * first. Selecting an entry copies its name into the form and switches from add mode to edit and
 * delete mode. The add, edit and delete handlers write through the LINQ data context, store
 * passwords as the Get_MD5 result of the cleaned input, and end with a redirect to this page, so
 * the list reloads and the form returns to add mode after each change.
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

public partial class Admin_xx_admin : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // Only the first request binds the list and sets add mode. On postbacks the list keeps its
        // items, so the selected entry is still there for the click handlers.
        if (this.Page.IsPostBack == false)
        {
            BindListBox();
            AddBtn.Visible = true;
            EditBtn.Visible = false;
            DelBtn.Visible = false;
        }
        // The confirm script is attached on every request. Returning false from onclick when the
        // dialog is cancelled stops the delete postback.
        DelBtn.Attributes.Add("onclick", "return confirm('确定删除管理员吗？');");
    }

    protected void BindListBox()
    {
        ListBox1.Items.Clear();
        using (SqlConnection conn = new SqlConnection(GlobalDB.tb.SqlConnString))
        {
            string sql = "select * from xx_admin order by indate";
            SqlCommand myCmd = new SqlCommand(sql, conn);
            conn.Open();
            SqlDataReader myRead;

            myRead = myCmd.ExecuteReader();

            while (myRead.Read())
            {
                // Each item shows the admin name and carries adminid as its value. The edit,
                // delete and selection handlers read that value back and convert it to an int.
                ListBox1.Items.Add(new ListItem(myRead["adminname"].ToString(), myRead["adminid"].ToString()));
            }

            myRead.Close();
            conn.Close();
        }
    }

    protected void AddBtn_Click(object sender, EventArgs e)
    {
        string adminname = GlobalDB.CleanString.InputText(AdminNameText.Text, AdminNameText.Text.Length);
        string adminpass = GlobalDB.CleanString.InputText(AdminPassText.Text, AdminPassText.Text.Length);
        adminpass = GlobalDB.tb.Get_MD5(adminpass);

        using (DBClassesDataContext mydata = new DBClassesDataContext())
        {
            xx_Admin myadmin = new xx_Admin();
            myadmin.AdminName = adminname;
            myadmin.AdminPass = adminpass;
            myadmin.InDate = DateTime.Now;
            myadmin.EditDate = DateTime.Now;
            mydata.xx_Admin.InsertOnSubmit(myadmin);
            mydata.SubmitChanges();
        }
        Response.Redirect("xx_admin.aspx");
    }

    protected void EditBtn_Click(object sender, EventArgs e)
    {
        string adminname = GlobalDB.CleanString.InputText(AdminNameText.Text, AdminNameText.Text.Length);
        string adminpass = GlobalDB.CleanString.InputText(AdminPassText.Text, AdminPassText.Text.Length);
        // An empty password field means keep the current password. Only a non-empty entry is
        // hashed, and the assignment below falls back to the stored hash when this is empty.
        adminpass = adminpass.Length == 0 ? "" : GlobalDB.tb.Get_MD5(adminpass);
        using (DBClassesDataContext mydata = new DBClassesDataContext())
        {
            // If nothing is selected, SelectedValue is an empty string and Convert.ToInt32 throws.
            // Single also throws if that id no longer exists.
            int adminid = Convert.ToInt32(ListBox1.SelectedValue.ToString());
            xx_Admin myadmin = mydata.xx_Admin.Single(O => O.AdminID == adminid);
            myadmin.AdminName = adminname;
            myadmin.AdminPass = adminpass.Length == 0 ? myadmin.AdminPass : adminpass;
            myadmin.EditDate = DateTime.Now;
            mydata.SubmitChanges();
        }
        Response.Redirect("xx_admin.aspx");
    }

    protected void DelBtn_Click(object sender, EventArgs e)
    {
        using (DBClassesDataContext mydata = new DBClassesDataContext())
        {
            int adminid = Convert.ToInt32(ListBox1.SelectedValue.ToString());
            xx_Admin myadmin = mydata.xx_Admin.Single(O => O.AdminID == adminid);
            // The delete is only queued on the tracked entity; SubmitChanges runs it.
            mydata.xx_Admin.DeleteOnSubmit(myadmin);
            mydata.SubmitChanges();
        }
        Response.Redirect("xx_admin.aspx");
    }
    protected void ListBox1_SelectedIndexChanged(object sender, EventArgs e)
    {
        using (SqlConnection conn = new SqlConnection(GlobalDB.tb.SqlConnString))
        {
            string sql = "select * from xx_admin where adminid=@adminid";
            SqlCommand myCmd = new SqlCommand(sql, conn);
            // The selected id is passed as a parameter. Only the name is copied into the form, and
            // the password box is left untouched.
            myCmd.Parameters.AddWithValue("@adminid", ListBox1.SelectedValue.ToString());
            conn.Open();
            SqlDataReader myRead;

            myRead = myCmd.ExecuteReader();

            while (myRead.Read())
            {
                AdminNameText.Text = myRead["adminname"].ToString();
            }

            myRead.Close();
            conn.Close();
        }
        AddBtn.Visible = false;
        EditBtn.Visible = true;
        DelBtn.Visible = true;
    }
}
