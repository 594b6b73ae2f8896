<%@ Page Language="C#" AutoEventWireup="true" CodeFile="xx_helpadd.aspx.cs" Inherits="Admin_xx_helpadd" ValidateRequest="false" %>
<%@ Register Src="~/Admin/YanZen.ascx" TagName="YanZen" TagPrefix="uc2" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>添加帮助信息</title></head>
<body>
<form id="form1" runat="server">
<uc2:YanZen ID="YanZen1" runat="server" />
<a href="/Admin/">管理首页</a> | <a href="xx_helplist.aspx">帮助信息列表</a>
<table>
<tr><td>标题：</td><td><asp:TextBox ID="TitleText" runat="server" MaxLength="200" Width="400" /></td></tr>
<tr><td>类别：</td><td><asp:DropDownList ID="KindList" runat="server" /></td></tr>
<tr><td>属性：</td><td><asp:CheckBox ID="NewCheck" runat="server" Text="最新" /> <asp:CheckBox ID="HotCheck" runat="server" Text="热点" />
<asp:CheckBox ID="UpCheck" runat="server" Text="置顶" /> <asp:CheckBox ID="ImgCheck" runat="server" Text="图片" /></td></tr>
<tr><td>内容：</td><td><textarea id="Editor1" runat="server" rows="16" cols="100"></textarea></td></tr>
<tr><td></td><td><asp:CheckBox ID="AutoImagesCheck" runat="server" Text="保存远程图片到本地" />
<asp:CheckBox ID="AutoFormatLinkCheck" runat="server" Text="清除内容中的超级链接" /></td></tr>
<tr><td></td><td><asp:Button ID="AddBtn" runat="server" Text="添加" OnClick="AddBtn_Click" /></td></tr>
</table>
</form>
</body>
</html>
