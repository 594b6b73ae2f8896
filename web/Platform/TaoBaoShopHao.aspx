<%@ Page Language="C#" AutoEventWireup="true" CodeFile="TaoBaoShopHao.aspx.cs" Inherits="Platform_TaoBaoShopHao" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title><%= WebTitle %></title><%= WebKeyWords %><%= WebDescription %></head>
<body>
<form id="form1" runat="server">
<uc1:YanZen ID="YanZen1" runat="server" />
<uc1:Header1 ID="Header11" runat="server" />
<uc1:Menu ID="Menu1" runat="server" />
<table width="960" align="center">
<tr><td colspan="2"><b>绑定淘宝掌柜账号</b>（绑定后将不能修改或删除）</td></tr>
<tr><td width="120">掌柜账号：</td><td><asp:TextBox ID="NameText" runat="server" MaxLength="50" /></td></tr>
<tr><td>安全码：</td><td><asp:TextBox ID="AnQuanPassText" runat="server" TextMode="Password" MaxLength="20" /></td></tr>
<tr><td></td><td><asp:Button ID="AddBtn" runat="server" Text="绑定" OnClick="AddBtn_Click" /></td></tr>
<tr><td colspan="2">
<asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" Width="100%">
<Columns>
<asp:BoundField DataField="Name" HeaderText="掌柜账号" />
<asp:BoundField DataField="InDate" HeaderText="绑定时间" />
<asp:BoundField DataField="CommandBtn" HeaderText="操作" HtmlEncode="false" />
</Columns>
</asp:GridView>
</td></tr>
</table>
<uc1:Footer1 ID="Footer11" runat="server" />
</form>
</body>
</html>
