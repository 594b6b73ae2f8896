/*
 * Code-behind for a member page holding dropdowns, text boxes, a button and a grid. On load it
 * only selects menu item "8" in the shared menu control, and the menu click handler does nothing.
 */
using System;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

public class User_MyJiaoYi : System.Web.UI.Page
{
    protected ScriptManager ScriptManager1;
    protected Inc_YanZen YanZen1;
    protected Inc_Header1 Header11;
    protected Inc_Menu Menu2;
    protected Menu Menu1;
    protected DropDownList DropDownList1;
    protected DropDownList DropDownList3;
    protected DropDownList DropDownList2;
    protected TextBox TextBox1;
    protected TextBox TextBox2;
    protected TextBox TextBox3;
    protected Button Button1;
    protected GridView GridView1;
    protected UpdatePanel UpdatePanel1;
    protected Inc_Footer1 Footer11;
    protected HtmlForm form1;

    protected void Page_Load(object sender, EventArgs e)
    {
        Menu2.MenuClassID = "8";
    }

    protected void Menu1_MenuItemClick(object sender, MenuEventArgs e)
    {

    }

    /// <summary>
    /// These initializers run when ASP.NET constructs the page object for a request, before
    /// Page_Load, so GetSystemSet is called again on each request.
    /// </summary>
    protected string WebTitle = XmlClass.GetSystemSet("WebTitle") + " - 交易中心管理";
    protected string WebKeyWords = "<meta name='keywords' content='" + XmlClass.GetSystemSet("WebKeyWords") + "'>";
    protected string WebDescription = "<meta name='description' content='" + XmlClass.GetSystemSet("WebDescription") + "'>";
}
