<%@ Page Language="C#" AutoEventWireup="true" CodeFile="xx_helplist.aspx.cs" Inherits="Admin_xx_helplist" %>
<%@ Register Src="~/Admin/YanZen.ascx" TagName="YanZen" TagPrefix="uc2" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>帮助信息列表</title></head>
<body>
<form id="form1" runat="server">
<uc2:YanZen ID="YanZen1" runat="server" />
<a href="/Admin/">管理首页</a> | <a href="xx_helpadd.aspx">添加帮助信息</a> | <a href="xx_helpkind.aspx">帮助分类</a>
<p>标题：<asp:TextBox ID="SearchText" runat="server" MaxLength="50" /> <asp:Button ID="SearchBtn" runat="server" Text="查询" OnClick="SearchBtn_Click" />
　生成：<asp:Button ID="WriteHelpDefBtn" runat="server" Text="帮助首页" OnClick="WriteHelpDefBtn_Click" />
<asp:Button ID="WriteHelpListBtn" runat="server" Text="分类列表页" OnClick="WriteHelpListBtn_Click" />
<asp:Button ID="WriteHelpViewBtn" runat="server" Text="详细页" OnClick="WriteHelpViewBtn_Click" />
<a href="/Help/Default.html" target="_blank">查看帮助中心</a></p>
<asp:Label ID="Label1" runat="server" />
<asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false">
<Columns>
<asp:BoundField DataField="HelpID" HeaderText="编号" />
<asp:HyperLinkField DataNavigateUrlFields="HelpID" DataNavigateUrlFormatString="xx_helpedit.aspx?helpid={0}" DataTextField="Title" HeaderText="标题" />
<asp:BoundField DataField="KindName" HeaderText="类别" />
<asp:BoundField DataField="Hits" HeaderText="点击" />
<asp:BoundField DataField="InDate" HeaderText="添加时间" />
</Columns>
</asp:GridView>
<asp:Label ID="NoDataLabel" runat="server" Text="暂无信息" Visible="false" />
<webdiyer:AspNetPager ID="AspNetPager1" runat="server" PageSize="20" OnPageChanging="AspNetPager1_PageChanging" />
</form>
</body>
</html>
