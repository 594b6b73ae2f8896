/*
 * Pages through and searches help articles, and writes the public help centre as static HTML
 * files. Each generator button reads a template, splices in the shared header and a footer filled
 * from Footer.xml, then replaces "<$Name$>" placeholders with HTML fragments built by helper
 * methods, each running its own query, and saves the result under ~/Help/. File names combine the
 * "HelpTemplateListStateName" or "HelpTemplateViewStateName" setting with kind and article ids,
 * and the helpers build their links from the same patterns, so the pages only link up while those
 * settings stay unchanged between runs. Generators hide the grid and pager and report each written
 * file in Label1.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using Wuqi.Webdiyer;
using System.Data.SqlClient;


public partial class Admin_xx_helplist : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // The total is counted only on the first request; later page changes rely on the
        // RecordCount set here.
        if (!this.Page.IsPostBack)
        {
            using (SqlConnection myConn = new SqlConnection(GlobalDB.tb.SqlConnString))
            {
                string myQuery = "select count(*) from helpinfo";
                SqlCommand myComm = new SqlCommand(myQuery, myConn);
                myConn.Open();
                // count(*) comes back as a boxed int, so the direct cast works.
                AspNetPager1.RecordCount = (int)myComm.ExecuteScalar();
                myConn.Close();
            }
            BindData();
        }
    }
    protected void BindData()//绑定数据
    {

        using (SqlConnection myConn = new SqlConnection(GlobalDB.tb.SqlConnString))
        {
            string myQuery = "select * from helpinfo order by indate desc";
            SqlCommand myComm = new SqlCommand(myQuery, myConn);
            SqlDataAdapter myda = new SqlDataAdapter(myComm);
            DataSet myds = new DataSet();
            // CurrentPageIndex is treated as 1-based: with PageSize 20 and page 3 the adapter
            // skips 40 rows and keeps 20, rows 41 to 60. The adapter still reads the skipped rows
            // from the query and discards them.
            myda.Fill(myds, AspNetPager1.PageSize * (AspNetPager1.CurrentPageIndex - 1), AspNetPager1.PageSize, "news");
            GridView1.DataSource = myds.Tables["news"];
            // Makes each row's HelpID available through the grid's DataKeys.
            GridView1.DataKeyNames = new string[] { "HelpID" };
            GridView1.DataBind();
            myConn.Close();
        }
        NoDataLabel.Visible = GridView1.Rows.Count == 0 ? true : false;
    }
    protected void AspNetPager1_PageChanging(Object src, PageChangingEventArgs e)
    {
        // The new index must be set before BindData, which reads it to work out the row offset.
        AspNetPager1.CurrentPageIndex = e.NewPageIndex;
        BindData();
    }
    protected void SearchBtn_Click(object sender, EventArgs e)
    {
        string SearchText = GlobalDB.CleanString.InputText(this.SearchText.Text, this.SearchText.Text.Length);
        if (SearchText.Length > 0)
        {
            using (SqlConnection myConn = new SqlConnection(GlobalDB.tb.SqlConnString))
            {
                string myQuery = "select * from helpinfo where title like @title order by indate desc";
                SqlDataAdapter myda = new SqlDataAdapter(myQuery, myConn);
                // The % signs on both sides make LIKE match the term anywhere in the title, so
                // "pay" matches "How to pay online". The term goes in as a parameter, so its
                // quotes cannot change the query.
                myda.SelectCommand.Parameters.AddWithValue("@title", "%" + SearchText + "%");
                myConn.Open();
                DataSet myds = new DataSet();
                // Search results are not paged: every matching row is loaded and shown at once.
                myda.Fill(myds);
                GridView1.DataSource = myds;
                GridView1.DataBind();
                myConn.Close();
            }
            AspNetPager1.CurrentPageIndex = 0;
            AspNetPager1.Visible = false;
            NoDataLabel.Visible = GridView1.Rows.Count == 0 ? true : false;
        }
        else
        {
            // With an empty search term only an alert is sent to the browser, and the grid keeps
            // its current rows.
            Page.ClientScript.RegisterStartupScript(this.GetType(), "", "<script>alert('请输入查询关键字！');</script>");//服务器端向客户端发一个js函数
        }
        // These run in both branches, showing again the grid that the generator buttons hide and
        // clearing their report text; the pager shows again only without a search result.
        GridView1.Visible = true;
        AspNetPager1.Visible = SearchText.Length == 0;
        Label1.Text = "";
    }
    protected void WriteHelpDefBtn_Click(object sender, EventArgs e)
    {
        Label1.Text = "";
        string Html_Help = GlobalDB.GetFileHtml("/HtmlTemplate/Help/Default.htm");
        string Html_Header = GlobalDB.GetFileHtml("/HtmlTemplate/Header.htm");
        string Html_Footer = GlobalDB.GetFileHtml("/HtmlTemplate/Footer.htm");
        // The footer text is the "Footer" field of the first row of the first table in Footer.xml;
        // if that table has no rows, Rows[0] throws.
        System.Data.DataTable dt = XmlClass.GetDataSetByXml("~/App_Data/Footer.xml").Tables[0];
        Html_Footer = Html_Footer.Replace("<$Footer$>", dt.Rows[0]["Footer"].ToString());
        dt.Clear();

        // Header and footer go in first, so any placeholder they contain, such as <$WebTitle$>, is
        // also filled by the later Replace calls.
        Html_Help = Html_Help.Replace("<$Header$>", Html_Header);
        Html_Help = Html_Help.Replace("<$Footer$>", Html_Footer);
        Html_Help = Html_Help.Replace("<$Type$>", GetCarDefaultType());

        //绑定信息列表
        using (SqlConnection myConn = new SqlConnection(GlobalDB.tb.SqlConnString))
        {
            // i numbers the kinds in their orderby order from 1, so the first kind fills
            // <$InfoList1$>, <$More1$>, <$Title1$>, <$OneImg1$> and <$OneInfo1$>. Kinds without a
            // matching slot in the template add nothing, and slots without a kind stay as literal
            // text.
            int i = 1;
            string myQuery = "select * from xx_helpkind order by orderby";
            SqlCommand myComm = new SqlCommand(myQuery, myConn);
            myConn.Open();
            SqlDataReader myReader = myComm.ExecuteReader();
            while (myReader.Read())
            {
                string typetext = myReader["KindName"].ToString();//类型名
                // Asks for 8 articles of this kind in "one" mode, which drops the first row, so at
                // most 7 links appear.
                Html_Help = Html_Help.Replace("<$InfoList" + i.ToString() + "$>", GetCarDefaultInfoList(typetext, "8", "new", "one"));
                Html_Help = Html_Help.Replace("<$More" + i.ToString() + "$>", GetCarDefaultMore(typetext));
                Html_Help = Html_Help.Replace("<$Title" + i.ToString() + "$>", typetext);
                Html_Help = Html_Help.Replace("<$OneImg" + i.ToString() + "$>", "<img src='/images/helplistimg1.gif' />");
                Html_Help = Html_Help.Replace("<$OneInfo" + i.ToString() + "$>", GetOneInfo(typetext));
                i++;
            }
            myReader.Close();
            myConn.Close();
        }
        // The site-wide list takes 14 articles in "line" mode, which adds a divider after every
        // fifth link.
        Html_Help = Html_Help.Replace("<$InfoList_New$>", GetCarDefaultInfoList("ALL", "14", "new", "line"));
        // The right-hand box lists up to 30 articles, hot ones first and then by hits.
        Html_Help = Html_Help.Replace("<$CarRightHtml$>", GetCarRigth1Html("ALL", "30", "热点资讯", "hot"));
        Html_Help = Html_Help.Replace("<$WebTitle$>", XmlClass.GetSystemSet("WebTitle") + " - 帮助中心 - 您的信用好帮手" );
        string filename = "Default.html";
        string path = Server.MapPath("~/Help/");
        // The home page is always written as Default.html in the ~/Help/ folder.
        GlobalDB.WriteFile(Html_Help, path, filename);
        Label1.Text += "帮助信息首页 ok!<br/>";

        GridView1.Visible = false;
        AspNetPager1.Visible = false;
        NoDataLabel.Visible = false;

    }
    protected string GetCarDefaultType()//绑定类型选项
    {
        // Starts with a separator and adds one after every kind link, so two kinds A and B give "|
        // A | B |".
        string Detail = "|&nbsp;";
        using (SqlConnection myConn = new SqlConnection(GlobalDB.tb.SqlConnString))
        {
            string myQuery = "select * from xx_helpkind order by orderby";
            SqlCommand myComm = new SqlCommand(myQuery, myConn);
            myConn.Open();
            SqlDataReader myReader = myComm.ExecuteReader();
            while (myReader.Read())
            {
                // Builds the same name that WriteHelpListBtn_Click uses for a kind's file, so the
                // link points at that generated page.
                Detail += "<a href='/Help/" + XmlClass.GetSystemSet("HelpTemplateListStateName") + "_" + myReader["kindid"].ToString() + ".html'>" + myReader["kindname"].ToString() + "</a>&nbsp;|&nbsp;";
            }
            myReader.Close();
            myConn.Close();
        }
        return Detail;
    }
    protected string GetCarDefaultInfoList(string TypeText, string Count, string OrderBy, string Line)
    {
        string Detail = "";
        int i = 1;
        using (SqlConnection myConn = new SqlConnection(GlobalDB.tb.SqlConnString))
        {
            // Count is pasted into the TOP clause as text, so it must be a whole number; the
            // callers here pass "8" and "14".
            string myQuery = "select top " + Count + " * from helpinfo ";
            // "ALL" drops the kind filter and keeps only titles that are neither empty nor NULL,
            // since a comparison with NULL is never true.
            myQuery += TypeText == "ALL" ? "where title<>'' " : "where kindname=@kindname ";
            // "new" sorts hot articles first and then the newest; "hot" sorts only by the hot
            // flag; any other value adds no ORDER BY, leaving the row order to the server.
            myQuery += OrderBy == "new" ? "order by hot desc, indate desc" : "";
            myQuery += OrderBy == "hot" ? "order by hot desc" : "";
            SqlCommand myComm = new SqlCommand(myQuery, myConn);
            myComm.Parameters.AddWithValue("@kindname", TypeText);
            myConn.Open();
            SqlDataReader myReader = myComm.ExecuteReader();
            // "one" mode reads and throws away the first row; on an empty result that Read just
            // returns false and the loop below never runs.
            if (Line == "one")//跳过第一条记录
            {
                myReader.Read();
            }

            while (myReader.Read())
            {
                Detail += "<img src='/images/menu_tree3.gif'/> ";
                // Hot articles get a red link; titles are passed through FormatTit with a limit of
                // 21.
                Detail += myReader["hot"].ToString() == "1" ? "<a href='/Help/" + XmlClass.GetSystemSet("HelpTemplateViewStateName") + "_" + myReader["helpkindid"].ToString() + "_" + myReader["helpid"].ToString() + ".html' style='color:red'>" + GlobalDB.CleanString.FormatTit(myReader["title"].ToString(), 21) + "</a><br/>"
                : "<a href='/Help/" + XmlClass.GetSystemSet("HelpTemplateViewStateName") + "_" + myReader["helpkindid"].ToString() + "_" + myReader["helpid"].ToString() + ".html'>" + GlobalDB.CleanString.FormatTit(myReader["title"].ToString(), 21) + "</a><br/>";
                //在每5次后换行  
                if (i == 5 && Line == "line")
                {
                    // i counts the rows since the last divider: with 14 rows dividers follow rows
                    // 5 and 10, and setting i to 0 lets the increment below bring it back to 1.
                    Detail += "<div class='line'></div>";
                    i = 0;
                }
                i++;
            }
            myReader.Close();
            myConn.Close();
        }
        return Detail;
    }
    protected string GetCarDefaultMore(string typetext)//绑定查看更多代码
    {
        string Detail = "";
        using (SqlConnection myConn = new SqlConnection(GlobalDB.tb.SqlConnString))
        {
            // One "more" link is added for each kind row with this name, so a name shared by two
            // kinds gives two links and an unknown name gives none.
            string myQuery = "select * from xx_helpkind where kindname=@kindname";
            SqlCommand myComm = new SqlCommand(myQuery, myConn);
            myComm.Parameters.AddWithValue("@kindname", typetext);
            myConn.Open();
            SqlDataReader myReader = myComm.ExecuteReader();
            while (myReader.Read())
            {
                Detail += "<a href='/Help/" + XmlClass.GetSystemSet("HelpTemplateListStateName") + "_" + myReader["kindid"].ToString() + ".html'><img src='/images/more1.gif' style='margin-left:180px;' /></a>";
            }
            myReader.Close();
            myConn.Close();
        }
        return Detail;
    }
    protected string GetOneInfo(string typetext)//绑定顶部信息
    {
        string Detail = "";
        using (SqlConnection myConn = new SqlConnection(GlobalDB.tb.SqlConnString))
        {
            // Takes the most recently edited article of the kind; if the kind has none, the method
            // returns an empty string.
            string myQuery = "select top 1 * from helpinfo where kindname=@kindname order by editdate desc";
            SqlCommand myComm = new SqlCommand(myQuery, myConn);
            myComm.Parameters.AddWithValue("@kindname", typetext);
            myConn.Open();
            SqlDataReader myReader = myComm.ExecuteReader();
            while (myReader.Read())
            {
                Detail += "<h4>" + GlobalDB.CleanString.FormatTit(myReader["title"].ToString(), 13) + "</h4>";
                // The summary is the article body passed through NoHTML and then FormatTit with
                // 40, followed by a link to the article's view page.
                Detail += "<h5>　" + GlobalDB.CleanString.FormatTit(GlobalDB.NoHTML(myReader["detail"].ToString()), 40) + "<a href='/Help/" + XmlClass.GetSystemSet("HelpTemplateViewStateName") + "_" + myReader["helpkindid"].ToString() + "_" + myReader["helpid"].ToString() + ".html'>[查看详情]</a></h5>";
            }
            myReader.Close();
            myConn.Close();
        }
        return Detail;
    }
    protected string GetCarRigth1Html(string TypeText, string Count, string Tit, string OrderBy)
    {
        // Tit is the box heading; the box is closed after the rows, so it is well formed even when
        // the query returns nothing.
        string html = "<div class='CarRight1'>";
        html += "<div class='Tit'><img src='/images/gif/20060905030432600.gif'> " + Tit + "</div>";
        using (SqlConnection myConn = new SqlConnection(GlobalDB.tb.SqlConnString))
        {
            string myQuery = "select top " + Count + " * from helpinfo ";
            myQuery += TypeText == "ALL" ? "where title<>'' " : "where typetext=@typetext ";
            myQuery += OrderBy == "new" ? "order by indate desc" : "";
            // "hot" puts hot articles first and then the most hits; "new" sorts by newest entry
            // date.
            myQuery += OrderBy == "hot" ? "order by hot desc, hits desc" : "";
            SqlCommand myComm = new SqlCommand(myQuery, myConn);
            myComm.Parameters.AddWithValue("@typetext", TypeText);
            myConn.Open();
            SqlDataReader myReader = myComm.ExecuteReader();
            while (myReader.Read())
            {
                // Each row starts with a link to its kind's list page, then icons and the article
                // link follow.
                html += "<div class='ListView'>【<a href='/Help/" + XmlClass.GetSystemSet("HelpTemplateListStateName") + "_" + myReader["helpkindid"].ToString() + ".html' style='text-decoration: underline;'>" + myReader["kindname"].ToString() + "</a>】";
                html += myReader["up"].ToString() == "1" ? " <img src='/images/ding.gif'/> " : "";
                // Hot articles get a blue link; the up, img and hot flags each add an icon around
                // the title.
                html += myReader["hot"].ToString() == "1" ? "<a href='/Help/" + XmlClass.GetSystemSet("HelpTemplateViewStateName") + "_" + myReader["helpkindid"].ToString() + "_" + myReader["helpid"].ToString() + ".html' style='color:blue'>" + GlobalDB.CleanString.FormatTit(myReader["title"].ToString(), 32) + "</a>" : "<a href='/Help/" + XmlClass.GetSystemSet("HelpTemplateViewStateName") + "_" + myReader["helpkindid"].ToString() + "_" + myReader["helpid"].ToString() + ".html'>" + GlobalDB.CleanString.FormatTit(myReader["title"].ToString(), 32) + "</a>";
                html += myReader["img"].ToString() == "1" ? " <img src='/images/tu.gif'/>" : "";
                html += myReader["hot"].ToString() == "1" ? " <img src='/images/gif/20060905030333630.gif'/>" : "";
                html += "</div>";
            }
            myReader.Close();
            myConn.Close();
        }
        html += "<div style='height:5px;'></div>";
        html += "</div>";
        return html;
    }


    protected void WriteHelpListBtn_Click(object sender, EventArgs e)//生成帮助中心分类列表HTML
    {
        Label1.Text = "";
        string Html_ListHtml = GlobalDB.GetFileHtml("/HtmlTemplate/Help/Help_ListHtml.htm");
        string Html_Header = GlobalDB.GetFileHtml("/HtmlTemplate/Header.htm");
        string Html_Footer = GlobalDB.GetFileHtml("/HtmlTemplate/Footer.htm");
        System.Data.DataTable dt = XmlClass.GetDataSetByXml("~/App_Data/Footer.xml").Tables[0];
        Html_Footer = Html_Footer.Replace("<$Footer$>", dt.Rows[0]["Footer"].ToString());
        dt.Clear();

        Html_ListHtml = Html_ListHtml.Replace("<$Header$>", Html_Header);
        Html_ListHtml = Html_ListHtml.Replace("<$Footer$>", Html_Footer);

        //绑定分类列表
        using (SqlConnection myConn = new SqlConnection(GlobalDB.tb.SqlConnString))
        {
            string myQuery = "select * from xx_helpkind";
            SqlCommand myComm = new SqlCommand(myQuery, myConn);
            myConn.Open();
            SqlDataReader myReader = myComm.ExecuteReader();
            while (myReader.Read())
            {
                // The outer reader keeps myConn busy while it is open, so the articles of each
                // kind are read over a second connection.
                using (SqlConnection myConn1 = new SqlConnection(GlobalDB.tb.SqlConnString))
                {
                    string List="";
                    // Pinned articles (up = 1) come first, then the latest edits; there is no TOP
                    // limit, so every article of the kind is listed.
                    string myQuery1 = "select * from helpinfo where helpkindid=@helpkindid order by up desc,editdate desc";
                    SqlCommand myComm1 = new SqlCommand(myQuery1, myConn1);
                    myComm1.Parameters.AddWithValue("@helpkindid", myReader["kindid"].ToString());
                    myConn1.Open();
                    SqlDataReader myReader1 = myComm1.ExecuteReader();
                    while (myReader1.Read())//绑定信息列表
                    {
                        List += "<div class='CarListDiv'>";
                        List += "<div class='Tit'><img src='/images/next.gif'/> ";
                        List += myReader1["img"].ToString() == "1" ? " <img src='/images/tu.gif'/> " : "";
                        List += myReader1["up"].ToString() == "1" ? "<a href='/Help/" + XmlClass.GetSystemSet("HelpTemplateViewStateName") + "_" + myReader1["helpkindid"].ToString() + "_" + myReader1["helpid"].ToString() + ".html' style='color:blue'>" + myReader1["title"].ToString() + "</a>" : "<a href='/Help/" + XmlClass.GetSystemSet("HelpTemplateViewStateName") + "_" + myReader1["helpkindid"].ToString() + "_" + myReader1["helpid"].ToString() + ".html'>" + myReader1["title"].ToString() + "</a>";
                        List += myReader1["hot"].ToString() == "1" ? " <img src='/images/gif/20060905030333630.gif'/>" : "";
                        List += myReader1["up"].ToString() == "1" ? " <img src='/images/ding.gif'/> " : "";
                        List += "</div>";
                        List += "<div class='Data'>";
                        // The entry date is turned into a string and parsed back before being
                        // shown as yyyy-MM-dd.
                        List += "[" + Convert.ToDateTime(myReader1["indate"].ToString()).ToString("yyyy-MM-dd") + "]";
                        List += "</div>";
                        List += "<div class='clear'></div>";
                        List += "</div>";
                    }
                    myReader1.Close();
                    myConn1.Close();

                    // Strings cannot change, so Html_ListHtml keeps its placeholders and every
                    // kind starts from a fresh copy of the template.
                    string Html = Html_ListHtml;
                    Html = Html.Replace("<$List$>", List);
                    Html = Html.Replace("<$WebAddress$>", GetWebAddressHtml(myReader["kindid"].ToString()));//地址栏
                    Html = Html.Replace("<$CarRightTypeHtml$>", GetCarRigthTypeHtml());
                    Html = Html.Replace("<$CarRightHtml$>", GetCarRigth1Html("ALL", "10", "热点资讯", "hot"));
                    Html = Html.Replace("<$WebTitle$>", XmlClass.GetSystemSet("WebTitle") + " - 帮助中心 - " + myReader["kindname"].ToString() + "-示例站点");
                    // The file is named <HelpTemplateListStateName>_<kindid>.html, the same form
                    // the kind links in the other helpers point to.
                    string filename = XmlClass.GetSystemSet("HelpTemplateListStateName") + "_" + myReader["kindid"].ToString() +".html";
                    string path = Server.MapPath("~/Help/");
                    GlobalDB.WriteFile(Html, path, filename);
                    Label1.Text += filename + " ok!<br/>";
                }
            }
            myReader.Close();
            myConn.Close();
        }

        GridView1.Visible = false;
        AspNetPager1.Visible = false;
        NoDataLabel.Visible = false;
    }
    protected string GetWebAddressHtml(string KindID)//网站地址栏代码
    {
        // The breadcrumb always starts with the home and help-centre links; an unknown kind id
        // adds nothing after them.
        string html = "<img src='/images/gif/20060905025707577.gif' style='vertical-align: middle;'/> <a href='/'>网站首页</a> > <a href='/Help/'>帮助中心</a> > ";

        using (SqlConnection myConn = new SqlConnection(GlobalDB.tb.SqlConnString))
        {
            string myQuery = "select * from xx_helpkind where kindid=@kindid";
            SqlCommand myComm = new SqlCommand(myQuery, myConn);
            myComm.Parameters.AddWithValue("@kindid", KindID);
            myConn.Open();
            SqlDataReader myReader = myComm.ExecuteReader();
            while (myReader.Read())
            {
                html += "<a href='/Help/" + XmlClass.GetSystemSet("HelpTemplateListStateName") + "_" + myReader["kindid"].ToString() + ".html'>" + myReader["kindname"].ToString() + "</a>";
            }
            myReader.Close();
            myConn.Close();
        }
        return html;
    }
    protected string GetCarRigthTypeHtml()
    {
        int i = 1;
        string html = "<div class='CarRightType'>";
        html += "<div class='Tit'><img src='/images/gif/20060905030432938.gif'> 分类导航</div>";
        html += "<div class='TypeView'>";
        using (SqlConnection myConn1 = new SqlConnection(GlobalDB.tb.SqlConnString))
        {
            string myQuery1 = "select * from xx_helpkind order by orderby";
            SqlCommand myComm1 = new SqlCommand(myQuery1, myConn1);
            myConn1.Open();
            SqlDataReader myReader1 = myComm1.ExecuteReader();
            while (myReader1.Read())
            {
                html += "<img src='/images/next.gif'/>"
                    + "<a href='/Help/" + XmlClass.GetSystemSet("HelpTemplateListStateName") + "_" + myReader1["kindid"].ToString() + ".html'>" + myReader1["kindname"].ToString() + "</a> ";
                // A line break follows every third kind: with 7 kinds the breaks come after the
                // 3rd and the 6th.
                if (i == 3)
                {
                    html += "<br/>";
                    i = 0;
                }
                i++;
            }
            myReader1.Close();
            myConn1.Close();
        }
        html += "</div>";
        html += "<div style='height:5px;'></div>";
        html += "</div>";
        return html;
    }
    protected void WriteHelpViewBtn_Click(object sender, EventArgs e)//生成帮助中心详细页HTML
    {
        Label1.Text = "";
        string Html_ViewHtml = GlobalDB.GetFileHtml("/HtmlTemplate/Help/Help_ViewHtml.htm");
        string Html_Header = GlobalDB.GetFileHtml("/HtmlTemplate/Header.htm");
        string Html_Footer = GlobalDB.GetFileHtml("/HtmlTemplate/Footer.htm");
        System.Data.DataTable dt = XmlClass.GetDataSetByXml("~/App_Data/Footer.xml").Tables[0];
        Html_Footer = Html_Footer.Replace("<$Footer$>", dt.Rows[0]["Footer"].ToString());
        dt.Clear();

        Html_ViewHtml = Html_ViewHtml.Replace("<$Header$>", Html_Header);
        Html_ViewHtml = Html_ViewHtml.Replace("<$Footer$>", Html_Footer);
        using (SqlConnection myConn = new SqlConnection(GlobalDB.tb.SqlConnString))
        {
            // Every article gets its own page, with no filter and no order.
            string myQuery = "select * from HelpInfo";
            SqlCommand myComm = new SqlCommand(myQuery, myConn);
            myConn.Open();
            SqlDataReader myReader = myComm.ExecuteReader();
            while (myReader.Read())
            {
                // Each article starts from an unchanged copy of the prepared template.
                string Html = Html_ViewHtml;
                Html = Html.Replace("<$Title$>", myReader["title"].ToString());
                Html = Html.Replace("<$WebHttp$>", XmlClass.GetSystemSet("WebHttp").Replace("http://", "").Replace("/", ""));
                Html = Html.Replace("<$InDate$>", Convert.ToDateTime(myReader["indate"]).ToString("yyyy-MM-dd"));
                Html = Html.Replace("<$Source$>", "系统");//来自
                Html = Html.Replace("<$TypeText$>", myReader["kindname"].ToString());
                // The article body goes into the page as stored, markup included.
                Html = Html.Replace("<$Detail$>", myReader["detail"].ToString());
                Html = Html.Replace("<$KindID$>", myReader["helpkindid"].ToString());
                Html = Html.Replace("<$TypeList$>", GetTypeList(myReader["helpkindid"].ToString()));

                // The breadcrumb ends with the kind link followed by the article title as plain
                // text.
                Html = Html.Replace("<$WebAddress$>", GetWebAddressHtml(myReader["helpkindid"].ToString()) + " > " + myReader["title"].ToString());//地址栏
                Html = Html.Replace("<$CarRightTypeHtml$>", GetCarRigthTypeHtml());

                Html = Html.Replace("<$CarRightHtml$>", GetCarRigth1Html("ALL", "10", "最新资讯", "new"));
                Html = Html.Replace("<$WebTitle$>", myReader["title"].ToString() + " - 帮助中心 - " + XmlClass.GetSystemSet("WebTitle"));
                // The name <HelpTemplateViewStateName>_<helpkindid>_<helpid>.html is the one every
                // article link in the helpers points to.
                string filename = XmlClass.GetSystemSet("HelpTemplateViewStateName") + "_" + myReader["helpkindid"].ToString() + "_" + myReader["helpid"].ToString() + ".html";
                string path = Server.MapPath("~/Help/");
                GlobalDB.WriteFile(Html, path, filename);
                Label1.Text += filename + " ok!<br/>";
            }
            myReader.Close();
            myConn.Close();
        }

        GridView1.Visible = false;
        AspNetPager1.Visible = false;
        NoDataLabel.Visible = false;
    }
    protected string GetTypeList(string KindID)
    {
        string detail = "";
        using (SqlConnection myConn = new SqlConnection(GlobalDB.tb.SqlConnString))
        {
            // Lists the six most recently edited articles of the kind; the current article is not
            // excluded, so it can appear in its own list.
            string myQuery = "select top 6 * from helpinfo where helpkindid=@helpkindid order by editdate desc";
            SqlCommand myComm = new SqlCommand(myQuery, myConn);
            myComm.Parameters.AddWithValue("@helpkindid", KindID);
            myConn.Open();
            SqlDataReader myReader = myComm.ExecuteReader();
            while (myReader.Read())
            {
                detail += "<img src='/images/menu_tree2.gif'/> <a href='/Help/" + XmlClass.GetSystemSet("HelpTemplateViewStateName") + "_" + myReader["helpkindid"].ToString() + "_" + myReader["helpid"].ToString() + ".html' target='_blank'>" + myReader["title"].ToString() + "</a><br/>";
            }
            myReader.Close();
            myConn.Close();
        }
        return detail;
    }
}
