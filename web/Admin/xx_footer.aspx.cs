/*
 * Loads the footer HTML from the first row of the Footer.xml table into Editor1 and, when EditBtn
 * is clicked, writes the edited value back into the same row and saves the table to that file.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

public partial class Admin_xx_footer : System.Web.UI.Page
{

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!Page.IsPostBack)
        {
            BindInfo();
        }
    }

    protected void BindInfo()
    {
        DataTable myds = XmlClass.GetDataSetByXml("~/App_Data/Footer.xml").Tables[0];
        Editor1.Value = myds.Rows[0]["Footer"].ToString();
        myds.Clear();
    }
    protected void EditBtn_Click(object sender, EventArgs e)
    {
        DataTable myds = XmlClass.GetDataSetByXml("~/App_Data/Footer.xml").Tables[0];

        string MyV = Editor1.Value.ToString();
        try
        {
            // Add throws if a Footer column already exists, and the empty catch swallows that, so
            // either way the column is present before the row is set.
            myds.Columns.Add("Footer", typeof(string));
        }
        catch
        { }
        myds.Rows[0]["Footer"] = MyV;

        myds.WriteXml(Server.MapPath("~/App_Data/Footer.xml"));
        myds.Clear();

        ErrorLabel.Text = "底部样式保存成功！";
    }
}
