<%@ Page Language="C#" AutoEventWireup="true" CodeFile="UserCheck.aspx.cs" Inherits="User_UserCheck" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>会员验证</title></head>
<body>
<form id="form1" runat="server">
<uc1:Header1 ID="Header11" runat="server" />
<div style="text-align:center"><asp:Label ID="Label1" runat="server" /></div>
<asp:Panel ID="AnQuanMaPanel" runat="server" Visible="false">
<table width="400" align="center">
<tr><td colspan="2"><b>重置安全码</b></td></tr>
<tr><td>会员ID：</td><td><asp:Label ID="LoginIDLabel" runat="server" /></td></tr>
<tr><td>新安全码：</td><td><asp:TextBox ID="AnQuanMaText1" runat="server" TextMode="Password" MaxLength="20" /> 6-20位</td></tr>
<tr><td>确认安全码：</td><td><asp:TextBox ID="AnQuanMaText2" runat="server" TextMode="Password" MaxLength="20" /></td></tr>
<tr><td></td><td><asp:Button ID="AnQuanMaBtn" runat="server" Text="修改安全码" OnClick="AnQuanMaBtn_Click" /></td></tr>
</table>
</asp:Panel>
<uc1:Footer1 ID="Footer11" runat="server" />
</form>
</body>
</html>
