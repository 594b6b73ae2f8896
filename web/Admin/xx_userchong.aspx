<%@ Page Language="C#" %>
<%@ Register Src="~/Admin/YanZen.ascx" TagName="YanZen" TagPrefix="uc2" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>充值管理</title></head>
<body>
<form id="form1" runat="server">
<uc2:YanZen ID="YanZen1" runat="server" />
<a href="/Admin/">管理首页</a>
<asp:GridView ID="GridView1" runat="server" DataSourceID="ChongSource" AutoGenerateColumns="false" EmptyDataText="暂无充值记录">
<Columns>
<asp:BoundField DataField="ChongCode" HeaderText="充值编号" />
<asp:BoundField DataField="LoginID" HeaderText="会员" />
<asp:BoundField DataField="ChongKind" HeaderText="方式" />
<asp:BoundField DataField="FlowingWater" HeaderText="订单/流水号" />
<asp:BoundField DataField="InDate" HeaderText="时间" />
<asp:BoundField DataField="ChongState" HeaderText="状态" />
<asp:HyperLinkField DataNavigateUrlFields="ChongID" DataNavigateUrlFormatString="xx_userchongdetail.aspx?cid={0}" Text="处理" />
</Columns>
</asp:GridView>
<asp:SqlDataSource ID="ChongSource" runat="server" ConnectionString="<%$ ConnectionStrings:DBConnectionString %>"
 SelectCommand="select ChongID, ChongCode, LoginID, ChongKind, FlowingWater, InDate, ChongState from xx_UserChong order by ChongID desc" />
</form>
</body>
</html>
