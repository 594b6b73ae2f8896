<%@ Page Language="C#" AutoEventWireup="true" Inherits="Admin_xx_usertixiandetail" %>
<%@ Register Src="~/Admin/YanZen.ascx" TagName="YanZen" TagPrefix="uc2" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>提现处理</title></head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="ScriptManager1" runat="server" />
<uc2:YanZen ID="YanZen1" runat="server" />
<a href="/Admin/">管理首页</a> | <a href="xx_usertixian.aspx">返回提现列表</a>
<table>
<tr><td>申请号：</td><td><asp:Label ID="TiXianCodeLabel" runat="server" />（<asp:Label ID="TiXianIDLabel" runat="server" />）</td></tr>
<tr><td>会员：</td><td><asp:Label ID="LoginIDLabel" runat="server" /></td></tr>
<tr><td>申请金额：</td><td><asp:Label ID="TiXianMoneyLabel" runat="server" /> 元</td></tr>
<tr><td>会员余额：</td><td><asp:Label ID="UserMoneyLabel" runat="server" /> 元</td></tr>
<tr><td>提现方式：</td><td><asp:Label ID="TiXianKindLable" runat="server" /> <asp:Label ID="BankNameLabel" runat="server" /></td></tr>
<tr><td>账号：</td><td><asp:Label ID="TiXianZanHaoLabel" runat="server" /></td></tr>
<tr><td>户名：</td><td><asp:Label ID="TiXianZanHaoNameLabel" runat="server" /></td></tr>
<tr><td>申请时间：</td><td><asp:Label ID="InDateLabel" runat="server" /></td></tr>
<tr><td>实付金额：</td><td><asp:TextBox ID="AdminTiXianMoneyText" runat="server" /> 元
<cc1:FilteredTextBoxExtender ID="AdminTiXianMoneyText_FilteredTextBoxExtender" runat="server" TargetControlID="AdminTiXianMoneyText" FilterType="Custom, Numbers" ValidChars="." />
<asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="AdminTiXianMoneyText" ErrorMessage="请输入金额" /></td></tr>
<tr><td>处理说明：</td><td><asp:TextBox ID="AdminTiXianInfoText" runat="server" TextMode="MultiLine" Rows="3" Columns="40" /></td></tr>
<tr><td></td><td><asp:Button ID="OkBtn" runat="server" Text="确认转账" OnClick="OkBtn_Click" />
<asp:Button ID="CloseBtn" runat="server" Text="关闭申请" OnClick="CloseBtn_Click" CausesValidation="false" />
<asp:Label ID="StateLabel" runat="server" ForeColor="Red" /></td></tr>
</table>
</form>
</body>
</html>
