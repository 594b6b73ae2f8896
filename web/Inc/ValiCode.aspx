<%@ Page Language="C#" EnableViewState="false" %>
<%@ Import Namespace="System.Drawing" %>
<%@ Import Namespace="System.Drawing.Imaging" %>
<script runat="server">
    // 验证码：四位随机数字画成图片，存入 Session["ValiCode"]
    protected void Page_Load(object sender, EventArgs e)
    {
        string code = new Random().Next(10000).ToString("0000");
        Session["ValiCode"] = code;
        Response.Cache.SetCacheability(HttpCacheability.NoCache);
        Response.ContentType = "image/png";
        using (Bitmap img = new Bitmap(60, 22))
        using (Graphics g = Graphics.FromImage(img))
        using (Font font = new Font(FontFamily.GenericSansSerif, 12, FontStyle.Bold))
        using (System.IO.MemoryStream ms = new System.IO.MemoryStream())
        {
            g.Clear(Color.White);
            g.DrawString(code, font, Brushes.DarkRed, 4, 2);
            img.Save(ms, ImageFormat.Png);
            Response.BinaryWrite(ms.ToArray());
        }
        Response.End();
    }
</script>
