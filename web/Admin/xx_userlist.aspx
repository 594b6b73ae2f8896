<%@ Page Language="C#" AutoEventWireup="true" CodeFile="xx_userlist.aspx.cs" Inherits="Admin_xx_userlist" %>
<%@ Register Src="~/Admin/YanZen.ascx" TagName="YanZen" TagPrefix="uc2" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>会员列表</title></head>
<body>
<form id="form1" runat="server">
<uc2:YanZen ID="YanZen1" runat="server" />
<a href="/Admin/">管理首页</a>
<asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false">
<Columns>
<asp:BoundField DataField="UserID" HeaderText="编号" />
<asp:HyperLinkField DataNavigateUrlFields="UserID" DataNavigateUrlFormatString="xx_userinfo.aspx?userid={0}" DataTextField="LoginID" HeaderText="会员ID" />
<asp:BoundField DataField="Name" HeaderText="姓名" />
<asp:BoundField DataField="Money" HeaderText="余额" />
<asp:BoundField DataField="FBD" HeaderText="发布点" />
<asp:BoundField DataField="JiFen" HeaderText="积分" />
<asp:BoundField DataField="Email" HeaderText="邮箱" />
<asp:BoundField DataField="LoginNum" HeaderText="登录次数" />
<asp:BoundField DataField="InDate" HeaderText="注册时间" />
</Columns>
</asp:GridView>
<asp:Label ID="NoDataLabel" runat="server" Text="暂无会员" />
<webdiyer:AspNetPager ID="AspNetPager1" runat="server" PageSize="20" OnPageChanging="AspNetPager1_PageChanging" />
</form>
</body>
</html>
