/*
 * Creates a help article from the rich-text editor content. On submit it can first download remote
 * images referenced in the content into /UpFiles/Help/ and point their src at the local copy, and
 * it can strip anchor tags. It then inserts an xx_HelpInfo row through the LINQ data context. The
 * chosen category is kept in Session["HelpKindID"], and BindKindList reads it to preselect the
 * same category the next time the page opens.
 */
using System;
using System.Net;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text.RegularExpressions;
using System.Data.SqlClient;

public partial class Admin_xx_helpadd : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (this.Page.IsPostBack == false)
        {
            BindKindList();
        }
    }

    protected void AddBtn_Click(object sender, EventArgs e)
    {
        //检查图片
        if (AutoImagesCheck.Checked == true)
        {
            // Captures the src value either inside matching single or double quotes, using the
            // backreference to the opening quote, or unquoted up to whitespace or '>'. Both forms
            // fill the named group src.
            Regex objReg = new Regex(@"src\s*=\s*(?:([""'])(?<src>[^""']+)\1|(?<src>[^\s>]+))",
            RegexOptions.IgnoreCase | RegexOptions.Singleline);
            MatchCollection images = objReg.Matches(Editor1.Value);

            foreach (Match m in images)
            {
                string img = m.Groups["src"].Value;
                string newimg = img;
                if (img.ToLower().StartsWith("http://")) //如果是网络图片，下载保存到本地
                {
                    string ext = "." + img.Substring(img.LastIndexOf(".") + 1); //扩展名,如.xx
                    if (!Regex.IsMatch(ext, @"^\.(jpg|jpeg|gif|png|bmp)$", RegexOptions.IgnoreCase)) continue; //只保存图片文件
                    string savepath = HttpContext.Current.Server.MapPath("/UpFiles/Help/");
                    // The file name is the current time in the yyyyMMddHHmmssfff pattern, which is
                    // 17 digits down to milliseconds, followed by the extension.
                    string filename = DateTime.Now.ToString("yyyyMMddHHmmssfff") + ext;
                    savepath += filename; //文件物理路径
                    newimg = "/UpFiles/Help/" + filename; //新图片相对网址
                    WebClient mywebclient = new WebClient();
                    mywebclient.DownloadFile(img, savepath); //执行下载
                    // Every occurrence of this URL in the content is replaced by the local
                    // relative path.
                    Editor1.Value = Editor1.Value.ToString().Replace(img, newimg);
                }
            }
        }

        //清除内容中的超级链接
        if (AutoFormatLinkCheck.Checked == true)
        {
            // Removes opening and closing anchor tags, ignoring case, but keeps the link text
            // between them.
            Regex r = new Regex(@"(?i)</?a[^>]*>");
            Editor1.Value = r.Replace(Editor1.Value, "");
        }
        string helptitle = GlobalDB.CleanString.InputText(TitleText.Text, TitleText.Text.Length);
        int helpkind = Convert.ToInt32(KindList.SelectedValue.ToString());
        // Each check box becomes a 1 or 0 flag stored on the new row.
        int helpnew = NewCheck.Checked == true ? 1 : 0;
        int helphot = HotCheck.Checked == true ? 1 : 0;
        int helpup = UpCheck.Checked == true ? 1 : 0;
        int helpimg = ImgCheck.Checked == true ? 1 : 0;
        string helpdetail = Editor1.Value.ToString();

        //写入新的信息。
        if (helpkind != 0)
        {
            using (DBClassesDataContext mydata = new DBClassesDataContext())
            {
                xx_HelpInfo myinfo = new xx_HelpInfo();
                myinfo.Title = helptitle;
                myinfo.HelpKindID = helpkind;
                myinfo.Detail = helpdetail;
                myinfo.Up = helpup;
                myinfo.Img = helpimg;
                myinfo.New = helpnew;
                myinfo.Hot = helphot;
                myinfo.Hits = 0;
                myinfo.InDate = DateTime.Now;
                myinfo.EditDate = DateTime.Now;
                mydata.xx_HelpInfo.InsertOnSubmit(myinfo);
                mydata.SubmitChanges();
            }
            // Kept in the session so BindKindList preselects this category on the next visit.
            Session["HelpKindID"] = helpkind.ToString();
            Response.Redirect("xx_helplist.aspx");
        }
        else
        {
            ClientScript.RegisterStartupScript(this.GetType(), "", "<script>alert('请选择帮助类别！');</script>");
        }
    }

    /// <summary>
    /// 信息类别
    /// </summary>
    protected void BindKindList()
    {
        KindList.Items.Clear();
        // This placeholder has the value "0", which AddBtn_Click treats as no category chosen.
        KindList.Items.Add(new ListItem("选择信息类别", "0"));
        using (SqlConnection conn = new SqlConnection(GlobalDB.tb.SqlConnString))
        {
            string sql = "select * from xx_helpkind order by orderby";
            SqlCommand myCmd = new SqlCommand(sql, conn);
            conn.Open();
            SqlDataReader myRead;

            myRead = myCmd.ExecuteReader();

            while (myRead.Read())
            {
                KindList.Items.Add(new ListItem(myRead["kindname"].ToString(), myRead["kindid"].ToString()));
            }

            myRead.Close();
            conn.Close();
        }
        // The empty catch covers both a missing session value, where ToString on null throws, and
        // a stored id that is not in the list, where setting SelectedValue throws.
        try
        {
            KindList.SelectedValue = Session["HelpKindID"].ToString();
        }
        catch { }
    }
}
