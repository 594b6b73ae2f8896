<%@ Page Language="C#" AutoEventWireup="true" CodeFile="xx_helpedit.aspx.cs" Inherits="Admin_xx_helpedit" ValidateRequest="false" %>
<%@ Register Src="~/Admin/YanZen.ascx" TagName="YanZen" TagPrefix="uc2" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>修改帮助信息</title></head>
<body>
<form id="form1" runat="server">
<uc2:YanZen ID="YanZen1" runat="server" />
<a href="/Admin/">管理首页</a> | <a href="xx_helplist.aspx">帮助信息列表</a>
<table>
<tr><td>编号：</td><td><asp:Label ID="HelpIDLabel" runat="server" />　修改时间：<asp:Label ID="EditDateLabel" runat="server" /></td></tr>
<tr><td>标题：</td><td><asp:TextBox ID="TitleText" runat="server" MaxLength="200" Width="400" /></td></tr>
<tr><td>类别：</td><td><asp:DropDownList ID="KindList" runat="server" /></td></tr>
<tr><td>属性：</td><td><asp:CheckBox ID="NewCheck" runat="server" Text="最新" /> <asp:CheckBox ID="HotCheck" runat="server" Text="热点" />
<asp:CheckBox ID="UpCheck" runat="server" Text="置顶" /> <asp:CheckBox ID="ImgCheck" runat="server" Text="图片" /></td></tr>
<tr><td>点击数：</td><td><asp:TextBox ID="HitsText" runat="server" MaxLength="9" /></td></tr>
<tr><td>内容：</td><td><textarea id="Editor1" runat="server" rows="16" cols="100"></textarea></td></tr>
<tr><td></td><td><asp:Button ID="EditBtn" runat="server" Text="修改" OnClick="EditBtn_Click" />
<asp:Button ID="DelBtn" runat="server" Text="删除" OnClick="DelBtn_Click" /></td></tr>
</table>
</form>
</body>
</html>
