<%@ Page Language="C#" AutoEventWireup="true" CodeFile="Login.aspx.cs" Inherits="User_Login" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title><%= WebTitle %></title><%= WebKeyWords %><%= WebDescription %></head>
<body>
<form id="form1" runat="server">
<uc1:Header1 ID="Header11" runat="server" />
<uc1:Menu ID="Menu1" runat="server" />
<table width="400" align="center">
<tr><td colspan="2"><b>会员登录</b> - <%= WebName %></td></tr>
<tr><td>会员ID：</td><td><asp:TextBox ID="LoginIDText" runat="server" MaxLength="20" /></td></tr>
<tr><td>密码：</td><td><asp:TextBox ID="PassText" runat="server" TextMode="Password" MaxLength="20" /></td></tr>
<tr><td>验证码：</td><td><asp:TextBox ID="CodeText" runat="server" MaxLength="4" Width="50" />
<img src="/Inc/ValiCode.aspx" alt="验证码" title="看不清？点击换一张" onclick="this.src='/Inc/ValiCode.aspx?'+Math.random()" /></td></tr>
<tr><td></td><td><asp:Button ID="LoginBtn" runat="server" Text="登录" OnClick="LoginBtn_Click" />
<a href="/User/Registration.aspx">注册新会员</a>
<asp:LinkButton ID="SendMailLink" runat="server" Visible="false" OnClick="SendMailLink_Click">重发验证邮件</asp:LinkButton></td></tr>
</table>
<uc1:Footer1 ID="Footer11" runat="server" />
</form>
</body>
</html>
