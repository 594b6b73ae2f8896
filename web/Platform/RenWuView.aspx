<%@ Page Language="C#" AutoEventWireup="true" Inherits="Platform_RenWuView" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title><%= WebTitle %></title><%= WebKeyWords %><%= WebDescription %></head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="ScriptManager1" runat="server" />
<uc1:YanZen ID="YanZen1" runat="server" />
<uc1:Header1 ID="Header11" runat="server" />
<uc1:Menu ID="Menu1" runat="server" />
<table width="960" align="center"><tr>
<td width="160" valign="top"><uc1:RenWuMenu ID="RenWuMenu1" runat="server" /></td>
<td valign="top">
<asp:Panel ID="RenWuInfoPanel" runat="server">
<table width="100%" border="1" cellspacing="0" cellpadding="4">
<tr><td width="130">任务编号：</td><td><asp:Label ID="RenWuCodeLabel" runat="server" />
<asp:Label ID="VisibleLabel" runat="server" Visible="false" ForeColor="Red" Text="【该任务已取消】" /></td></tr>
<tr><td>任务类型：</td><td><asp:Label ID="RenWuKindLabel" runat="server" /></td></tr>
<tr><td>发布方：</td><td><asp:Label ID="LoginIDLabel" runat="server" /></td></tr>
<tr><td>任务保证金：</td><td><asp:Label ID="RenWuMoneyLabel" runat="server" /> <asp:Label ID="ModifyMoneyLabel" runat="server" ForeColor="Red" /></td></tr>
<tr><td>发布点：</td><td><asp:Label ID="RenWuFBDLabel" runat="server" /></td></tr>
<tr><td>商品链接：</td><td>
<asp:Panel ID="Link1Panel" runat="server">1. <a href="<%= HttpUtility.HtmlEncode(rw1Url) %>" target="_blank"><%= HttpUtility.HtmlEncode(rw1Url) %></a></asp:Panel>
<asp:Panel ID="Link2Panel" runat="server">2. <a href="<%= HttpUtility.HtmlEncode(rw2Url) %>" target="_blank"><%= HttpUtility.HtmlEncode(rw2Url) %></a></asp:Panel>
<asp:Panel ID="Link3Panel" runat="server">3. <a href="<%= HttpUtility.HtmlEncode(rw3Url) %>" target="_blank"><%= HttpUtility.HtmlEncode(rw3Url) %></a></asp:Panel>
<asp:Panel ID="Link4Panel" runat="server">4. <a href="<%= HttpUtility.HtmlEncode(rw4Url) %>" target="_blank"><%= HttpUtility.HtmlEncode(rw4Url) %></a></asp:Panel>
<asp:Panel ID="Link5Panel" runat="server">5. <a href="<%= HttpUtility.HtmlEncode(rw5Url) %>" target="_blank"><%= HttpUtility.HtmlEncode(rw5Url) %></a></asp:Panel>
<asp:Panel ID="SearchInfoPanel" runat="server">
搜索方式：<asp:Label ID="SearchKindLabel" runat="server" /> 关键字：<asp:Label ID="SearchKeyLabel" runat="server" /><br />
提示：<asp:Label ID="SearchTiShiLabel" runat="server" /><br /><asp:Label ID="SearchImgsLabel" runat="server" />
</asp:Panel></td></tr>
<tr><td>好评要求：</td><td><asp:Label ID="RenWuBzLabel" runat="server" /><asp:Label ID="RenWuBzTextLabel" runat="server" />
<asp:Label ID="tempMoney" runat="server" Visible="false" /><asp:Label ID="tempFBD" runat="server" Visible="false" />
<asp:Label ID="tempLoginID" runat="server" Visible="false" /><asp:Label ID="tempJieLoginID" runat="server" Visible="false" /></td></tr>
<tr><td>任务状态：</td><td><asp:Label ID="RenWuStateLabel" runat="server" ForeColor="Red" /></td></tr>
<tr><td>买家提醒：</td><td><asp:Label ID="NoTiXinLabel" runat="server" Text="未设置" ForeColor="#cccccc" />
<asp:Panel ID="TiXinPanel" runat="server">
购买数量：<asp:Label ID="BuyNumLabel" runat="server" />
<asp:CheckBox ID="NiMingCheck" runat="server" Enabled="false" Text="匿名购买" />
<asp:CheckBox ID="ShouHuoCheck" runat="server" Enabled="false" Text="不要马上收货" /><br />
区服：<asp:Label ID="QuFuLabel" runat="server" /> 账号：<asp:Label ID="ZhanHaoLabel" runat="server" />
手机：<asp:Label ID="ShouJiLabel" runat="server" /><br />
规格：<asp:Label ID="GuiGeLabel" runat="server" /> 评分：<asp:Label ID="PinFenLabel" runat="server" />
物流：<asp:Label ID="WuLiuLabel" runat="server" />
</asp:Panel></td></tr>
<tr><td>评论内容：</td><td><asp:Label ID="PinLunInfoLabel" runat="server" /></td></tr>
<tr><td>淘金币：</td><td><asp:Label ID="TaoJinBiLabel" runat="server" /></td></tr>
<tr><td>收货地址：</td><td><asp:Label ID="ShouHuoLabel" runat="server" /></td></tr>
<tr><td>分享：</td><td><asp:Label ID="FenXianLabel" runat="server" /></td></tr>
<tr><td>店铺评分：</td><td><asp:Label ID="DonPinFenLabel" runat="server" /></td></tr>
<tr><td>掌柜名：</td><td><asp:Label ID="ShopIDLabel" runat="server" /> <asp:Label ID="ShopInfoLabel" runat="server" /></td></tr>
<tr><td>接手方：</td><td><asp:Label ID="JieLoginIDLabel" runat="server" /></td></tr>
<tr><td>买号：</td><td><asp:Label ID="BuyIDLabel" runat="server" /> <asp:Label ID="BuyInfoLabel" runat="server" /></td></tr>
<tr><td>时间：</td><td>发布 <asp:Label ID="FaBuDateLabel" runat="server" /><br />接手 <asp:Label ID="JieDateLabel" runat="server" /><br />
拍下付款 <asp:Label ID="BuyDateLabel" runat="server" /><br />发货 <asp:Label ID="FaHuoDateLabel" runat="server" /><br />
收货好评 <asp:Label ID="ShouHuoDateLabel" runat="server" /><br />完结 <asp:Label ID="EndDateLabel" runat="server" /></td></tr>
<tr><td>操作：</td><td>
<asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate>
<asp:Button ID="Step1Btn" runat="server" Text="取消任务" Visible="false" OnClick="Step1Btn_Click" />
<asp:Button ID="Step2Btn" runat="server" Text="我已拍下宝贝并付款" Visible="false" OnClick="Step2Btn_Click" />
<asp:Button ID="Step3Btn" runat="server" Text="确认付款并发货" Visible="false" OnClick="Step3Btn_Click" />
<asp:Button ID="Step4Btn" runat="server" Text="我已收货并好评" Visible="false" OnClick="Step4Btn_Click" />
<asp:Button ID="Step5Btn" runat="server" Text="确认好评并完结任务" Visible="false" OnClick="Step5Btn_Click" />
<asp:Label ID="StepInfoLabel" runat="server" ForeColor="Red" />
</ContentTemplate></asp:UpdatePanel>
<asp:UpdateProgress ID="UpdateProgress1" runat="server" AssociatedUpdatePanelID="UpdatePanel1"><ProgressTemplate>正在处理，请稍候...</ProgressTemplate></asp:UpdateProgress>
</td></tr>
</table>
</asp:Panel>
<asp:Panel ID="ErrorPanel" runat="server" Visible="false"><asp:Label ID="ErrorLabel" runat="server" Text="任务不存在！" /></asp:Panel>
<uc1:Ads1 ID="Ads11" runat="server" />
</td></tr></table>
<uc1:Footer1 ID="Footer11" runat="server" />
</form>
</body>
</html>
