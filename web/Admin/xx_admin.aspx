<%@ Page Language="C#" AutoEventWireup="true" CodeFile="xx_admin.aspx.cs" Inherits="Admin_xx_admin" %>
<%@ Register Src="~/Admin/YanZen.ascx" TagName="YanZen" TagPrefix="uc2" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>管理员</title></head>
<body>
<form id="form1" runat="server">
<uc2:YanZen ID="YanZen1" runat="server" />
<a href="/Admin/">管理首页</a>
<table>
<tr><td rowspan="4"><asp:ListBox ID="ListBox1" runat="server" Rows="10" Width="160" AutoPostBack="true" OnSelectedIndexChanged="ListBox1_SelectedIndexChanged" /></td>
<td>管理员：</td><td><asp:TextBox ID="AdminNameText" runat="server" MaxLength="20" /></td></tr>
<tr><td>密码：</td><td><asp:TextBox ID="AdminPassText" runat="server" TextMode="Password" MaxLength="20" /> 修改时留空则不改密码</td></tr>
<tr><td></td><td><asp:Button ID="AddBtn" runat="server" Text="添加" OnClick="AddBtn_Click" />
<asp:Button ID="EditBtn" runat="server" Text="修改" OnClick="EditBtn_Click" />
<asp:Button ID="DelBtn" runat="server" Text="删除" OnClick="DelBtn_Click" />
<a href="xx_admin.aspx">新管理员</a></td></tr>
</table>
</form>
</body>
</html>
