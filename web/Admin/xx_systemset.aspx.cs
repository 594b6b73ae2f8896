/*
 * Loads one row of site settings from the settings XML file into the form controls on the first
 * request, and writes the form back to that file when the save button is clicked. The save handler
 * rereads the file, makes sure every setting column exists, and overwrites row 0 with the cleaned
 * form values and fixed image paths. It then runs the image uploads and writes the whole table
 * back. UpPhoto saves each chosen JPEG under a fixed name in the upload folder, so the image paths
 * stored in the file never change. Loading must happen only before any edits, or it would replace
 * what the admin typed.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.IO;
public partial class Admin_xx_systemset : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // Binding happens only on the first request because Page_Load runs before EditBtn_Click on
        // a postback. Rebinding then would reset the controls to the stored values, and the click
        // would save the old settings back.
        if (!Page.IsPostBack)
        {
            BindSetData();
        }
    }
    /// <summary>
    /// Copies the fields of the first row of the settings table into the controls: text boxes
    /// through Text and list controls through SelectedValue. Each field has its own try, so a
    /// missing column, a missing row or a stored value that is not among a list's items leaves only
    /// that control at its markup default. The other controls still load.
    /// </summary>
    protected void BindSetData()
    {
        // Row 0 is the only row used, here and by the save. If the file has no rows, every read
        // below throws and is swallowed, so the whole form shows its markup defaults.
        DataTable dt = XmlClass.GetDataSetByXml("~/App_Data/SystemSet.xml").Tables[0];
        #region 网站参数
        try
        {
            // A column that exists but holds DBNull in row 0 gives an empty string through
            // ToString, not an exception, so the box just shows empty.
            WebTitleText.Text = dt.Rows[0]["WebTitle"].ToString(); //标题
        }
        catch
        {
        }
        try
        {
            WebHttpText.Text = dt.Rows[0]["WebHttp"].ToString();//域名
        }
        catch
        {
        }
        try
        {
            WebKeyWordsText.Text = dt.Rows[0]["WebKeyWords"].ToString(); //关键字
        }
        catch
        {
        }
        try
        {
            WebDescriptionText.Text = dt.Rows[0]["WebDescription"].ToString();//描述
        }
        catch
        {
        }
        try
        {
            // The banner link is loaded as text, but the banner image path itself is not shown in
            // any control. The save always writes a fixed path for it.
            WebBannerLinkText.Text = dt.Rows[0]["WebBannerLink"].ToString();//banner链接
        }
        catch
        {
        }
        #endregion
        #region 会员参数
        // SelectedValue throws when the stored text equals none of the list's item values. The
        // catch then leaves the list on whatever item the markup selected.
        try
        {
            UserRegCheck.SelectedValue = dt.Rows[0]["UserRegCheck"].ToString();//会员开放
        }
        catch
        {
        }
        try
        {
            UserLoginMailCheck.SelectedValue = dt.Rows[0]["UserLoginMailCheck"].ToString();//登录发送邮件
        }
        catch
        {
        }
        try
        {
            UserRegAddCheck.SelectedValue = dt.Rows[0]["UserRegAddCheck"].ToString();//注册发送奖金
        }
        catch
        {
        }
        try
        {
            // Money and count settings are shown exactly as stored. Nothing here parses them as
            // numbers, so any text in the file appears unchanged in the box.
            UserRegAddMoneyText.Text = dt.Rows[0]["UserRegAddMoney"].ToString();//会员注册奖金
        }
        catch
        {
        }
        try
        {
            UserRegAddFBDText.Text = dt.Rows[0]["UserRegAddFBD"].ToString(); //会员注册发帖币
        }
        catch
        {
        }
        try
        {
            UserIndexLink1NameText.Text = dt.Rows[0]["UserIndexLink1Name"].ToString();//个人中心赚钱教程名称
        }
        catch
        {
        }
        try
        {
            UserIndexLink1HttpText.Text = dt.Rows[0]["UserIndexLink1Http"].ToString();//个人中心赚钱教程地址
        }
        catch
        {
        }
        try
        {
            UserRegSendMail1NameText.Text = dt.Rows[0]["UserRegSendMail1Name"].ToString();//邮件发送帐号
        }
        catch
        {
        }
        try
        {
            UserRegSendMail1PassText.Text = dt.Rows[0]["UserRegSendMail1Pass"].ToString();//邮件发送密码
        }
        catch
        {
        }
        try
        {
            UserRegSendMail1SmtpText.Text = dt.Rows[0]["UserRegSendMail1Smtp"].ToString();//邮件发送服务器
        }
        catch
        {
        }
        #endregion
        #region 任务参数
        try
        {
            // There are three task mail senders, numbered 1 to 3, each with an account, a password
            // and a server. The save writes them back under these same column names.
            RenWuSendMail1NameText.Text = dt.Rows[0]["RenWuSendMail1Name"].ToString();//邮件发送帐号
        }
        catch
        {
        }
        try
        {
            RenWuSendMail1PassText.Text = dt.Rows[0]["RenWuSendMail1Pass"].ToString();//邮件发送密码
        }
        catch
        {
        }
        try
        {
            RenWuSendMail1SmtpText.Text = dt.Rows[0]["RenWuSendMail1Smtp"].ToString();//邮件发送服务器
        }
        catch
        {
        }
        try
        {
            RenWuSendMail2NameText.Text = dt.Rows[0]["RenWuSendMail2Name"].ToString();//邮件发送帐号
        }
        catch
        {
        }
        try
        {
            RenWuSendMail2PassText.Text = dt.Rows[0]["RenWuSendMail2Pass"].ToString();//邮件发送密码
        }
        catch
        {
        }
        try
        {
            RenWuSendMail2SmtpText.Text = dt.Rows[0]["RenWuSendMail2Smtp"].ToString();//邮件发送服务器
        }
        catch
        {
        }
        try
        {
            RenWuSendMail3NameText.Text = dt.Rows[0]["RenWuSendMail3Name"].ToString();//邮件发送帐号
        }
        catch
        {
        }
        try
        {
            RenWuSendMail3PassText.Text = dt.Rows[0]["RenWuSendMail3Pass"].ToString();//邮件发送密码
        }
        catch
        {
        }
        try
        {
            RenWuSendMail3SmtpText.Text = dt.Rows[0]["RenWuSendMail3Smtp"].ToString();//邮件发送服务器
        }
        catch
        {
        }
        #endregion
        #region 支付参数
        // The on/off choice for the payment account uses a list like the member switches. The
        // account, partner, key, card URL and number fields below are plain text boxes.
        try
        {
            AliPayCheck.SelectedValue = dt.Rows[0]["AliPayCheck"].ToString();//开启关闭
        }
        catch
        {
        }
        try
        {
            AliPayNameText.Text = dt.Rows[0]["AliPayName"].ToString();//支付宝帐户
        }
        catch
        {
        }
        try
        {
            AliPayPartnerText.Text = dt.Rows[0]["AliPayPartner"].ToString();//交易号
        }
        catch
        {
        }
        try
        {
            AliPayKeyText.Text = dt.Rows[0]["AliPayKey"].ToString();//安全校验码
        }
        catch
        {
        }
        try
        {
            TaoBaoBuyCardUrlText.Text = dt.Rows[0]["TaoBaoBuyCardUrl"].ToString();//淘宝天猫充值卡购买地址
        }
        catch
        {
        }
        try
        {
            PaiPaiBuyCardUrlText.Text = dt.Rows[0]["PaiPaiBuyCardUrl"].ToString();//拍拍购买充值卡购买地址
        }
        catch
        {
        }
        try
        {
            AliPayNumberText.Text = dt.Rows[0]["AliPayNumber"].ToString();//支付宝安全校验码
        }
        catch
        {
        }
        try
        {
            TenPayNumberText.Text = dt.Rows[0]["TenPayNumber"].ToString();//财富通安全校验码
        }
        catch
        {
        }
        #endregion
        #region 任务参数
        // The task rules below are separate columns from the task mail senders above, even though
        // both regions carry the same title.
        try
        {
            RenWuFaBuCheck.SelectedValue = dt.Rows[0]["RenWuFaBuCheck"].ToString();//任务开放
        }
        catch
        {
        }
        try
        {
            RenWuBasicNumText.Text = dt.Rows[0]["RenWuBasicNum"].ToString();//任务基数
        }
        catch
        {
        }
        try
        {
            RenWuUserNewRenWuNumText.Text = dt.Rows[0]["RenWuUserNewRenWuNum"].ToString();//每日发布任务数量
        }
        catch
        {
        }
        // Notice and auto-processing are list selections, so a stored value shows only if it
        // equals one of those lists' item values.
        try
        {
            RenWuStateNoticeList.SelectedValue = dt.Rows[0]["RenWuStateNotice"].ToString();//通知任务状态
        }
        catch
        {
        }
        try
        {
            RenWuAutoList.SelectedValue = dt.Rows[0]["RenWuAuto"].ToString();//自动处理
        }
        catch
        {
        }
        // The upper and lower bounds for money and timeout days load into separate boxes, and the
        // save writes each one back on its own.
        try
        {
            RenWuMoneyMaxText.Text = dt.Rows[0]["RenWuMoneyMax"].ToString();//任务金额上限
        }
        catch
        {
        }
        try
        {
            RenWuMoneySmallText.Text = dt.Rows[0]["RenWuMoneySmall"].ToString();//任务金额下限
        }
        catch
        {
        }
        try
        {
            RenWuAutoTimeMaxText.Text = dt.Rows[0]["RenWuAutoTimeMax"].ToString();//任务超时上限天
        }
        catch
        {
        }
        try
        {
            RenWuAutoTimeSmallText.Text = dt.Rows[0]["RenWuAutoTimeSmall"].ToString();//任务超时下限天
        }
        catch
        {
        }
        #endregion
        #region 在线客服
        // The four support contact boxes load independently of one another, so one missing column
        // leaves only its own box empty.
        try
        {
            ServiceQQ1Text.Text = dt.Rows[0]["ServiceQQ1"].ToString();//在线客服1
        }
        catch
        {
        }
        try
        {
            ServiceQQ2Text.Text = dt.Rows[0]["ServiceQQ2"].ToString();//在线客服2
        }
        catch
        {
        }
        try
        {
            ServiceQQ3Text.Text = dt.Rows[0]["ServiceQQ3"].ToString();//在线客服3
        }
        catch
        {
        }
        try
        {
            ServiceQQ4Text.Text = dt.Rows[0]["ServiceQQ4"].ToString();//在线客服4
        }
        catch
        {
        }
        #endregion
        #region 帮助中心
        // The template choice is a list, while the list-page and view-page names below are free
        // text. The help banner image paths are never loaded into any control.
        try
        {
            HelpTemplateList.SelectedValue = dt.Rows[0]["HelpTemplate"].ToString();//帮助中心模板
        }
        catch
        {
        }
        try
        {
            HelpTemplateListStateNameText.Text = dt.Rows[0]["HelpTemplateListStateName"].ToString();//列表页
        }
        catch
        {
        }
        try
        {
            HelpTemplateViewStateNameText.Text = dt.Rows[0]["HelpTemplateViewStateName"].ToString();//内容页
        }
        catch
        {
        }
        #endregion
        #region 首页导航
        // The four footer link titles and the count of links shown are read as text, like the
        // other fields.
        try
        {
            DefBotList1TitleText.Text = dt.Rows[0]["DefBotList1Title"].ToString();//link1
        }
        catch
        {
        }
        try
        {
            DefBotList2TitleText.Text = dt.Rows[0]["DefBotList2Title"].ToString();//link2
        }
        catch
        {
        }
        try
        {
            DefBotList3TitleText.Text = dt.Rows[0]["DefBotList3Title"].ToString();//link3
        }
        catch
        {
        }
        try
        {
            DefBotList4TitleText.Text = dt.Rows[0]["DefBotList4Title"].ToString();//link4
        }
        catch
        {
        }
        try
        {
            DefBotListNumText.Text = dt.Rows[0]["DefBotListNum"].ToString();//底部显示个数
        }
        catch
        {
        }
        #endregion
        // Empties only the in-memory table after the controls are filled. The XML file is not
        // changed, and the controls keep their values.
        dt.Clear();

    }
    /// <summary>
    /// Saves the form. It rereads the settings file instead of reusing a table from the load, so
    /// any column in the file that the form does not show is carried into the rewritten file
    /// unchanged. The steps run in a fixed order: collect values, ensure columns, assign row 0,
    /// upload images, write the file, then register the alert.
    /// </summary>
    protected void EditBtn_Click(object sender, EventArgs e)
    {


        // The fresh read also picks up anything written to the file since the page was first
        // shown. Only the columns assigned below are overwritten.
        DataTable drSet = XmlClass.GetDataSetByXml("~/App_Data/SystemSet.xml").Tables[0];
        #region 网站参数
        // Every free-text field goes through GlobalDB.CleanString.InputText with the text's own
        // current length as the second argument. List controls further down take SelectedValue
        // directly, without that call.
        string cmdWebTitle = GlobalDB.CleanString.InputText(WebTitleText.Text, WebTitleText.Text.Length); //标题
        string cmdWebHttp = GlobalDB.CleanString.InputText(WebHttpText.Text, WebHttpText.Text.Length);//域名
        string cmdWebKeyWords = GlobalDB.CleanString.InputText(WebKeyWordsText.Text, WebKeyWordsText.Text.Length); //关键字
        string cmdWebDescription = GlobalDB.CleanString.InputText(WebDescriptionText.Text, WebDescriptionText.Text.Length);//描述
        // The logo and banner paths are fixed and always written, whether or not a new image was
        // uploaded. They match the names UpPhoto is given for LogoFileUpload and BannerFileUpload
        // below.
        string cmdWebLogoFileName = "/upfiles/weblogo.jpg";//logo
        string cmdWebBannerFileName = "/upfiles/webbanner.jpg";//banner
        string cmdWebBannerLink = GlobalDB.CleanString.InputText(WebBannerLinkText.Text, WebBannerLinkText.Text.Length);//banner链接
        #endregion
        #region 会员参数
        // SelectedValue returns an empty string when the list has nothing selected, and that empty
        // string is what gets saved.
        string cmdUserRegCheck = UserRegCheck.SelectedValue.ToString();//会员开放
        string cmdUserLoginMailCheck = UserLoginMailCheck.SelectedValue.ToString();//会员登录提示
        string cmdUserRegAddCheck = UserRegAddCheck.SelectedValue.ToString();//会员注册赠送奖金
        string cmdUserRegAddMoney = GlobalDB.CleanString.InputText(UserRegAddMoneyText.Text, UserRegAddMoneyText.Text.Length);//会员注册赠送奖金数量
        string cmdUserRegAddFBD = GlobalDB.CleanString.InputText(UserRegAddFBDText.Text, UserRegAddFBDText.Text.Length);//会员注册赠送帖币数量
        string cmdUserIndexLink1Name = GlobalDB.CleanString.InputText(UserIndexLink1NameText.Text, UserIndexLink1NameText.Text.Length);//个人中心赚钱教程名称
        string cmdUserIndexLink1Http = GlobalDB.CleanString.InputText(UserIndexLink1HttpText.Text, UserIndexLink1HttpText.Text.Length);//个人中心赚钱教程地址         
        string cmdUserRegSendMail1Name = GlobalDB.CleanString.InputText(UserRegSendMail1NameText.Text, UserRegSendMail1NameText.Text.Length);//邮件发送帐号        
        string cmdUserRegSendMail1Pass = GlobalDB.CleanString.InputText(UserRegSendMail1PassText.Text, UserRegSendMail1PassText.Text.Length);//邮件发送密码        
        string cmdUserRegSendMail1Smtp = GlobalDB.CleanString.InputText(UserRegSendMail1SmtpText.Text, UserRegSendMail1SmtpText.Text.Length);//邮件发送服务器
        #endregion
        #region 任务参数
        string cmdRenWuSendMail1Name = GlobalDB.CleanString.InputText(RenWuSendMail1NameText.Text, RenWuSendMail1NameText.Text.Length);//邮件发送帐号        
        string cmdRenWuSendMail1Pass = GlobalDB.CleanString.InputText(RenWuSendMail1PassText.Text, RenWuSendMail1PassText.Text.Length);//邮件发送密码        
        string cmdRenWuSendMail1Smtp = GlobalDB.CleanString.InputText(RenWuSendMail1SmtpText.Text, RenWuSendMail1SmtpText.Text.Length);//邮件发送服务器        
        string cmdRenWuSendMail2Name = GlobalDB.CleanString.InputText(RenWuSendMail2NameText.Text, RenWuSendMail2NameText.Text.Length);//邮件发送帐号        
        string cmdRenWuSendMail2Pass = GlobalDB.CleanString.InputText(RenWuSendMail2PassText.Text, RenWuSendMail2PassText.Text.Length);//邮件发送密码        
        string cmdRenWuSendMail2Smtp = GlobalDB.CleanString.InputText(RenWuSendMail2SmtpText.Text, RenWuSendMail2SmtpText.Text.Length);//邮件发送服务器        
        string cmdRenWuSendMail3Name = GlobalDB.CleanString.InputText(RenWuSendMail3NameText.Text, RenWuSendMail3NameText.Text.Length);//邮件发送帐号        
        string cmdRenWuSendMail3Pass = GlobalDB.CleanString.InputText(RenWuSendMail3PassText.Text, RenWuSendMail3PassText.Text.Length);//邮件发送密码        
        string cmdRenWuSendMail3Smtp = GlobalDB.CleanString.InputText(RenWuSendMail3SmtpText.Text, RenWuSendMail3SmtpText.Text.Length);//邮件发送服务器
        #endregion
        #region 支付参数
        string cmdAliPayCheck = AliPayCheck.SelectedValue.ToString();//开启关闭
        string cmdAliPayName = GlobalDB.CleanString.InputText(AliPayNameText.Text, AliPayNameText.Text.Length);//支付宝帐户
        string cmdAliPayPartner = GlobalDB.CleanString.InputText(AliPayPartnerText.Text, AliPayPartnerText.Text.Length);//交易号
        string cmdAliPayKey = GlobalDB.CleanString.InputText(AliPayKeyText.Text, AliPayKeyText.Text.Length);//安全校验码
        string cmdTaoBaoBuyCardUrl = GlobalDB.CleanString.InputText(TaoBaoBuyCardUrlText.Text, TaoBaoBuyCardUrlText.Text.Length); //购买淘宝天猫充值卡
        string cmdPaiPaiBuyCardUrl = GlobalDB.CleanString.InputText(PaiPaiBuyCardUrlText.Text, PaiPaiBuyCardUrlText.Text.Length); //购买拍拍充值卡
        string cmdAliPayNumber = GlobalDB.CleanString.InputText(AliPayNumberText.Text, AliPayNumberText.Text.Length); //安全校验码
        string cmdTenPayNumber = GlobalDB.CleanString.InputText(TenPayNumberText.Text, TenPayNumberText.Text.Length); //安全校验码
        #endregion
        #region 任务参数
        // Task switches come from SelectedValue. The numeric-looking limits below are cleaned text
        // and are never parsed to numbers here.
        string cmdRenWuFaBuCheck = RenWuFaBuCheck.SelectedValue.ToString();//任务开放
        string cmdRenWuBasicNum = GlobalDB.CleanString.InputText(RenWuBasicNumText.Text, RenWuBasicNumText.Text.Length);//任务基数
        string cmdRenWuUserNewRenWuNum = GlobalDB.CleanString.InputText(RenWuUserNewRenWuNumText.Text, RenWuUserNewRenWuNumText.Text.Length);//每人每日发布任务数量
        string cmdRenWuStateNotice = RenWuStateNoticeList.SelectedValue.ToString();//通知任务状态
        string cmdRenWuAuto = RenWuAutoList.SelectedValue.ToString(); //自动处理
        string cmdRenWuMoneyMax = GlobalDB.CleanString.InputText(RenWuMoneyMaxText.Text, RenWuMoneyMaxText.Text.Length);//任务金额上限
        string cmdRenWuMoneySmall = GlobalDB.CleanString.InputText(RenWuMoneySmallText.Text, RenWuMoneySmallText.Text.Length);//任务金额下限
        string cmdRenWuAutoTimeMax = GlobalDB.CleanString.InputText(RenWuAutoTimeMaxText.Text, RenWuAutoTimeMaxText.Text.Length);//任务超时上限天
        string cmdRenWuAutoTimeSmall = GlobalDB.CleanString.InputText(RenWuAutoTimeSmallText.Text, RenWuAutoTimeSmallText.Text.Length);//任务超时下限天        
        #endregion
        #region 在线客服
        // The support contacts are cleaned the same way as the site fields and saved as text.
        string cmdServiceQQ1 = GlobalDB.CleanString.InputText(ServiceQQ1Text.Text, ServiceQQ1Text.Text.Length);//在线客服1
        string cmdServiceQQ2 = GlobalDB.CleanString.InputText(ServiceQQ2Text.Text, ServiceQQ2Text.Text.Length); //在线客服2
        string cmdServiceQQ3 = GlobalDB.CleanString.InputText(ServiceQQ3Text.Text, ServiceQQ3Text.Text.Length);//在线客服3
        string cmdServiceQQ4 = GlobalDB.CleanString.InputText(ServiceQQ4Text.Text, ServiceQQ4Text.Text.Length);//在线客服4
        #endregion
        #region 帮助中心
        string cmdHelpTemplate = HelpTemplateList.SelectedValue.ToString(); //模板
        // The five help banner paths are fixed like the logo path and match the file names passed
        // to UpPhoto. An upload therefore replaces the file at the path that is already stored.
        string cmdHelpIndexBanner1 = "/upfiles/helpindexbanner1.jpg"; //主页banner1
        string cmdHelpIndexBanner2 = "/upfiles/helpindexbanner2.jpg"; //主页banner2
        string cmdHelpIndexBanner3 = "/upfiles/helpindexbanner3.jpg"; //主页banner3
        string cmdHelpListBanner1 = "/upfiles/helplistbanner1.jpg"; //列表页banner
        string cmdHelpViewBanner1 = "/upfiles/helpviewbanner1.jpg"; //内容页banner
        string cmdHelpTemplateListStateName = GlobalDB.CleanString.InputText(HelpTemplateListStateNameText.Text, HelpTemplateListStateNameText.Text.Length);//列表页
        string cmdHelpTemplateViewStateName = GlobalDB.CleanString.InputText(HelpTemplateViewStateNameText.Text, HelpTemplateViewStateNameText.Text.Length);//内容页
        #endregion
        #region 公用设置
        // Footer link titles and the shown-count are saved as plain cleaned text. The count is
        // kept as a separate value beside the four titles.
        string cmdDefBotList1Title = GlobalDB.CleanString.InputText(DefBotList1TitleText.Text, DefBotList1TitleText.Text.Length);//link1
        string cmdDefBotList2Title = GlobalDB.CleanString.InputText(DefBotList2TitleText.Text, DefBotList2TitleText.Text.Length);//link2
        string cmdDefBotList3Title = GlobalDB.CleanString.InputText(DefBotList3TitleText.Text, DefBotList3TitleText.Text.Length);
        string cmdDefBotList4Title = GlobalDB.CleanString.InputText(DefBotList4TitleText.Text, DefBotList4TitleText.Text.Length);
        string cmdDefBotListNum = GlobalDB.CleanString.InputText(DefBotListNumText.Text, DefBotListNumText.Text.Length);//底部显示个数
        #endregion

        #region 更新XML文件中的设置
        // Columns.Add throws when a column of that name already exists, and the catch swallows
        // that, so each block only creates a column the file lacked. This must run before the row
        // assignments, because setting a value on a column that does not exist throws and would
        // stop the save. A newly added column starts as DBNull in existing rows until it is
        // assigned.
        try
        {
            drSet.Columns.Add("WebTitle", typeof(String));
        }
        catch
        {
        }
        try
        {
            drSet.Columns.Add("WebHttp", typeof(String));
        }
        catch
        {
        }
        try
        {
            drSet.Columns.Add("WebKeyWords", typeof(String));
        }
        catch
        {
        }
        try
        {
            drSet.Columns.Add("WebDescription", typeof(String));
        }
        catch
        {
        }
        try
        {
            // The image-path columns are never read by BindSetData, but they are still created so
            // the fixed paths can be stored in the file.
            drSet.Columns.Add("WebLogoFileName", typeof(String));
        }
        catch
        {
        }
        try
        {
            drSet.Columns.Add("WebBannerFileName", typeof(String));
        }
        catch
        {
        }
        try
        {
            drSet.Columns.Add("WebBannerLink", typeof(String));
        }
        catch
        {
        }
        try
        {
            drSet.Columns.Add("UserRegCheck", typeof(String));
        }
        catch
        {
        }
        try
        {
            drSet.Columns.Add("UserLoginMailCheck", typeof(String));
        }
        catch
        {
        }
        try
        {
            drSet.Columns.Add("UserRegAddCheck", typeof(String));
        }
        catch
        {
        }
        try
        {
            drSet.Columns.Add("UserRegAddMoney", typeof(String));
        }
        catch
        {
        }
        try
        {
            drSet.Columns.Add("UserRegAddFBD", typeof(String));
        }
        catch
        {
        }
        try
        {
            drSet.Columns.Add("UserIndexLink1Name", typeof(String));
        }
        catch
        {
        }
        try
        {
            drSet.Columns.Add("UserIndexLink1Http", typeof(String));
        }
        catch
        {
        }
        try
        {
            drSet.Columns.Add("UserRegSendMail1Name", typeof(String));
        }
        catch
        {
        }
        try
        {
            drSet.Columns.Add("UserRegSendMail1Pass", typeof(String));
        }
        catch
        {
        }
        try
        {
            drSet.Columns.Add("UserRegSendMail1Smtp", typeof(String));
        }
        catch
        {
        }
        try
        {
            drSet.Columns.Add("RenWuSendMail1Name", typeof(String));
        }
        catch
        {
        }
        try
        {
            drSet.Columns.Add("RenWuSendMail1Pass", typeof(String));
        }
        catch
        {
        }
        try
        {
            drSet.Columns.Add("RenWuSendMail1Smtp", typeof(String));
        }
        catch
        {
        }
        try
        {
            drSet.Columns.Add("RenWuSendMail2Name", typeof(String));
        }
        catch
        {
        }
        try
        {
            drSet.Columns.Add("RenWuSendMail2Pass", typeof(String));
        }
        catch
        {
        }
        try
        {
            drSet.Columns.Add("RenWuSendMail2Smtp", typeof(String));
        }
        catch
        {
        }
        try
        {
            drSet.Columns.Add("RenWuSendMail3Name", typeof(String));
        }
        catch
        {
        }
        try
        {
            drSet.Columns.Add("RenWuSendMail3Pass", typeof(String));
        }
        catch
        {
        }
        try
        {
            drSet.Columns.Add("RenWuSendMail3Smtp", typeof(String));
        }
        catch
        {
        }
        try
        {
            drSet.Columns.Add("AliPayCheck", typeof(String));
        }
        catch
        {
        }
        try
        {
            drSet.Columns.Add("AliPayName", typeof(String));
        }
        catch
        {
        }
        try
        {
            drSet.Columns.Add("AliPayPartner", typeof(String));
        }
        catch
        {
        }
        try
        {
            drSet.Columns.Add("AliPayKey", typeof(String));
        }
        catch
        {
        }
        try
        {
            drSet.Columns.Add("TaoBaoBuyCardUrl", typeof(String));
        }
        catch
        {
        }
        try
        {
            drSet.Columns.Add("PaiPaiBuyCardUrl", typeof(String));
        }
        catch
        {
        }
        try
        {
            drSet.Columns.Add("AliPayNumber", typeof(String));
        }
        catch
        {
        }
        try
        {
            drSet.Columns.Add("TenPayNumber", typeof(String));
        }
        catch
        {
        }
        try
        {
            drSet.Columns.Add("RenWuFaBuCheck", typeof(String));
        }
        catch
        {
        }
        try
        {
            drSet.Columns.Add("RenWuBasicNum", typeof(String));
        }
        catch
        {
        }
        try
        {
            drSet.Columns.Add("RenWuUserNewRenWuNum", typeof(String));
        }
        catch
        {
        }
        try
        {
            drSet.Columns.Add("RenWuStateNotice", typeof(String));
        }
        catch
        {
        }
        try
        {
            drSet.Columns.Add("RenWuAuto", typeof(String));
        }
        catch
        {
        }
        try
        {
            drSet.Columns.Add("RenWuMoneyMax", typeof(String));
        }
        catch
        {
        }
        try
        {
            drSet.Columns.Add("RenWuMoneySmall", typeof(String));
        }
        catch
        {
        }
        try
        {
            drSet.Columns.Add("RenWuAutoTimeMax", typeof(String));
        }
        catch
        {
        }
        try
        {
            drSet.Columns.Add("RenWuAutoTimeSmall", typeof(String));
        }
        catch
        {
        }
        try
        {
            drSet.Columns.Add("ServiceQQ1", typeof(String));
        }
        catch
        {
        }
        try
        {
            drSet.Columns.Add("ServiceQQ2", typeof(String));
        }
        catch
        {
        }
        try
        {
            drSet.Columns.Add("ServiceQQ3", typeof(String));
        }
        catch
        {
        }
        try
        {
            drSet.Columns.Add("ServiceQQ4", typeof(String));
        }
        catch
        {
        }
        try
        {
            drSet.Columns.Add("HelpTemplate", typeof(String));
        }
        catch
        {
        }
        // The help banner columns are created the same way, so older files without them gain the
        // columns on the first save.
        try
        {
            drSet.Columns.Add("HelpIndexBanner1", typeof(String));
        }
        catch
        {
        }
        try
        {
            drSet.Columns.Add("HelpIndexBanner2", typeof(String));
        }
        catch
        {
        }
        try
        {
            drSet.Columns.Add("HelpIndexBanner3", typeof(String));
        }
        catch
        {
        }
        try
        {
            drSet.Columns.Add("HelpListBanner1", typeof(String));
        }
        catch
        {
        }
        try
        {
            drSet.Columns.Add("HelpViewBanner1", typeof(String));
        }
        catch
        {
        }
        try
        {
            drSet.Columns.Add("HelpTemplateListStateName", typeof(String));
        }
        catch
        {
        }
        try
        {
            drSet.Columns.Add("HelpTemplateViewStateName", typeof(String));
        }
        catch
        {
        }
        try
        {
            drSet.Columns.Add("DefBotList1Title", typeof(String)); 
        }
        catch
        {
        }
        try
        {
            drSet.Columns.Add("DefBotList2Title", typeof(String));                     
        }
        catch
        {
        }        
        try
        {
            drSet.Columns.Add("DefBotList3Title", typeof(String));                      
        }
        catch
        {
        } 
        try
        {
            drSet.Columns.Add("DefBotList4Title", typeof(String));                      
        }
        catch
        {
        }
        try
        {
            drSet.Columns.Add("DefBotListNum", typeof(String));
        }
        catch
        {
        }  
        #endregion

        #region 修改节点内容
        // If the file had no row, Rows[0] throws here: nothing below runs, no image is uploaded
        // and the file is left as it was. Otherwise row 0 takes the collected strings, and columns
        // not named here keep their loaded values.
        drSet.Rows[0]["WebTitle"] = cmdWebTitle;
        drSet.Rows[0]["WebHttp"] = cmdWebHttp;
        drSet.Rows[0]["WebKeyWords"] = cmdWebKeyWords;
        drSet.Rows[0]["WebDescription"] = cmdWebDescription;
        drSet.Rows[0]["WebLogoFileName"] = cmdWebLogoFileName;
        drSet.Rows[0]["WebBannerFileName"] = cmdWebBannerFileName;
        drSet.Rows[0]["WebBannerLink"] = cmdWebBannerLink;
        drSet.Rows[0]["UserRegCheck"] = cmdUserRegCheck;
        drSet.Rows[0]["UserLoginMailCheck"] = cmdUserLoginMailCheck;
        drSet.Rows[0]["UserRegAddCheck"] = cmdUserRegAddCheck;
        drSet.Rows[0]["UserRegAddMoney"] = cmdUserRegAddMoney;
        drSet.Rows[0]["UserRegAddFBD"] = cmdUserRegAddFBD;
        drSet.Rows[0]["UserIndexLink1Name"] = cmdUserIndexLink1Name;
        drSet.Rows[0]["UserIndexLink1Http"] = cmdUserIndexLink1Http;
        drSet.Rows[0]["UserRegSendMail1Name"] = cmdUserRegSendMail1Name;
        drSet.Rows[0]["UserRegSendMail1Pass"] = cmdUserRegSendMail1Pass;
        drSet.Rows[0]["UserRegSendMail1Smtp"] = cmdUserRegSendMail1Smtp;
        drSet.Rows[0]["RenWuSendMail1Name"] = cmdRenWuSendMail1Name;
        drSet.Rows[0]["RenWuSendMail1Pass"] = cmdRenWuSendMail1Pass;
        drSet.Rows[0]["RenWuSendMail1Smtp"] = cmdRenWuSendMail1Smtp;
        drSet.Rows[0]["RenWuSendMail2Name"] = cmdRenWuSendMail2Name;
        drSet.Rows[0]["RenWuSendMail2Pass"] = cmdRenWuSendMail2Pass;
        drSet.Rows[0]["RenWuSendMail2Smtp"] = cmdRenWuSendMail2Smtp;
        drSet.Rows[0]["RenWuSendMail3Name"] = cmdRenWuSendMail3Name;
        drSet.Rows[0]["RenWuSendMail3Pass"] = cmdRenWuSendMail3Pass;
        drSet.Rows[0]["RenWuSendMail3Smtp"] = cmdRenWuSendMail3Smtp;
        drSet.Rows[0]["AliPayCheck"] = cmdAliPayCheck;
        drSet.Rows[0]["AliPayName"] = cmdAliPayName;
        drSet.Rows[0]["AliPayPartner"] = cmdAliPayPartner;
        drSet.Rows[0]["AliPayKey"] = cmdAliPayKey;
        drSet.Rows[0]["TaoBaoBuyCardUrl"] = cmdTaoBaoBuyCardUrl;
        drSet.Rows[0]["PaiPaiBuyCardUrl"] = cmdPaiPaiBuyCardUrl;
        drSet.Rows[0]["AliPayNumber"] = cmdAliPayNumber;
        drSet.Rows[0]["TenPayNumber"] = cmdTenPayNumber;
        drSet.Rows[0]["RenWuFaBuCheck"] = cmdRenWuFaBuCheck;
        drSet.Rows[0]["RenWuBasicNum"] = cmdRenWuBasicNum;
        drSet.Rows[0]["RenWuUserNewRenWuNum"] = cmdRenWuUserNewRenWuNum;
        drSet.Rows[0]["RenWuStateNotice"] = cmdRenWuStateNotice;
        drSet.Rows[0]["RenWuAuto"] = cmdRenWuAuto;
        drSet.Rows[0]["RenWuMoneyMax"] = cmdRenWuMoneyMax;
        drSet.Rows[0]["RenWuMoneySmall"] = cmdRenWuMoneySmall;
        drSet.Rows[0]["RenWuAutoTimeMax"] = cmdRenWuAutoTimeMax;
        drSet.Rows[0]["RenWuAutoTimeSmall"] = cmdRenWuAutoTimeSmall;
        drSet.Rows[0]["ServiceQQ1"] = cmdServiceQQ1;
        drSet.Rows[0]["ServiceQQ2"] = cmdServiceQQ2;
        drSet.Rows[0]["ServiceQQ3"] = cmdServiceQQ3;
        drSet.Rows[0]["ServiceQQ4"] = cmdServiceQQ4;
        drSet.Rows[0]["HelpTemplate"] = cmdHelpTemplate;
        drSet.Rows[0]["HelpIndexBanner1"] = cmdHelpIndexBanner1;
        drSet.Rows[0]["HelpIndexBanner2"] = cmdHelpIndexBanner2;
        drSet.Rows[0]["HelpIndexBanner3"] = cmdHelpIndexBanner3;
        drSet.Rows[0]["HelpListBanner1"] = cmdHelpListBanner1;
        drSet.Rows[0]["HelpViewBanner1"] = cmdHelpViewBanner1;
        drSet.Rows[0]["HelpTemplateListStateName"] = cmdHelpTemplateListStateName;
        drSet.Rows[0]["HelpTemplateViewStateName"] = cmdHelpTemplateViewStateName;
        drSet.Rows[0]["DefBotList1Title"] = cmdDefBotList1Title;
        drSet.Rows[0]["DefBotList2Title"] = cmdDefBotList2Title;
        drSet.Rows[0]["DefBotList3Title"] = cmdDefBotList3Title;
        drSet.Rows[0]["DefBotList4Title"] = cmdDefBotList4Title;
        drSet.Rows[0]["DefBotListNum"] = cmdDefBotListNum;
        
        #endregion
        #region 图片上传
        // Uploads run after the row is filled and before the file is written. Each upload returns
        // its own message to its label. UpPhoto catches its own exceptions, so a rejected or
        // failed image never stops the other uploads or the save. The fixed paths above are
        // written even when an upload is rejected.
        WebLogoLabel.Text = UpPhoto(LogoFileUpload, "weblogo.jpg");
        WebBannerLabel.Text = UpPhoto(BannerFileUpload, "webbanner.jpg"); 
        HelpIndexBanner1Label.Text = UpPhoto(HelpIndexBanner1FileUpload, "helpindexbanner1.jpg");
        HelpIndexBanner2Label.Text = UpPhoto(HelpIndexBanner2FileUpload, "helpindexbanner2.jpg");
        HelpIndexBanner3Label.Text = UpPhoto(HelpIndexBanner3FileUpload, "helpindexbanner3.jpg");
        HelpListBanner1Label.Text = UpPhoto(HelpListBanner1FileUpload, "helplistbanner1.jpg");
        HelpViewBanner1Label.Text = UpPhoto(HelpViewBanner1FileUpload, "helpviewbanner1.jpg");
        #endregion
        #region 保存更新
        // WriteXml writes every column and row of the table, replacing the file's content. An
        // exception here ends the handler before the alert is registered.
        drSet.WriteXml(Server.MapPath("~/App_Data/SystemSet.xml"));//执行物理文件的写入
        // Clears only the in-memory rows. The controls still hold the submitted values, so the
        // form keeps showing what was just saved.
        drSet.Clear();
        // The alert only reports that the file was written. Each image's own result is shown in
        // its label, which can differ from the alert.
        ClientScript.RegisterStartupScript(this.GetType(), "", "<script>alert('设置保存成功！');</script>");

        #endregion

    }
    /// <summary>
    /// 上传文件
    /// </summary>
    /// <param name="FileUpload1">控件</param>
    /// <param name="sFName">文件名</param>
    /// <returns>成功或失败</returns>
    protected string UpPhoto(FileUpload FileUpload1, string sFName)
    {
        // Any exception while reading the posted file or saving it returns its message as the
        // result, so the caller's label shows that message and the save continues.
        try
        {
            // FileName is empty when no file was chosen for this control. The empty result then
            // clears the label, and the image already on disk stays as it was.
            if (FileUpload1.FileName.ToString() != "")
            {
                string strFileName = FileUpload1.FileName;//得到文件名
                // GetExtension returns the extension with its leading dot, e.g. '.jpg' for
                // 'logo.jpg'. An extension in mixed case such as '.Jpg' matches none of the four
                // spellings below, so it falls to the format message.
                string FileEnds = Path.GetExtension(strFileName);
                int size = FileUpload1.PostedFile.ContentLength;

                // The folder comes from ~/UpFiles/ and the name comes from the caller. The
                // uploader's own file name is used only for its extension.
                string pathLimiteImgUp = Server.MapPath("~/UpFiles/");
                string pathLimiteImgInName = sFName;
                if (FileEnds == ".jpg" || FileEnds == ".JPG" || FileEnds == ".jpeg" || FileEnds == ".JPEG")
                {
                    // Integer division by 1024 truncates, so only files under 1,048,576 bytes
                    // pass. A 1,048,575-byte file gives 1023 and is saved; a 1,048,576-byte file
                    // gives 1024 and is rejected.
                    if ((size / 1024) < 1024)
                    {
                        // SaveAs replaces any file already at that name, so the path stored in the
                        // settings file keeps pointing at the newest image.
                        FileUpload1.PostedFile.SaveAs(pathLimiteImgUp + pathLimiteImgInName);
                        return "更新成功！";
                    }
                    else
                    {
                        return "图片大小不能超过1M！";
                    }
                }
                else
                {
                    return "图片格式不正确，只支持.jpg/.jpeg格式类型的图片！";
                }


            }
            else
            {
                return "";
            }

        }
        catch (Exception ex)
        {
            return ex.Message.ToString();
        }
    }

}
