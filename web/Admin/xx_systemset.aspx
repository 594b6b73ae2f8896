<%@ Page Language="C#" AutoEventWireup="true" CodeFile="xx_systemset.aspx.cs" Inherits="Admin_xx_systemset" %>
<%@ Register Src="~/Admin/YanZen.ascx" TagName="YanZen" TagPrefix="uc2" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>系统设置</title></head>
<body>
<form id="form1" runat="server" enctype="multipart/form-data">
<uc2:YanZen ID="YanZen1" runat="server" />
<a href="/Admin/">管理首页</a>
<table>
<tr><th colspan="2" align="left">网站参数</th></tr>
<tr><td>网站标题：</td><td><asp:TextBox ID="WebTitleText" runat="server" Width="300" /></td></tr>
<tr><td>网站域名：</td><td><asp:TextBox ID="WebHttpText" runat="server" Width="300" /></td></tr>
<tr><td>关键字：</td><td><asp:TextBox ID="WebKeyWordsText" runat="server" Width="300" /></td></tr>
<tr><td>描述：</td><td><asp:TextBox ID="WebDescriptionText" runat="server" Width="300" /></td></tr>
<tr><td>网站Logo：</td><td><asp:FileUpload ID="LogoFileUpload" runat="server" /> 只支持.jpg/.jpeg，小于1M <asp:Label ID="WebLogoLabel" runat="server" ForeColor="Red" /></td></tr>
<tr><td>Banner图片：</td><td><asp:FileUpload ID="BannerFileUpload" runat="server" /> 只支持.jpg/.jpeg，小于1M <asp:Label ID="WebBannerLabel" runat="server" ForeColor="Red" /></td></tr>
<tr><td>Banner链接：</td><td><asp:TextBox ID="WebBannerLinkText" runat="server" Width="300" /></td></tr>
<tr><th colspan="2" align="left">会员参数</th></tr>
<tr><td>会员注册：</td><td><asp:RadioButtonList ID="UserRegCheck" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"><asp:ListItem Value="1">开放</asp:ListItem><asp:ListItem Value="2" Selected="True">关闭</asp:ListItem></asp:RadioButtonList></td></tr>
<tr><td>登录须验证邮箱：</td><td><asp:RadioButtonList ID="UserLoginMailCheck" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"><asp:ListItem Value="1">是</asp:ListItem><asp:ListItem Value="2" Selected="True">否</asp:ListItem></asp:RadioButtonList></td></tr>
<tr><td>注册赠送：</td><td><asp:RadioButtonList ID="UserRegAddCheck" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"><asp:ListItem Value="1">赠送</asp:ListItem><asp:ListItem Value="2" Selected="True">不赠送</asp:ListItem></asp:RadioButtonList></td></tr>
<tr><td>注册赠送金额(元)：</td><td><asp:TextBox ID="UserRegAddMoneyText" runat="server" Width="300" /></td></tr>
<tr><td>注册赠送发布点：</td><td><asp:TextBox ID="UserRegAddFBDText" runat="server" Width="300" /></td></tr>
<tr><td>个人中心教程名称：</td><td><asp:TextBox ID="UserIndexLink1NameText" runat="server" Width="300" /></td></tr>
<tr><td>个人中心教程地址：</td><td><asp:TextBox ID="UserIndexLink1HttpText" runat="server" Width="300" /></td></tr>
<tr><td>注册邮件帐号：</td><td><asp:TextBox ID="UserRegSendMail1NameText" runat="server" Width="300" /></td></tr>
<tr><td>注册邮件密码：</td><td><asp:TextBox ID="UserRegSendMail1PassText" runat="server" Width="300" /></td></tr>
<tr><td>注册邮件服务器：</td><td><asp:TextBox ID="UserRegSendMail1SmtpText" runat="server" Width="300" /></td></tr>
<tr><th colspan="2" align="left">任务邮件</th></tr>
<tr><td>任务邮件1帐号：</td><td><asp:TextBox ID="RenWuSendMail1NameText" runat="server" Width="300" /></td></tr>
<tr><td>任务邮件1密码：</td><td><asp:TextBox ID="RenWuSendMail1PassText" runat="server" Width="300" /></td></tr>
<tr><td>任务邮件1服务器：</td><td><asp:TextBox ID="RenWuSendMail1SmtpText" runat="server" Width="300" /></td></tr>
<tr><td>任务邮件2帐号：</td><td><asp:TextBox ID="RenWuSendMail2NameText" runat="server" Width="300" /></td></tr>
<tr><td>任务邮件2密码：</td><td><asp:TextBox ID="RenWuSendMail2PassText" runat="server" Width="300" /></td></tr>
<tr><td>任务邮件2服务器：</td><td><asp:TextBox ID="RenWuSendMail2SmtpText" runat="server" Width="300" /></td></tr>
<tr><td>任务邮件3帐号：</td><td><asp:TextBox ID="RenWuSendMail3NameText" runat="server" Width="300" /></td></tr>
<tr><td>任务邮件3密码：</td><td><asp:TextBox ID="RenWuSendMail3PassText" runat="server" Width="300" /></td></tr>
<tr><td>任务邮件3服务器：</td><td><asp:TextBox ID="RenWuSendMail3SmtpText" runat="server" Width="300" /></td></tr>
<tr><th colspan="2" align="left">支付参数</th></tr>
<tr><td>支付宝充值：</td><td><asp:RadioButtonList ID="AliPayCheck" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"><asp:ListItem Value="1">开启</asp:ListItem><asp:ListItem Value="2" Selected="True">关闭</asp:ListItem></asp:RadioButtonList></td></tr>
<tr><td>支付宝帐户：</td><td><asp:TextBox ID="AliPayNameText" runat="server" Width="300" /></td></tr>
<tr><td>合作者身份(交易号)：</td><td><asp:TextBox ID="AliPayPartnerText" runat="server" Width="300" /></td></tr>
<tr><td>安全校验码：</td><td><asp:TextBox ID="AliPayKeyText" runat="server" Width="300" /></td></tr>
<tr><td>淘宝天猫充值卡购买地址：</td><td><asp:TextBox ID="TaoBaoBuyCardUrlText" runat="server" Width="300" /></td></tr>
<tr><td>拍拍充值卡购买地址：</td><td><asp:TextBox ID="PaiPaiBuyCardUrlText" runat="server" Width="300" /></td></tr>
<tr><td>支付宝收款帐号：</td><td><asp:TextBox ID="AliPayNumberText" runat="server" Width="300" /></td></tr>
<tr><td>财付通收款帐号：</td><td><asp:TextBox ID="TenPayNumberText" runat="server" Width="300" /></td></tr>
<tr><th colspan="2" align="left">任务参数</th></tr>
<tr><td>任务发布：</td><td><asp:RadioButtonList ID="RenWuFaBuCheck" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"><asp:ListItem Value="1">开放</asp:ListItem><asp:ListItem Value="2" Selected="True">关闭</asp:ListItem></asp:RadioButtonList></td></tr>
<tr><td>任务基数：</td><td><asp:TextBox ID="RenWuBasicNumText" runat="server" Width="300" /></td></tr>
<tr><td>每人每日发布任务数：</td><td><asp:TextBox ID="RenWuUserNewRenWuNumText" runat="server" Width="300" /></td></tr>
<tr><td>任务状态通知：</td><td><asp:RadioButtonList ID="RenWuStateNoticeList" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"><asp:ListItem Value="1">通知</asp:ListItem><asp:ListItem Value="2" Selected="True">不通知</asp:ListItem></asp:RadioButtonList></td></tr>
<tr><td>超时任务：</td><td><asp:RadioButtonList ID="RenWuAutoList" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"><asp:ListItem Value="1">自动处理</asp:ListItem><asp:ListItem Value="2" Selected="True">手动处理</asp:ListItem></asp:RadioButtonList></td></tr>
<tr><td>任务金额上限：</td><td><asp:TextBox ID="RenWuMoneyMaxText" runat="server" Width="300" /></td></tr>
<tr><td>任务金额下限：</td><td><asp:TextBox ID="RenWuMoneySmallText" runat="server" Width="300" /></td></tr>
<tr><td>任务超时上限(天)：</td><td><asp:TextBox ID="RenWuAutoTimeMaxText" runat="server" Width="300" /></td></tr>
<tr><td>任务超时下限(天)：</td><td><asp:TextBox ID="RenWuAutoTimeSmallText" runat="server" Width="300" /></td></tr>
<tr><th colspan="2" align="left">在线客服</th></tr>
<tr><td>客服QQ1：</td><td><asp:TextBox ID="ServiceQQ1Text" runat="server" Width="300" /></td></tr>
<tr><td>客服QQ2：</td><td><asp:TextBox ID="ServiceQQ2Text" runat="server" Width="300" /></td></tr>
<tr><td>客服QQ3：</td><td><asp:TextBox ID="ServiceQQ3Text" runat="server" Width="300" /></td></tr>
<tr><td>客服QQ4：</td><td><asp:TextBox ID="ServiceQQ4Text" runat="server" Width="300" /></td></tr>
<tr><th colspan="2" align="left">帮助中心</th></tr>
<tr><td>帮助中心模板：</td><td><asp:DropDownList ID="HelpTemplateList" runat="server"><asp:ListItem Value="1">默认模板</asp:ListItem></asp:DropDownList></td></tr>
<tr><td>列表页文件名：</td><td><asp:TextBox ID="HelpTemplateListStateNameText" runat="server" Width="300" /></td></tr>
<tr><td>内容页文件名：</td><td><asp:TextBox ID="HelpTemplateViewStateNameText" runat="server" Width="300" /></td></tr>
<tr><td>首页Banner1：</td><td><asp:FileUpload ID="HelpIndexBanner1FileUpload" runat="server" /> 只支持.jpg/.jpeg，小于1M <asp:Label ID="HelpIndexBanner1Label" runat="server" ForeColor="Red" /></td></tr>
<tr><td>首页Banner2：</td><td><asp:FileUpload ID="HelpIndexBanner2FileUpload" runat="server" /> 只支持.jpg/.jpeg，小于1M <asp:Label ID="HelpIndexBanner2Label" runat="server" ForeColor="Red" /></td></tr>
<tr><td>首页Banner3：</td><td><asp:FileUpload ID="HelpIndexBanner3FileUpload" runat="server" /> 只支持.jpg/.jpeg，小于1M <asp:Label ID="HelpIndexBanner3Label" runat="server" ForeColor="Red" /></td></tr>
<tr><td>列表页Banner：</td><td><asp:FileUpload ID="HelpListBanner1FileUpload" runat="server" /> 只支持.jpg/.jpeg，小于1M <asp:Label ID="HelpListBanner1Label" runat="server" ForeColor="Red" /></td></tr>
<tr><td>内容页Banner：</td><td><asp:FileUpload ID="HelpViewBanner1FileUpload" runat="server" /> 只支持.jpg/.jpeg，小于1M <asp:Label ID="HelpViewBanner1Label" runat="server" ForeColor="Red" /></td></tr>
<tr><th colspan="2" align="left">首页导航</th></tr>
<tr><td>底部栏目1标题：</td><td><asp:TextBox ID="DefBotList1TitleText" runat="server" Width="300" /></td></tr>
<tr><td>底部栏目2标题：</td><td><asp:TextBox ID="DefBotList2TitleText" runat="server" Width="300" /></td></tr>
<tr><td>底部栏目3标题：</td><td><asp:TextBox ID="DefBotList3TitleText" runat="server" Width="300" /></td></tr>
<tr><td>底部栏目4标题：</td><td><asp:TextBox ID="DefBotList4TitleText" runat="server" Width="300" /></td></tr>
<tr><td>底部显示个数：</td><td><asp:TextBox ID="DefBotListNumText" runat="server" Width="300" /></td></tr>
<tr><td></td><td><asp:Button ID="EditBtn" runat="server" Text="保存设置" OnClick="EditBtn_Click" /></td></tr>
</table>
</form>
</body>
</html>
