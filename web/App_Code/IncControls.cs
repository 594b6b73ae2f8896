/*
 * Shared user controls. The two guards run on load, treat a null or empty session key (LoginID or
 * Admin) as not logged in, store the requested raw URL in session and redirect to a login page.
 * The header reads the same LoginID key, the menu compares MenuClassID with an item ID, and the
 * footer takes its text from an XML file.
 */
using System;
using System.Web.UI;

/// <summary>
/// 会员验证：未登录的访问者记下所访问的页面，转到会员登录页，登录后回到该页。
/// </summary>
public class Inc_YanZen : UserControl
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Session["LoginID"] == null || Session["LoginID"].ToString() == "")
        {
            // Stored before the redirect because Response.Redirect(string) ends the response, so
            // nothing after it in this method runs.
            Session["FromUrl"] = Request.RawUrl;
            Response.Redirect("/User/Login.aspx");
        }
    }
}

/// <summary>
/// 管理员验证：未登录的访问者转到管理员登录页，登录后回到所访问的页面。
/// </summary>
public class Admin_YanZen : UserControl
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Session["Admin"] == null || Session["Admin"].ToString() == "")
        {
            Session["AdminFromUrl"] = Request.RawUrl;
            Response.Redirect("/Admin/Login.aspx");
        }
    }
}

/// <summary>
/// 页头：网站标题、标志和登录状态。
/// </summary>
public class Inc_Header1 : UserControl
{
    protected string LoginID
    {
        get { return Session["LoginID"] == null ? "" : Session["LoginID"].ToString(); }
    }
}

/// <summary>
/// 主菜单：MenuClassID 为当前栏目（1首页 2/3任务 7店铺绑定 8会员中心）。
/// </summary>
public class Inc_Menu : UserControl
{
    private string menuClassID = "1";

    public string MenuClassID
    {
        get { return menuClassID; }
        set { menuClassID = value; }
    }

    protected string Mark(string id)
    {
        // Example: with MenuClassID set to "8", Mark("8") returns the bold style attribute and
        // Mark("1") returns an empty string.
        return id == menuClassID ? " style='font-weight:bold'" : "";
    }
}

/// <summary>
/// 页脚：Footer.xml 的内容和当前在线人数。
/// </summary>
public class Inc_Footer1 : UserControl
{
    protected string FooterText
    {
        get { return XmlClass.GetDataSetByXml("~/App_Data/Footer.xml").Tables[0].Rows[0]["Footer"].ToString(); }
    }
}

/// <summary>
/// 任务页的侧边菜单。
/// </summary>
public class Inc_RenWuMenu : UserControl
{
}

/// <summary>
/// 广告条：系统设置中的 WebBannerFileName 图片，链接到 WebBannerLink。
/// </summary>
public class Inc_Ads1 : UserControl
{
}
