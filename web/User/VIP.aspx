<%@ Page Language="C#" AutoEventWireup="true" Inherits="User_VIP" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title><%= WebTitle %></title><%= WebKeyWords %><%= WebDescription %></head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="ScriptManager1" runat="server" />
<uc1:YanZen ID="YanZen1" runat="server" />
<uc1:Header1 ID="Header11" runat="server" />
<uc1:Menu ID="Menu1" runat="server" />
<table width="960" align="center">
<tr><td><b>VIP中心</b> VIP会员 80元/年，从账户余额中扣除。</td></tr>
<tr><td><asp:Panel ID="VIPokPanel" runat="server">
<asp:Label ID="VipOkLabel" runat="server" />
<asp:LinkButton ID="GoVIPLink" runat="server" OnClick="GoVIPLink_Click" OnClientClick="return confirm('80元/年,确认续费VIP吗?');">续费一年</asp:LinkButton>
</asp:Panel>
<asp:ImageButton ID="BuyVIPBtn" runat="server" ImageUrl="/images/b_buyvip.gif" AlternateText="购买VIP" OnClick="BuyVIPBtn_Click" /></td></tr>
</table>
<uc1:Footer1 ID="Footer11" runat="server" />
</form>
</body>
</html>
