<%@ Page Language="C#" AutoEventWireup="true" CodeFile="Login.aspx.cs" Inherits="Admin_Login" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>管理员登录</title></head>
<body>
<form id="form1" runat="server">
<table align="center">
<tr><td>管理员：</td><td><asp:TextBox ID="AdminNameText" runat="server" /></td></tr>
<tr><td>密码：</td><td><asp:TextBox ID="AdminPassText" runat="server" TextMode="Password" /></td></tr>
<tr><td></td><td><asp:Button ID="LoginBtn" runat="server" Text="登录" OnClick="LoginBtn_Click" />
<asp:Label ID="MsgLabel" runat="server" ForeColor="Red" /></td></tr>
</table>
</form>
</body>
</html>
