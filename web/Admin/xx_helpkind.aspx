<%@ Page Language="C#" AutoEventWireup="true" Inherits="Admin_xx_helpkind" %>
<%@ Register Src="~/Admin/YanZen.ascx" TagName="YanZen" TagPrefix="uc2" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>帮助分类</title></head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="ScriptManager1" runat="server" />
<uc2:YanZen ID="YanZen1" runat="server" />
<a href="/Admin/">管理首页</a>
<table>
<tr><td rowspan="3"><asp:ListBox ID="ListBox1" runat="server" Rows="12" Width="200" AutoPostBack="true" OnSelectedIndexChanged="ListBox1_SelectedIndexChanged" /></td>
<td>分类名称：</td><td><asp:TextBox ID="KindNameText" runat="server" MaxLength="50" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator3" runat="server" ControlToValidate="KindNameText" ErrorMessage="请输入分类名称" /></td></tr>
<tr><td>排序：</td><td><asp:TextBox ID="OrderByText" runat="server" MaxLength="5" />
<cc1:FilteredTextBoxExtender ID="OrderByText_FilteredTextBoxExtender" runat="server" TargetControlID="OrderByText" FilterType="Numbers" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="OrderByText" ErrorMessage="请输入排序数字" /></td></tr>
<tr><td></td><td><asp:Button ID="AddBtn" runat="server" Text="添加" OnClick="AddBtn_Click" />
<asp:Button ID="EditBtn" runat="server" Text="修改" OnClick="EditBtn_Click" />
<asp:Button ID="DelBtn" runat="server" Text="删除" OnClick="DelBtn_Click" CausesValidation="false" />
<a href="xx_helpkind.aspx">新分类</a></td></tr>
</table>
</form>
</body>
</html>
