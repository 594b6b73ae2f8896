<%@ Page Language="C#" AutoEventWireup="true" CodeFile="select.aspx.cs" Inherits="Admin_select" ValidateRequest="false" %>
<%@ Register Src="~/Admin/YanZen.ascx" TagName="YanZen" TagPrefix="uc2" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>SQL 查询</title></head>
<body>
<form id="form1" runat="server">
<uc2:YanZen ID="YanZen1" runat="server" />
<a href="/Admin/">管理首页</a>
<p><asp:TextBox ID="TextBox1" runat="server" TextMode="MultiLine" Rows="6" Columns="80" /></p>
<p><asp:Button ID="Button1" runat="server" Text="执行" OnClick="Button1_Click" /> <asp:Label ID="Label1" runat="server" /></p>
<asp:GridView ID="GridView1" runat="server" />
</form>
</body>
</html>
