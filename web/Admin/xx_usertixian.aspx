<%@ Page Language="C#" AutoEventWireup="true" CodeFile="xx_usertixian.aspx.cs" Inherits="Admin_xx_usertixian" %>
<%@ Register Src="~/Admin/YanZen.ascx" TagName="YanZen" TagPrefix="uc2" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>提现管理</title></head>
<body>
<form id="form1" runat="server">
<uc2:YanZen ID="YanZen1" runat="server" />
<a href="/Admin/">管理首页</a>
<p>状态：<asp:DropDownList ID="KindList" runat="server" AutoPostBack="true" OnSelectedIndexChanged="KindList_SelectedIndexChanged">
<asp:ListItem>全部</asp:ListItem><asp:ListItem>未处理</asp:ListItem><asp:ListItem>已处理</asp:ListItem><asp:ListItem>已关闭</asp:ListItem>
</asp:DropDownList></p>
<asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false">
<Columns>
<asp:BoundField DataField="TiXianCode" HeaderText="申请号" />
<asp:BoundField DataField="LoginID" HeaderText="会员" />
<asp:BoundField DataField="TiXianKind" HeaderText="方式" />
<asp:BoundField DataField="BankName" HeaderText="银行" />
<asp:BoundField DataField="TiXianZanHao" HeaderText="账号" />
<asp:BoundField DataField="TiXianZanHaoName" HeaderText="户名" />
<asp:BoundField DataField="TiXianMoney" HeaderText="金额" />
<asp:BoundField DataField="InDate" HeaderText="申请时间" />
<asp:BoundField DataField="StateText" HeaderText="状态" HtmlEncode="false" />
<asp:HyperLinkField DataNavigateUrlFields="TiXianID" DataNavigateUrlFormatString="xx_usertixiandetail.aspx?tid={0}" Text="处理" />
</Columns>
</asp:GridView>
<asp:Label ID="NoDataLabel" runat="server" Text="暂无提现申请" />
<webdiyer:AspNetPager ID="AspNetPager1" runat="server" PageSize="20" OnPageChanging="AspNetPager1_PageChanging" />
</form>
</body>
</html>
