<%@ Page Language="C#" AutoEventWireup="true" CodeFile="Default.aspx.cs" Inherits="User_Default" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title><%= WebTitle %></title><%= WebKeyWords %><%= WebDescription %></head>
<body>
<form id="form1" runat="server">
<uc1:YanZen ID="YanZen1" runat="server" />
<uc1:Header1 ID="Header11" runat="server" />
<uc1:Menu ID="Menu1" runat="server" />
<table width="960" align="center">
<tr><td width="60%" valign="top">
<b><asp:Label ID="NameLabel" runat="server" /></b>，您好！您已登录 <asp:Label ID="LoginNumLabel" runat="server" /> 次<br />
余额：<asp:Label ID="UserMoneyLabel" runat="server" /> 元　发布点：<asp:Label ID="UserFBDLabel" runat="server" /> 个　积分：<asp:Label ID="UserJiFenLabel" runat="server" />
<asp:Label ID="UserJiFenDenJiLabel" runat="server" /><br />
上次登录：<asp:Label ID="IpLabel" runat="server" /> <asp:Label ID="CityNameLabel" runat="server" /> <asp:Label ID="LastLoginDateTimeLabel" runat="server" /><br />
淘宝任务：<asp:Label ID="MyTaoBaoFaNumLabel" runat="server" /> <asp:Label ID="MyTaoBaoJieNumLabel" runat="server" /><br />
拍拍任务：<asp:Label ID="MyPaiPaiFaNumLabel" runat="server" /> <asp:Label ID="MyPaiPaiJieNumLabel" runat="server" /><br />
<b>最近记录</b>
<asp:GridView ID="LogGridView" runat="server" AutoGenerateColumns="false" EmptyDataText="暂无记录">
<Columns>
<asp:BoundField DataField="InDate" HeaderText="时间" />
<asp:BoundField DataField="LogInfo" HeaderText="说明" />
</Columns>
</asp:GridView>
</td><td valign="top">
<b>网站公告</b><br /><asp:Label ID="GunGaoLabel" runat="server" /><br /><br />
<asp:Label ID="UserIndexLinkLabel" runat="server" />
</td></tr>
</table>
<uc1:Footer1 ID="Footer11" runat="server" />
</form>
</body>
</html>
