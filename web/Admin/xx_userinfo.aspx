<%@ Page Language="C#" AutoEventWireup="true" CodeFile="xx_userinfo.aspx.cs" Inherits="Admin_xx_userinfo" %>
<%@ Register Src="~/Admin/YanZen.ascx" TagName="YanZen" TagPrefix="uc2" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>会员详细</title></head>
<body>
<form id="form1" runat="server">
<uc2:YanZen ID="YanZen1" runat="server" />
<a href="/Admin/">管理首页</a> | <a href="xx_userlist.aspx">返回会员列表</a>
<table>
<tr><td>编号：</td><td><asp:Label ID="UserIDLabel" runat="server" /></td><td rowspan="4"><asp:Label ID="TouXianLabel" runat="server" /></td></tr>
<tr><td>会员ID：</td><td><asp:Label ID="LoginIDLabel" runat="server" />
<asp:LinkButton ID="PassNowLink" runat="server" OnClick="PassNowLink_Click">重置密码为000000</asp:LinkButton>
<asp:LinkButton ID="AnQuanPassNowLink" runat="server" OnClick="AnQuanPassNowLink_Click">重置安全码为000000</asp:LinkButton></td></tr>
<tr><td>余额：</td><td><asp:Label ID="MoneyLabel" runat="server" /> 元
<asp:LinkButton ID="MoneyMore1Link" runat="server" OnClick="MoneyMore1Link_Click">存入/扣除</asp:LinkButton>
<asp:Panel ID="MoneyMorePanel" runat="server">金额：<asp:TextBox ID="MoneyText" runat="server" Width="60" />
备注：<asp:TextBox ID="MoneyBzText" runat="server" />
<asp:Button ID="AddMoneyBtn" runat="server" Text="存入" OnClick="AddMoneyBtn_Click" />
<asp:Button ID="DelMoneyBtn" runat="server" Text="扣除" OnClick="DelMoneyBtn_Click" /></asp:Panel></td></tr>
<tr><td>发布点：</td><td><asp:Label ID="FBDLabel" runat="server" /> 个
<asp:LinkButton ID="FBDMore1Link" runat="server" OnClick="FBDMore1Link_Click">新增/扣除</asp:LinkButton>
<asp:Panel ID="FBDMorePanel" runat="server">数量：<asp:TextBox ID="FBDText" runat="server" Width="60" />
备注：<asp:TextBox ID="FBDBzText" runat="server" />
<asp:Button ID="AddFBDBtn" runat="server" Text="新增" OnClick="AddFBDBtn_Click" />
<asp:Button ID="DelFBDBtn" runat="server" Text="扣除" OnClick="DelFBDBtn_Click" /></asp:Panel></td></tr>
<tr><td>积分：</td><td colspan="2"><asp:Label ID="JiFenLabel" runat="server" /> 分
<asp:LinkButton ID="JiFenMore1Link" runat="server" OnClick="JiFenMore1Link_Click">新增/扣除</asp:LinkButton>
<asp:Panel ID="JiFenMorePanel" runat="server">数量：<asp:TextBox ID="JiFenText" runat="server" Width="60" />
备注：<asp:TextBox ID="JiFenBzText" runat="server" />
<asp:Button ID="AddJiFenBtn" runat="server" Text="新增" OnClick="AddJiFenBtn_Click" />
<asp:Button ID="DelJiFenBtn" runat="server" Text="扣除" OnClick="DelJiFenBtn_Click" /></asp:Panel></td></tr>
<tr><td>姓名：</td><td colspan="2"><asp:Label ID="NameLabel" runat="server" /> <asp:Label ID="XinBieLabel" runat="server" /></td></tr>
<tr><td>QQ：</td><td colspan="2"><asp:Label ID="QQLabel" runat="server" /></td></tr>
<tr><td>邮箱：</td><td colspan="2"><asp:Label ID="EmailLabel" runat="server" /></td></tr>
<tr><td>手机：</td><td colspan="2"><asp:Label ID="MobileLabel" runat="server" /></td></tr>
<tr><td>地址：</td><td colspan="2"><asp:Label ID="AddrLabel" runat="server" /></td></tr>
<tr><td>登录次数：</td><td colspan="2"><asp:Label ID="LoginNumLabel" runat="server" /></td></tr>
<tr><td>注册时间：</td><td colspan="2"><asp:Label ID="InDateLabel" runat="server" /></td></tr>
<tr><td>修改时间：</td><td colspan="2"><asp:Label ID="EditDateLabel" runat="server" /></td></tr>
</table>
<h4>登录记录</h4>
<asp:GridView ID="LoginInfoGridView" runat="server" AutoGenerateColumns="false">
<Columns>
<asp:BoundField DataField="LastLoginDateTime" HeaderText="时间" />
<asp:BoundField DataField="LastLoginIP" HeaderText="IP" />
<asp:BoundField DataField="LastLoginCity" HeaderText="地区" />
</Columns>
</asp:GridView>
<h4>发布的任务</h4>
<asp:GridView ID="FaGridView" runat="server" AutoGenerateColumns="false">
<Columns>
<asp:BoundField DataField="RenWuCode" HeaderText="任务编号" />
<asp:BoundField DataField="RenWuType" HeaderText="类型" HtmlEncode="false" />
<asp:BoundField DataField="JieLoginID" HeaderText="接手人" />
<asp:BoundField DataField="Money" HeaderText="金额" />
<asp:BoundField DataField="FBD" HeaderText="发布点" />
<asp:BoundField DataField="FaBuDate" HeaderText="发布时间" />
<asp:BoundField DataField="StateText" HeaderText="状态" HtmlEncode="false" />
<asp:BoundField DataField="VisibleText" HtmlEncode="false" />
</Columns>
</asp:GridView>
<asp:Label ID="NoFaLabel" runat="server" Text="没有发布的任务" />
<h4>接手的任务</h4>
<asp:GridView ID="JieGridView" runat="server" AutoGenerateColumns="false">
<Columns>
<asp:BoundField DataField="RenWuCode" HeaderText="任务编号" />
<asp:BoundField DataField="RenWuType" HeaderText="类型" HtmlEncode="false" />
<asp:BoundField DataField="LoginID" HeaderText="发布人" />
<asp:BoundField DataField="Money" HeaderText="金额" />
<asp:BoundField DataField="FBD" HeaderText="发布点" />
<asp:BoundField DataField="JieDate" HeaderText="接手时间" />
<asp:BoundField DataField="StateText" HeaderText="状态" HtmlEncode="false" />
<asp:BoundField DataField="VisibleText" HtmlEncode="false" />
</Columns>
</asp:GridView>
<asp:Label ID="NoJieLabel" runat="server" Text="没有接手的任务" />
<h4>资金记录</h4>
<asp:GridView ID="LogGridView" runat="server" AutoGenerateColumns="false">
<Columns>
<asp:BoundField DataField="LogKind" HeaderText="类别" />
<asp:BoundField DataField="LogInfo" HeaderText="说明" />
<asp:BoundField DataField="MoneyInfo" HeaderText="金额" HtmlEncode="false" />
<asp:BoundField DataField="FBDInfo" HeaderText="发布点" HtmlEncode="false" />
<asp:BoundField DataField="JiFenInfo" HeaderText="积分" HtmlEncode="false" />
<asp:BoundField DataField="InDate" HeaderText="时间" />
</Columns>
</asp:GridView>
</form>
</body>
</html>
