/*
 * Loads the agreement text from App_Data/Agreement.xml into the editor on the first load. The
 * admin can do a find-and-replace on the editor content, and saving writes the text back into the
 * same file. Both reading and saving use Rows[0], so the file must hold at least one row.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class Admin_xx_agreement : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (this.Page.IsPostBack == false)
        {
            BindInfo();
        }
    }

    protected void BindInfo()
    {
        DataTable mytable = XmlClass.GetDataSetByXml("~/App_Data/Agreement.xml").Tables[0];
        Editor1.Value = mytable.Rows[0]["Agreement"].ToString();
        mytable.Clear();
    }
    protected void Button1_Click(object sender, EventArgs e)
    {
        string oldtext = GlobalDB.CleanString.InputText(OldText.Text, OldText.Text.Length);
        string newtext = GlobalDB.CleanString.InputText(NewText.Text, NewText.Text.Length);

        // An empty search string leaves the text unchanged; otherwise every occurrence is
        // replaced. Nothing reaches the file until EditBtn is clicked.
        Editor1.Value = oldtext.Length == 0 ? Editor1.Value : Editor1.Value.Replace(oldtext, newtext);
    }
    protected void EditBtn_Click(object sender, EventArgs e)
    {
        DataTable mytable = XmlClass.GetDataSetByXml("~/App_Data/Agreement.xml").Tables[0];
        string agreement = Editor1.Value.ToString();

        try
        {
            // Adding the column throws when it already exists, and the empty catch swallows that,
            // so the column is there either way before the row is written.
            mytable.Columns.Add("Agreement", typeof(string));
        }
        catch { }
        mytable.Rows[0]["Agreement"] = agreement;

        mytable.WriteXml(Server.MapPath("~/App_Data/Agreement.xml"));
        mytable.Clear();
        ErrorLabel.Text = "协议保存成功！";
    }
}
