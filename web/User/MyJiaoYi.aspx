<%@ Page Language="C#" AutoEventWireup="true" Inherits="User_MyJiaoYi" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title><%= WebTitle %></title><%= WebKeyWords %><%= WebDescription %></head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="ScriptManager1" runat="server" />
<uc1:YanZen ID="YanZen1" runat="server" />
<uc1:Header1 ID="Header11" runat="server" />
<uc1:Menu ID="Menu2" runat="server" />
<table width="960" align="center">
<tr><td><b>交易中心管理</b></td></tr>
<tr><td><asp:Menu ID="Menu1" runat="server" Orientation="Horizontal" OnMenuItemClick="Menu1_MenuItemClick">
<Items><asp:MenuItem Text="我买入的" Value="buy" /><asp:MenuItem Text="我卖出的" Value="sell" /></Items>
</asp:Menu></td></tr>
<tr><td><asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate>
类型：<asp:DropDownList ID="DropDownList1" runat="server"><asp:ListItem>全部</asp:ListItem></asp:DropDownList>
状态：<asp:DropDownList ID="DropDownList2" runat="server"><asp:ListItem>全部</asp:ListItem></asp:DropDownList>
时间：<asp:DropDownList ID="DropDownList3" runat="server"><asp:ListItem>全部</asp:ListItem></asp:DropDownList>
编号：<asp:TextBox ID="TextBox1" runat="server" Width="80" />
会员ID：<asp:TextBox ID="TextBox2" runat="server" Width="80" />
名称：<asp:TextBox ID="TextBox3" runat="server" Width="80" />
<asp:Button ID="Button1" runat="server" Text="查询" />
<asp:GridView ID="GridView1" runat="server" Width="100%" />
</ContentTemplate></asp:UpdatePanel></td></tr>
</table>
<uc1:Footer1 ID="Footer11" runat="server" />
</form>
</body>
</html>
