<%@ Page Language="C#" AutoEventWireup="true" CodeFile="ChongZhi.aspx.cs" Inherits="User_ChongZhi" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title><%= WebTitle %></title><%= WebKeyWords %><%= WebDescription %></head>
<body>
<form id="form1" runat="server">
<uc1:YanZen ID="YanZen1" runat="server" />
<uc1:Header1 ID="Header11" runat="server" />
<uc1:Menu ID="Menu1" runat="server" />
<table width="960" align="center">
<tr><td><b><%= WebName %> 充值中心</b></td></tr>
<tr><td><asp:Panel ID="AliPayCheckPanel" runat="server">
<b>在线充值</b> 充值账号：<asp:Label ID="LoginIDLabel" runat="server" />
<asp:Button ID="NetChongBtn" runat="server" Text="在线充值" OnClick="NetChongBtn_Click" />
</asp:Panel></td></tr>
<tr><td><asp:Panel ID="TaoBaoShopPanel" runat="server">
<b>淘宝店购卡</b>：到 <a href="<%= TaoBaoBuyCardUrl %>" target="_blank"><%= TaoBaoBuyCardUrl %></a> 购买充值卡，付款后填写订单号：<br />
<asp:TextBox ID="TaoBaoOrderNumText" runat="server" MaxLength="50" />
<asp:Button ID="AddTaoBaoBtn" runat="server" Text="提交订单号" OnClick="AddTaoBaoBtn_Click" />
<asp:Label ID="Label1" runat="server" ForeColor="Red" />
</asp:Panel></td></tr>
<tr><td><asp:Panel ID="PaiPaiShopPanel" runat="server">
<b>拍拍店购卡</b>：到 <a href="<%= PaiPaiBuyCardUrl %>" target="_blank"><%= PaiPaiBuyCardUrl %></a> 购买充值卡，付款后填写订单号：<br />
<asp:TextBox ID="PaiPaiOrderNumText" runat="server" MaxLength="50" />
<asp:Button ID="AddPaiPaiBtn" runat="server" Text="提交订单号" OnClick="AddPaiPaiBtn_Click" />
<asp:Label ID="Label2" runat="server" ForeColor="Red" />
</asp:Panel></td></tr>
<tr><td><asp:Panel ID="AliPayPanel" runat="server">
<b>支付宝转账</b>：转账到支付宝账号 <b><%= AliPayNumber %></b>，转账后填写转账流水号：<br />
<asp:TextBox ID="AliPayNumText" runat="server" MaxLength="50" />
<asp:Button ID="AddAliPayBtn" runat="server" Text="提交流水号" OnClick="AddAliPayBtn_Click" />
<asp:Label ID="Label3" runat="server" ForeColor="Red" />
</asp:Panel></td></tr>
<tr><td><asp:Panel ID="TenPayPanel" runat="server">
<b>财付通转账</b>：转账到财付通账号 <b><%= TenPayNumber %></b>，转账后填写转账流水号：<br />
<asp:TextBox ID="TenPayNumText" runat="server" MaxLength="50" />
<asp:Button ID="AddTenPayBtn" runat="server" Text="提交流水号" OnClick="AddTenPayBtn_Click" />
<asp:Label ID="Label4" runat="server" ForeColor="Red" />
</asp:Panel></td></tr>
</table>
<uc1:Footer1 ID="Footer11" runat="server" />
</form>
</body>
</html>
