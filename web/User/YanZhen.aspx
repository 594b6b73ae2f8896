<%@ Page Language="C#" AutoEventWireup="true" CodeFile="YanZhen.aspx.cs" Inherits="User_YanZhen" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title><%= WebTitle %></title><%= WebKeyWords %><%= WebDescription %></head>
<body>
<form id="form1" runat="server">
<uc1:YanZen ID="YanZen1" runat="server" />
<uc1:Header1 ID="Header11" runat="server" />
<uc1:Menu ID="Menu1" runat="server" />
<table width="500" align="center">
<tr><td colspan="2"><b>邮箱验证</b></td></tr>
<tr><td>邮箱：</td><td><asp:TextBox ID="EmailText" runat="server" ReadOnly="true" Width="250" />
<asp:Button ID="SendEmailBtn" runat="server" Text="重发验证邮件" OnClick="SendEmailBtn_Click" /></td></tr>
<tr><td>验证码：</td><td><asp:TextBox ID="CheckCodeText" runat="server" Width="250" />
<asp:Button ID="CheckBtn" runat="server" Text="验证" OnClick="CheckBtn_Click" /></td></tr>
<tr><td></td><td>请点击验证邮件中的链接完成验证。</td></tr>
</table>
<uc1:Footer1 ID="Footer11" runat="server" />
</form>
</body>
</html>
