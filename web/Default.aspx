<%@ Page Language="C#" AutoEventWireup="true" CodeFile="Default.aspx.cs" Inherits="_Default" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title><%= WebTitle %></title><%= WebKeyWords %><%= WebDescription %></head>
<body>
<form id="form1" runat="server">
<uc1:Header1 ID="Header11" runat="server" />
<uc1:Menu ID="Menu1" runat="server" />
<table width="300" align="center"><tr><td>
<asp:Panel ID="NoPanel" runat="server">
<b>会员登录</b><br />
会员ID：<asp:TextBox ID="LoginIDText" runat="server" MaxLength="20" /><br />
密　码：<asp:TextBox ID="PassText" runat="server" TextMode="Password" MaxLength="20" /><br />
<asp:Button ID="LoginBtn" runat="server" Text="登录" OnClick="LoginBtn_Click" />
<a href="/User/Registration.aspx">免费注册</a><br />
<asp:Label ID="LoginInfoLabel" runat="server" ForeColor="Red" />
</asp:Panel>
<asp:Panel ID="YesPanel" runat="server">
欢迎您，<asp:Label ID="LoginIDLabel" runat="server" /><br />
余额：<asp:Label ID="MyMoneyLabel" runat="server" /> 元<br />
发布点：<asp:Label ID="FBDLabel" runat="server" /> 个<br />
积分：<asp:Label ID="JiFenLabel" runat="server" /><br />
<a href="/User/">会员中心</a> <asp:LinkButton ID="ExitLink" runat="server" OnClick="ExitLink_Click">退出</asp:LinkButton>
</asp:Panel>
</td></tr></table>
<uc1:Footer1 ID="Footer11" runat="server" />
</form>
</body>
</html>
