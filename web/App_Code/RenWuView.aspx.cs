/*
 * Task detail page. On the first GET, BindData reads the xx_renwulist row named by the cleaned rwc
 * value, fills the labels, picks link or search panels by RenWuType, and calls ShowState to show
 * the state text and at most one step button, chosen by RenWuState and by whether the session user
 * is the poster (LoginID) or the taker (JieLoginID). Step1Btn cancels a state-0 task and refunds
 * the poster; Step2Btn to Step5Btn advance RenWuState from 1 to 5, and Step5Btn pays the taker.
 * Each step handler reloads the row and rebinds instead when its expected state no longer holds.
 */
#pragma warning disable 1591

using System;
using System.Data.SqlClient;
using System.Linq;
using System.Web;
using System.Web.UI.WebControls;

/// <summary>
/// 任务详细信息页面。
/// </summary>
public class Platform_RenWuView : System.Web.UI.Page {
    
    /// <summary>
    /// ScriptManager1 控件。
    /// </summary>
    protected global::System.Web.UI.ScriptManager ScriptManager1;
    
    /// <summary>
    /// YanZen1 控件。
    /// </summary>
    protected global::Inc_YanZen YanZen1;
    
    /// <summary>
    /// Header11 控件。
    /// </summary>
    protected global::Inc_Header1 Header11;
    
    /// <summary>
    /// Menu1 控件。
    /// </summary>
    protected global::Inc_Menu Menu1;
    
    /// <summary>
    /// RenWuMenu1 控件。
    /// </summary>
    protected global::Inc_RenWuMenu RenWuMenu1;
    
    /// <summary>
    /// RenWuCodeLabel 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Label RenWuCodeLabel;
    
    /// <summary>
    /// VisibleLabel 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Label VisibleLabel;
    
    /// <summary>
    /// RenWuKindLabel 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Label RenWuKindLabel;
    
    /// <summary>
    /// RenWuMoneyLabel 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Label RenWuMoneyLabel;
    
    /// <summary>
    /// ModifyMoneyLabel 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Label ModifyMoneyLabel;
    
    /// <summary>
    /// RenWuFBDLabel 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Label RenWuFBDLabel;
    
    /// <summary>
    /// Link1Panel 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Panel Link1Panel;
    
    /// <summary>
    /// Link2Panel 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Panel Link2Panel;
    
    /// <summary>
    /// Link3Panel 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Panel Link3Panel;
    
    /// <summary>
    /// Link4Panel 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Panel Link4Panel;
    
    /// <summary>
    /// Link5Panel 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Panel Link5Panel;
    
    /// <summary>
    /// SearchKindLabel 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Label SearchKindLabel;
    
    /// <summary>
    /// SearchKeyLabel 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Label SearchKeyLabel;
    
    /// <summary>
    /// SearchTiShiLabel 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Label SearchTiShiLabel;
    
    /// <summary>
    /// SearchImgsLabel 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Label SearchImgsLabel;
    
    /// <summary>
    /// SearchInfoPanel 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Panel SearchInfoPanel;
    
    /// <summary>
    /// RenWuBzLabel 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Label RenWuBzLabel;
    
    /// <summary>
    /// tempMoney 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Label tempMoney;
    
    /// <summary>
    /// tempLoginID 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Label tempLoginID;
    
    /// <summary>
    /// tempJieLoginID 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Label tempJieLoginID;
    
    /// <summary>
    /// tempFBD 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Label tempFBD;
    
    /// <summary>
    /// RenWuBzTextLabel 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Label RenWuBzTextLabel;
    
    /// <summary>
    /// RenWuStateLabel 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Label RenWuStateLabel;
    
    /// <summary>
    /// NoTiXinLabel 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Label NoTiXinLabel;
    
    /// <summary>
    /// BuyNumLabel 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Label BuyNumLabel;
    
    /// <summary>
    /// NiMingCheck 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.CheckBox NiMingCheck;
    
    /// <summary>
    /// ShouHuoCheck 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.CheckBox ShouHuoCheck;
    
    /// <summary>
    /// QuFuLabel 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Label QuFuLabel;
    
    /// <summary>
    /// ZhanHaoLabel 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Label ZhanHaoLabel;
    
    /// <summary>
    /// ShouJiLabel 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Label ShouJiLabel;
    
    /// <summary>
    /// GuiGeLabel 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Label GuiGeLabel;
    
    /// <summary>
    /// PinFenLabel 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Label PinFenLabel;
    
    /// <summary>
    /// WuLiuLabel 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Label WuLiuLabel;
    
    /// <summary>
    /// TiXinPanel 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Panel TiXinPanel;
    
    /// <summary>
    /// PinLunInfoLabel 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Label PinLunInfoLabel;
    
    /// <summary>
    /// TaoJinBiLabel 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Label TaoJinBiLabel;
    
    /// <summary>
    /// ShouHuoLabel 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Label ShouHuoLabel;
    
    /// <summary>
    /// FenXianLabel 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Label FenXianLabel;
    
    /// <summary>
    /// DonPinFenLabel 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Label DonPinFenLabel;
    
    /// <summary>
    /// LoginIDLabel 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Label LoginIDLabel;
    
    /// <summary>
    /// ShopIDLabel 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Label ShopIDLabel;
    
    /// <summary>
    /// ShopInfoLabel 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Label ShopInfoLabel;
    
    /// <summary>
    /// FaBuDateLabel 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Label FaBuDateLabel;
    
    /// <summary>
    /// FaHuoDateLabel 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Label FaHuoDateLabel;
    
    /// <summary>
    /// EndDateLabel 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Label EndDateLabel;
    
    /// <summary>
    /// JieLoginIDLabel 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Label JieLoginIDLabel;
    
    /// <summary>
    /// BuyIDLabel 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Label BuyIDLabel;
    
    /// <summary>
    /// BuyInfoLabel 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Label BuyInfoLabel;
    
    /// <summary>
    /// JieDateLabel 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Label JieDateLabel;
    
    /// <summary>
    /// BuyDateLabel 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Label BuyDateLabel;
    
    /// <summary>
    /// ShouHuoDateLabel 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Label ShouHuoDateLabel;
    
    /// <summary>
    /// Step1Btn 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Button Step1Btn;
    
    /// <summary>
    /// Step2Btn 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Button Step2Btn;
    
    /// <summary>
    /// Step3Btn 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Button Step3Btn;
    
    /// <summary>
    /// Step4Btn 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Button Step4Btn;
    
    /// <summary>
    /// Step5Btn 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Button Step5Btn;
    
    /// <summary>
    /// StepInfoLabel 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Label StepInfoLabel;
    
    /// <summary>
    /// UpdatePanel1 控件。
    /// </summary>
    protected global::System.Web.UI.UpdatePanel UpdatePanel1;
    
    /// <summary>
    /// UpdateProgress1 控件。
    /// </summary>
    protected global::System.Web.UI.UpdateProgress UpdateProgress1;
    
    /// <summary>
    /// RenWuInfoPanel 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Panel RenWuInfoPanel;
    
    /// <summary>
    /// ErrorLabel 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Label ErrorLabel;
    
    /// <summary>
    /// ErrorPanel 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Panel ErrorPanel;
    
    /// <summary>
    /// Ads11 控件。
    /// </summary>
    protected global::Inc_Ads1 Ads11;
    
    /// <summary>
    /// Footer11 控件。
    /// </summary>
    protected global::Inc_Footer1 Footer11;
    
    /// <summary>
    /// form1 控件。
    /// </summary>
    protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    
    protected void Page_Load(object sender, EventArgs e) {
        // Binding happens only on the first GET. On postbacks the labels keep their text through
        // view state, including the hidden temp labels and RenWuCodeLabel that the step handlers
        // read.
        if (!this.Page.IsPostBack) {
            // Request[...] looks in the query string, form, cookies and server variables; ?? ""
            // keeps a missing value from reaching .Length as null.
            string renWuCode = Request["rwc"] ?? "";
            renWuCode = GlobalDB.CleanString.InputText(renWuCode, renWuCode.Length);
            BindData(renWuCode);
        }
        // These attributes are set on every request. When the user dismisses the confirm box, the
        // script returns false and the button's submit is cancelled.
        Step1Btn.Attributes.Add("onclick", "return confirm('取消任务将返回保证金及发布点，确定取消吗？');");
        Step2Btn.Attributes.Add("onclick", "return confirm('确认已拍下宝贝且付款成功吗？');");
        Step3Btn.Attributes.Add("onclick", "return confirm('确认要做发货处理吗？');");
        Step4Btn.Attributes.Add("onclick", "return confirm('确认已收货并好评吗？');");
        Step5Btn.Attributes.Add("onclick", "return confirm('确认要完结任务吗？承接方将收到任务保证金及发布点！');");
    }
    
    /// <summary>
    /// With no matching row the loop body never runs and no label is set; with several rows, each
    /// row overwrites the values of the one before it.
    /// </summary>
    protected void BindData(string RenWuCode) {
        // Markup used wherever an optional field is empty or not enabled.
        const string notSet = "<span style='color:#ccc;'>未设置</span>";
        // Appended after a user's name when GetUserVip returns "1" for that user.
        const string vipHtml = " <a title='尊贵VIP' href='/User/VIP.aspx' target='_blank'><img src='/images/xin/vip.gif' /></a>";
        using (SqlConnection conn = new SqlConnection(GlobalDB.tb.SqlConnString)) {
            string sql = "select * from xx_renwulist where renwucode=@RenWuCode";
            SqlCommand cmd = new SqlCommand(sql, conn);
            cmd.Parameters.AddWithValue("@RenWuCode", RenWuCode);
            conn.Open();
            // The reader is used inside the using block, so the connection is disposed even if a
            // conversion below throws.
            SqlDataReader reader = cmd.ExecuteReader();
            while (reader.Read()) {
                string loginID = reader["LoginID"].ToString();
                string jieLoginID = reader["JieLoginID"].ToString();
                
                // These hidden labels hold the raw amounts and both IDs for the step handlers,
                // which read them back on postback instead of the database values.
                tempMoney.Text = reader["Money"].ToString();
                tempFBD.Text = reader["FBD"].ToString();
                tempLoginID.Text = loginID;
                tempJieLoginID.Text = jieLoginID;
                RenWuCodeLabel.Text = reader["RenWuCode"].ToString();
                RenWuKindLabel.Text = reader["RenWuType"].ToString();
                // The ID is HTML-encoded, and the GetUserJiFenDenJiHtml result is appended
                // unchanged.
                LoginIDLabel.Text = HttpUtility.HtmlEncode(loginID) + " " + GlobalDB.tb.GetUserJiFenDenJiHtml(loginID);
                if (GlobalDB.tb.GetUserVip(loginID) == "1") {
                    LoginIDLabel.Text += vipHtml;
                }
                RenWuMoneyLabel.Text = reader["Money"].ToString() + "元";
                // A ModifyMoneyCheck of "1" shows a notice; any other value leaves the label
                // empty.
                ModifyMoneyLabel.Text = reader["ModifyMoneyCheck"].ToString() == "1" ? "【任务设置买家拍下宝贝后需要联系卖家修改价格】" : "";
                RenWuFBDLabel.Text = reader["FBD"].ToString();
                
                // A RenWuType other than these three cases leaves the panels, the rw*Url fields
                // and the menu item as they were.
                switch (reader["RenWuType"].ToString()) {
                    case "淘宝任务":
                        Link1Panel.Visible = true;
                        // Link1Panel is always shown for this type, while links 2 to 5 are shown
                        // only when their URL column is non-empty.
                        Link2Panel.Visible = reader["RenWu2Url"].ToString() != "";
                        Link3Panel.Visible = reader["RenWu3Url"].ToString() != "";
                        Link4Panel.Visible = reader["RenWu4Url"].ToString() != "";
                        Link5Panel.Visible = reader["RenWu5Url"].ToString() != "";
                        SearchInfoPanel.Visible = false;
                        // All five URLs are copied for this type, including empty ones as "".
                        rw1Url = reader["RenWu1Url"].ToString();
                        rw2Url = reader["RenWu2Url"].ToString();
                        rw3Url = reader["RenWu3Url"].ToString();
                        rw4Url = reader["RenWu4Url"].ToString();
                        rw5Url = reader["RenWu5Url"].ToString();
                        // Menu item "2" is marked for both 淘宝 types and "3" for 拍拍任务.
                        Menu1.MenuClassID = "2";
                        break;
                    case "淘宝来路":
                        Link1Panel.Visible = false;
                        Link2Panel.Visible = false;
                        Link3Panel.Visible = false;
                        Link4Panel.Visible = false;
                        Link5Panel.Visible = false;
                        SearchInfoPanel.Visible = true;
                        SearchKindLabel.Text = HttpUtility.HtmlEncode(reader["SearchKind"].ToString());
                        SearchKeyLabel.Text = HttpUtility.HtmlEncode(reader["SearchKey"].ToString());
                        SearchTiShiLabel.Text = HttpUtility.HtmlEncode(reader["SearchTiShi"].ToString());
                        SearchImgsLabel.Text = "";
                        // Columns SearchImg1 to SearchImg5 are read in order and empty ones are
                        // skipped, so three filled columns produce three thumbnails. Each src is
                        // the encoded path under /upfiles/renwuimages/, made from the poster's ID
                        // and the file name, and is used for both the link and the image.
                        for (int i = 1; i <= 5; i++) {
                            string img = reader["SearchImg" + i].ToString();
                            if (img != "") {
                                string src = HttpUtility.HtmlEncode("/upfiles/renwuimages/" + loginID + "/" + img);
                                SearchImgsLabel.Text += "<a href='" + src + "' target='_blank'><img src='" + src + "' style='width:60px;height:60px;border: 1px solid #000000;margin-right:5px;' title='点击查看大图' /></a>";
                            }
                        }
                        Menu1.MenuClassID = "2";
                        break;
                    // Only the first link is used for this type; links 2 to 5 and the search info
                    // stay hidden.
                    case "拍拍任务":
                        Link1Panel.Visible = true;
                        Link2Panel.Visible = false;
                        Link3Panel.Visible = false;
                        Link4Panel.Visible = false;
                        Link5Panel.Visible = false;
                        SearchInfoPanel.Visible = false;
                        rw1Url = reader["RenWu1Url"].ToString();
                        Menu1.MenuClassID = "3";
                        break;
                }
                
                // An AddTiXinCheck of "1" shows TiXinPanel and hides NoTiXinLabel; any other value
                // does the opposite and leaves the panel's labels unset.
                bool tiXin = reader["AddTiXinCheck"].ToString() == "1";
                NoTiXinLabel.Visible = !tiXin;
                TiXinPanel.Visible = tiXin;
                if (tiXin) {
                    BuyNumLabel.Text = reader["TiXinBuyNum"].ToString();
                    // Each checkbox is checked only when its column is exactly "1".
                    NiMingCheck.Checked = reader["TiXinNiMinCheck"].ToString() == "1";
                    ShouHuoCheck.Checked = reader["TiXinShouHuoCheck"].ToString() == "1";
                    string quFu = reader["TiXinQuFu"].ToString();
                    // Each optional field shows notSet when it is empty, and its encoded text
                    // otherwise.
                    QuFuLabel.Text = quFu == "" ? notSet : HttpUtility.HtmlEncode(quFu);
                    string zhanHao = reader["TiXinZhanHao"].ToString();
                    ZhanHaoLabel.Text = zhanHao == "" ? notSet : HttpUtility.HtmlEncode(zhanHao);
                    string shouJi = reader["TiXinShouJi"].ToString();
                    ShouJiLabel.Text = shouJi == "" ? notSet : HttpUtility.HtmlEncode(shouJi);
                    string guiGe = reader["TiXinGuiGe"].ToString();
                    GuiGeLabel.Text = guiGe == "" ? notSet : HttpUtility.HtmlEncode(guiGe);
                    string pinFen = reader["TiXinPinFen"].ToString();
                    PinFenLabel.Text = pinFen == "" ? notSet : HttpUtility.HtmlEncode(pinFen);
                    string wuLiu = reader["TiXinWuLiu"].ToString();
                    WuLiuLabel.Text = wuLiu == "" ? notSet : HttpUtility.HtmlEncode(wuLiu);
                }
                
                // PinLunInfo is shown only when PinLunCheck is "1".
                PinLunInfoLabel.Text = reader["PinLunCheck"].ToString() == "1" ? HttpUtility.HtmlEncode(reader["PinLunInfo"].ToString()) : notSet;
                
                if (reader["TaoJinBiCheck"].ToString() == "1") {
                    string taoJinBiNum = reader["TaoJinBiNum"].ToString();
                    // This is integer division: a TaoJinBiNum of "25" shows 25 and 25 / 10 = 2. A
                    // non-numeric value makes Convert.ToInt32 throw.
                    TaoJinBiLabel.Text = "发布方额外赠送" + taoJinBiNum + "个淘金币，折合" + (Convert.ToInt32(taoJinBiNum) / 10).ToString() + "个发布点";
                } else {
                    TaoJinBiLabel.Text = "<span style='color:#ccc;'>无赠送</span>";
                }
                
                // The whole string, pipe separators included, is HTML-encoded together.
                ShouHuoLabel.Text = reader["ShouHuoAddrCheck"].ToString() == "1"
                    ? HttpUtility.HtmlEncode("指定收货人信息为 |" + reader["ShouHuoAddrInfo"].ToString() + "|" + reader["ShouHuoZip"].ToString() + "|" + reader["ShouHuoName"].ToString() + " " + reader["ShouHuoTel"].ToString() + "|")
                    : notSet;
                
                // A FenXian value outside these three cases leaves FenXianLabel unchanged.
                switch (reader["FenXian"].ToString()) {
                    case "不分享":
                        FenXianLabel.Text = "<span style='color:#ccc;'>不分享</span>";
                        break;
                    case "实物分享":
                        FenXianLabel.Text = "<span style='color:green;'>实物分享(+0.2发布点)</span>";
                        break;
                    case "虚拟分享":
                        FenXianLabel.Text = "<span style='color:green;'>虚拟分享(+0.5发布点)</span>";
                        break;
                }
                
                DonPinFenLabel.Text = HttpUtility.HtmlEncode(reader["PinFen"].ToString());
                
                string bzText = null;
                // The case keys are a digit from 0 to 6 followed by Y or N, such as "2Y". Any
                // other value leaves bzText null, so the label is not set.
                switch (reader["RenWuBz1"].ToString()) {
                    case "0Y": bzText = "马上带字好评(立即收货)"; break;
                    case "0N": bzText = "马上不带字好评(立即收货)"; break;
                    case "1Y": bzText = "1天后带字好评(消耗+1倍发布点)"; break;
                    case "1N": bzText = "1天后不带字好评(消耗+1倍发布点)"; break;
                    case "2Y": bzText = "2天后带字好评(消耗+2倍发布点)"; break;
                    case "2N": bzText = "2天后不带字好评(消耗+2倍发布点)"; break;
                    case "3Y": bzText = "3天后带字好评(消耗+3倍发布点)"; break;
                    case "3N": bzText = "3天后不带字好评(消耗+3倍发布点)"; break;
                    case "4Y": bzText = "4天后带字好评(消耗X2倍发布点+4发布点)"; break;
                    case "4N": bzText = "4天后不带字好评(消耗X2倍发布点+4发布点)"; break;
                    case "5Y": bzText = "5天后带字好评(消耗X2倍发布点+5发布点)"; break;
                    case "5N": bzText = "5天后不带字好评(消耗X2倍发布点+5发布点)"; break;
                    case "6Y": bzText = "6天后带字好评(消耗X2倍发布点+6发布点)"; break;
                    case "6N": bzText = "6天后不带字好评(消耗X2倍发布点+6发布点)"; break;
                }
                if (bzText != null) {
                    RenWuBzLabel.Text = "<span style='color:#98702B;'>" + bzText + "</span><br/>";
                }
                
                // RenWuBz2 and RenWuBz3 are joined before encoding.
                RenWuBzTextLabel.Text = HttpUtility.HtmlEncode(reader["RenWuBz2"].ToString() + reader["RenWuBz3"].ToString());
                ShopIDLabel.Text = HttpUtility.HtmlEncode(reader["ShopID"].ToString());
                ShopInfoLabel.Text = HttpUtility.HtmlEncode(reader["ShopInfo"].ToString());
                BuyIDLabel.Text = HttpUtility.HtmlEncode(reader["JieBuyID"].ToString());
                BuyInfoLabel.Text = HttpUtility.HtmlEncode(reader["JieBuyInfo"].ToString());
                // Dates use the default DateTime text of the current culture; a NULL column gives
                // an empty string.
                FaBuDateLabel.Text = reader["FaBuDate"].ToString();
                JieDateLabel.Text = reader["JieDate"].ToString();
                BuyDateLabel.Text = reader["BuyDate"].ToString();
                FaHuoDateLabel.Text = reader["FaHuoDate"].ToString();
                ShouHuoDateLabel.Text = reader["ShouHuoDate"].ToString();
                EndDateLabel.Text = reader["EndDate"].ToString();
                JieLoginIDLabel.Text = HttpUtility.HtmlEncode(jieLoginID) + " " + GlobalDB.tb.GetUserJiFenDenJiHtml(jieLoginID);
                if (GlobalDB.tb.GetUserVip(jieLoginID) == "1") {
                    JieLoginIDLabel.Text += vipHtml;
                }
                
                // Any Visible value other than "1" is shown as cancelled, with all step buttons
                // hidden and VisibleLabel shown.
                if (reader["Visible"].ToString() == "1") {
                    string state = reader["RenWuState"].ToString();
                    // The poster's view: Step1Btn is shown at state 0, Step3Btn at 2 and Step5Btn
                    // at 4; the odd states only show a waiting message.
                    if (loginID == Session["LoginID"].ToString()) {
                        switch (state) {
                            case "0":
                                // At state 0 the poster may still cancel, so Step1Btn is shown
                                // with no step text.
                                ShowState("我已发布！", Step1Btn, "");
                                break;
                            case "1":
                                ShowState("等待接手方拍下宝贝！", null, "等待接手方拍下宝贝！");
                                break;
                            case "2":
                                ShowState("等待我确认接手方已拍下宝贝并付款！", Step3Btn, "");
                                break;
                            case "3":
                                ShowState("我已发货等待接手方收货！", null, "我已发货等待接手方收货！");
                                break;
                            case "4":
                                ShowState("等待我确认接手方已收货并好评！", Step5Btn, "");
                                break;
                            case "5":
                                ShowState("任务已完结！", null, "任务已完结！");
                                break;
                        }
                    }
                    // The taker's view: Step2Btn at state 1 and Step4Btn at 3. This check runs
                    // after the poster's, so when both IDs equal the session ID, this ShowState
                    // call wins. When neither does, ShowState is not called and the state label
                    // and buttons are left as they were.
                    if (jieLoginID == Session["LoginID"].ToString()) {
                        switch (state) {
                            case "0":
                                ShowState("任务发布等待接手人！", null, "任务发布等待接手人！");
                                break;
                            case "1":
                                ShowState("我已接手等待拍下宝贝！", Step2Btn, "");
                                break;
                            case "2":
                                ShowState("我已拍下宝贝并付款，等待发布方确认！", null, "我已拍下宝贝并付款，等待发布方确认！");
                                break;
                            case "3":
                                ShowState("发布方已发货等待我确认收货好评！", Step4Btn, "");
                                break;
                            case "4":
                                ShowState("我已收货并好评等待发布方确认！", null, "我已收货并好评等待发布方确认！");
                                break;
                            case "5":
                                ShowState("任务已完结！并已获取任务保证金和发布点！", null, "任务已完结！并已获取任务保证金和发布点！");
                                break;
                        }
                    }
                } else {
                    ShowState("任务已取消！", null, "任务已取消！");
                    VisibleLabel.Visible = true;
                }
            }
            // Closing is explicit; the using block would also dispose the connection.
            reader.Close();
            conn.Close();
        }
    }
    
    /// <summary>
    /// Makes activeButton the only visible step button, and passing null hides all five. stepInfo
    /// replaces the StepInfoLabel text, so "" clears any earlier message.
    /// </summary>
    private void ShowState(string stateText, Button activeButton, string stepInfo) {
        RenWuStateLabel.Text = stateText;
        Step1Btn.Visible = activeButton == Step1Btn;
        Step2Btn.Visible = activeButton == Step2Btn;
        Step3Btn.Visible = activeButton == Step3Btn;
        Step4Btn.Visible = activeButton == Step4Btn;
        Step5Btn.Visible = activeButton == Step5Btn;
        StepInfoLabel.Text = stepInfo;
    }
    
    /// <summary>
    /// The cancel follows this order: update the row, then write the log, then credit the poster.
    /// </summary>
    protected void Step1Btn_Click(object sender, EventArgs e) {
        // The task code comes from the label BindData filled and view state kept; non-numeric
        // label text makes Convert.ToInt32 throw.
        int renwucode = Convert.ToInt32(RenWuCodeLabel.Text.ToString());
        using (DBClassesDataContext db = new DBClassesDataContext()) {
            // Single throws if no row, or more than one row, has this code.
            xx_RenWuList renWu = db.xx_RenWuList.Single(p => p.RenWuCode == renwucode);
            // Cancelling is allowed only while the task is visible and in state 0. Otherwise the
            // page is rebound from the current row and nothing is refunded, which covers a second
            // click or a task another user has already advanced.
            if (renWu.Visible != 1 || renWu.RenWuState != 0) { BindData(renwucode.ToString()); return; }
            // Cancelling clears Visible and leaves RenWuState at 0, so BindData later shows the
            // task as cancelled.
            renWu.Visible = 0;
            db.SubmitChanges();
        }
        // The amounts come from the hidden labels set by BindData on the first GET, not from the
        // row just loaded.
        decimal money = Convert.ToDecimal(tempMoney.Text.ToString());
        decimal fbd = Convert.ToDecimal(tempFBD.Text.ToString());
        // JiFen is FBD times 10, so an FBD of 2.5 gives 25. Convert.ToInt32 rounds a fractional
        // product to the nearest even integer.
        int jiFen = Convert.ToInt32(fbd * 10);
        string loginID = tempLoginID.Text.ToString();
        string info = "取消任务[" + renwucode.ToString() + "]返还保证金发布点并扣回积分";
        // For a cancel, jiFen goes in the last WriteLog argument and the second WriteUserJiFen
        // argument, the positions that Step5Btn_Click leaves at 0.
        GlobalDB.tb.WriteLog(loginID, renwucode, "任务", info, money, 0m, fbd, 0m, 0, jiFen);
        // These calls run only after the Visible change is committed.
        GlobalDB.tb.WriteUserMoney(loginID, money, 0m);
        GlobalDB.tb.WriteUserFBD(loginID, fbd, 0m);
        GlobalDB.tb.WriteUserJiFen(loginID, 0, jiFen);
        // Only this button and the two labels change; the state label keeps its earlier text until
        // the page is reloaded.
        Step1Btn.Visible = false;
        StepInfoLabel.Text = "任务取消成功！";
        VisibleLabel.Visible = true;
    }
    
    /// <summary>
    /// Step handlers 2 to 5 share one shape: reload the row, check Visible and the expected state,
    /// write the next state and its date, then hide the clicked button.
    /// </summary>
    protected void Step2Btn_Click(object sender, EventArgs e) {
        int renwucode = Convert.ToInt32(RenWuCodeLabel.Text.ToString());
        using (DBClassesDataContext db = new DBClassesDataContext()) {
            xx_RenWuList renWu = db.xx_RenWuList.Single(p => p.RenWuCode == renwucode);
            // Moves state 1 to 2. This is allowed only while the task is visible and in state 1;
            // otherwise the page is rebound and nothing changes.
            if (renWu.Visible != 1 || renWu.RenWuState != 1) { BindData(renwucode.ToString()); return; }
            renWu.BuyDate = DateTime.Now;
            renWu.RenWuState = 2;
            db.SubmitChanges();
        }
        Step2Btn.Visible = false;
        // The state label is not updated here, so the message asks for a refresh.
        StepInfoLabel.Text = "操作成功请刷新本页面查看最新状态！";
    }
    
    protected void Step3Btn_Click(object sender, EventArgs e) {
        int renwucode = Convert.ToInt32(RenWuCodeLabel.Text.ToString());
        using (DBClassesDataContext db = new DBClassesDataContext()) {
            xx_RenWuList renWu = db.xx_RenWuList.Single(p => p.RenWuCode == renwucode);
            // Moves state 2 to 3 with the same guard, checked on state 2; FaHuoDate records when
            // it ran.
            if (renWu.Visible != 1 || renWu.RenWuState != 2) { BindData(renwucode.ToString()); return; }
            renWu.FaHuoDate = DateTime.Now;
            renWu.RenWuState = 3;
            db.SubmitChanges();
        }
        Step3Btn.Visible = false;
        StepInfoLabel.Text = "操作成功请刷新本页面查看最新状态！";
    }
    
    protected void Step4Btn_Click(object sender, EventArgs e) {
        int renwucode = Convert.ToInt32(RenWuCodeLabel.Text.ToString());
        using (DBClassesDataContext db = new DBClassesDataContext()) {
            xx_RenWuList renWu = db.xx_RenWuList.Single(p => p.RenWuCode == renwucode);
            // Moves state 3 to 4, guarded on state 3; ShouHuoDate records when it ran.
            if (renWu.Visible != 1 || renWu.RenWuState != 3) { BindData(renwucode.ToString()); return; }
            renWu.ShouHuoDate = DateTime.Now;
            renWu.RenWuState = 4;
            db.SubmitChanges();
        }
        Step4Btn.Visible = false;
        StepInfoLabel.Text = "操作成功请刷新本页面查看最新状态！";
    }
    
    protected void Step5Btn_Click(object sender, EventArgs e) {
        int renwucode = Convert.ToInt32(RenWuCodeLabel.Text.ToString());
        using (DBClassesDataContext db = new DBClassesDataContext()) {
            xx_RenWuList renWu = db.xx_RenWuList.Single(p => p.RenWuCode == renwucode);
            // Moves state 4 to 5, guarded on state 4; the guard keeps a repeated click from paying
            // the taker twice.
            if (renWu.Visible != 1 || renWu.RenWuState != 4) { BindData(renwucode.ToString()); return; }
            renWu.EndDate = DateTime.Now;
            renWu.RenWuState = 5;
            db.SubmitChanges();
        }
        decimal money = Convert.ToDecimal(tempMoney.Text.ToString());
        decimal fbd = Convert.ToDecimal(tempFBD.Text.ToString());
        // Same rule as cancelling: an FBD of 3 gives 30 JiFen.
        int jiFen = Convert.ToInt32(fbd * 10);
        string jieLoginID = tempJieLoginID.Text.ToString();
        string info = "任务完结[" + renwucode.ToString() + "]获取保证金发布点积分";
        // The taker receives Money, FBD and JiFen; jiFen sits in the ninth WriteLog argument and
        // the first WriteUserJiFen argument, opposite to the cancel.
        GlobalDB.tb.WriteLog(jieLoginID, renwucode, "任务", info, money, 0m, fbd, 0m, jiFen, 0);
        GlobalDB.tb.WriteUserMoney(jieLoginID, money, 0m);
        GlobalDB.tb.WriteUserFBD(jieLoginID, fbd, 0m);
        GlobalDB.tb.WriteUserJiFen(jieLoginID, jiFen, 0);
        Step5Btn.Visible = false;
        StepInfoLabel.Text = "操作成功请刷新本页面查看最新状态！";
    }
    
    /// <summary>
    /// Empty handler; it does nothing when raised.
    /// </summary>
    protected void rwLink1_TextChanged(object sender, EventArgs e) {
    }
    
    /// <summary>
    /// Initializers run when the page object is created for each request, before Page_Load.
    /// </summary>
    protected string WebTitle = XmlClass.GetSystemSet("WebTitle") + " - 任务详细信息";
    protected string WebKeyWords = "<meta name='keywords' content='" + XmlClass.GetSystemSet("WebKeyWords") + "'>";
    protected string WebDescription = "<meta name='description' content='" + XmlClass.GetSystemSet("WebDescription") + "'>";
    /// <summary>
    /// The five link fields stay "" unless BindData sets them for a 淘宝任务 or 拍拍任务 row in the same
    /// request; plain fields are not kept across postbacks.
    /// </summary>
    protected string rw1Url = "";
    protected string rw2Url = "";
    protected string rw3Url = "";
    protected string rw4Url = "";
    protected string rw5Url = "";
}
