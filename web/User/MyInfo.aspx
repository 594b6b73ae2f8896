<%@ Page Language="C#" AutoEventWireup="true" CodeFile="MyInfo.aspx.cs" Inherits="User_MyInfo" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title><%= WebTitle %></title><%= WebKeyWords %><%= WebDescription %></head>
<body>
<form id="form1" runat="server">
<uc1:YanZen ID="YanZen1" runat="server" />
<uc1:Header1 ID="Header11" runat="server" />
<uc1:Menu ID="Menu1" runat="server" />
<table width="600" align="center">
<tr><td colspan="2"><b>个人资料</b></td></tr>
<tr><td>会员编号：</td><td><asp:Label ID="UserIDLabel" runat="server" /></td></tr>
<tr><td>会员ID：</td><td><asp:Label ID="LoginIDLabel" runat="server" /></td></tr>
<tr><td>E-mail：</td><td><asp:Label ID="EmailLabel" runat="server" /></td></tr>
<tr><td>姓名：</td><td><asp:TextBox ID="NameText" runat="server" MaxLength="20" /></td></tr>
<tr><td>性别：</td><td><asp:RadioButtonList ID="XinBieList" runat="server" RepeatDirection="Horizontal">
<asp:ListItem>男士</asp:ListItem><asp:ListItem>女士</asp:ListItem></asp:RadioButtonList></td></tr>
<tr><td>手机：</td><td><asp:TextBox ID="MobileText" runat="server" MaxLength="15" /></td></tr>
<tr><td>QQ：</td><td><asp:TextBox ID="QQText" runat="server" MaxLength="15" /></td></tr>
<tr><td>头像：</td><td><asp:RadioButtonList ID="TouXianList" runat="server" RepeatDirection="Horizontal">
<asp:ListItem Value="tou01" Text="头像1" /><asp:ListItem Value="tou02" Text="头像2" /><asp:ListItem Value="tou03" Text="头像3" />
<asp:ListItem Value="tou04" Text="头像4" /><asp:ListItem Value="tou05" Text="头像5" /><asp:ListItem Value="tou06" Text="头像6" />
</asp:RadioButtonList></td></tr>
<tr><td>所在地区：</td><td><asp:Label ID="CityNameLabel" runat="server" /><br />
<asp:DropDownList ID="City1DownList" runat="server" AutoPostBack="true" OnSelectedIndexChanged="City1DownList_SelectedIndexChanged" />
<asp:DropDownList ID="City2DownList" runat="server" AutoPostBack="true" OnSelectedIndexChanged="City2DownList_SelectedIndexChanged" />
<asp:DropDownList ID="City3DownList" runat="server" /></td></tr>
<tr><td>地址：</td><td><asp:TextBox ID="AddrText" runat="server" MaxLength="100" Width="300" /></td></tr>
<tr><td>安全码：</td><td><asp:TextBox ID="AnQuanText" runat="server" TextMode="Password" MaxLength="20" /></td></tr>
<tr><td>验证码：</td><td><asp:TextBox ID="CodeText" runat="server" MaxLength="4" Width="50" />
<img src="/Inc/ValiCode.aspx" alt="验证码" onclick="this.src='/Inc/ValiCode.aspx?'+Math.random()" /></td></tr>
<tr><td></td><td><asp:Button ID="EditBtn" runat="server" Text="保存修改" OnClick="EditBtn_Click" /></td></tr>
</table>
<uc1:Footer1 ID="Footer11" runat="server" />
</form>
</body>
</html>
