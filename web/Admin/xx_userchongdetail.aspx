<%@ Page Language="C#" AutoEventWireup="true" CodeFile="xx_userchongdetail.aspx.cs" Inherits="Admin_xx_userchongdetail" %>
<%@ Register Src="~/Admin/YanZen.ascx" TagName="YanZen" TagPrefix="uc2" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>充值处理</title></head>
<body>
<form id="form1" runat="server">
<uc2:YanZen ID="YanZen1" runat="server" />
<a href="/Admin/">管理首页</a> | <a href="xx_userchong.aspx">返回充值列表</a>
<table>
<tr><td>充值编号：</td><td><asp:Label ID="ChongCodeLabel" runat="server" />（<asp:Label ID="ChongIDLabel" runat="server" />）</td></tr>
<tr><td>会员：</td><td><asp:Label ID="LoginIDLabel" runat="server" /></td></tr>
<tr><td>充值方式：</td><td><asp:Label ID="ChongKindLable" runat="server" /></td></tr>
<tr><td>订单/流水号：</td><td><asp:Label ID="FlowingWaterLabel" runat="server" /></td></tr>
<tr><td>提交时间：</td><td><asp:Label ID="InDateLabel" runat="server" /></td></tr>
<tr><td>存入金额：</td><td><asp:TextBox ID="AddMoneyText" runat="server" /> 元</td></tr>
<tr><td>处理说明：</td><td><asp:TextBox ID="AdminInfoText" runat="server" TextMode="MultiLine" Rows="3" Columns="40" /></td></tr>
<tr><td></td><td><asp:Button ID="OkBtn" runat="server" Text="确认存入" OnClick="OkBtn_Click" />
<asp:Button ID="CloseBtn" runat="server" Text="关闭申请" OnClick="CloseBtn_Click" />
<asp:Label ID="StateLabel" runat="server" ForeColor="Red" /></td></tr>
</table>
</form>
</body>
</html>
