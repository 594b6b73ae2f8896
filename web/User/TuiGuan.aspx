<%@ Page Language="C#" AutoEventWireup="true" CodeFile="TuiGuan.aspx.cs" Inherits="User_TuiGuan" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title><%= WebTitle %></title><%= WebKeyWords %><%= WebDescription %></head>
<body>
<form id="form1" runat="server">
<uc1:YanZen ID="YanZen1" runat="server" />
<uc1:Header1 ID="Header11" runat="server" />
<uc1:Menu ID="Menu1" runat="server" />
<table width="960" align="center">
<tr><td><b>推广中心</b> <asp:LinkButton ID="LookTuiGuanLink" runat="server" OnClick="LookTuiGuanLink_Click">查看我推荐的会员</asp:LinkButton></td></tr>
<tr><td>
<asp:Panel ID="Panel1" runat="server">
您的推广链接（朋友通过此链接注册即成为您推荐的会员）：<br />
<a href="<%= tuiUrl %>" target="_blank"><%= tuiUrl %></a>
</asp:Panel>
<asp:GridView ID="TuiGuanGridView" runat="server" AutoGenerateColumns="false" EmptyDataText="暂无您推荐的会员" Width="100%">
<Columns>
<asp:BoundField DataField="LoginID" HeaderText="会员ID" />
<asp:BoundField DataField="InDate" HeaderText="注册时间" />
</Columns>
</asp:GridView>
</td></tr>
</table>
<uc1:Footer1 ID="Footer11" runat="server" />
</form>
</body>
</html>
