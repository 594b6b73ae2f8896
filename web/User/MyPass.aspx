<%@ Page Language="C#" AutoEventWireup="true" CodeFile="MyPass.aspx.cs" Inherits="User_MyPass" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title><%= WebTitle %></title><%= WebKeyWords %><%= WebDescription %></head>
<body>
<form id="form1" runat="server">
<uc1:YanZen ID="YanZen1" runat="server" />
<uc1:Header1 ID="Header11" runat="server" />
<uc1:Menu ID="Menu1" runat="server" />
<table width="600" align="center">
<tr><td colspan="2">
<asp:ImageButton ID="View1Btn" runat="server" ImageUrl="~/Images/b_pass_10.gif" AlternateText="登录密码" OnClick="View1Btn_Click" />
<asp:ImageButton ID="View2Btn" runat="server" ImageUrl="~/Images/b_pass_21.gif" AlternateText="安全码" OnClick="View2Btn_Click" />
<asp:ImageButton ID="View3Btn" runat="server" ImageUrl="~/Images/b_pass_31.gif" AlternateText="找回安全码" OnClick="View3Btn_Click" />
<asp:ImageButton ID="View4Btn" runat="server" ImageUrl="~/Images/b_pass_41.gif" AlternateText="密码保护" OnClick="View4Btn_Click" />
</td></tr>
</table>
<asp:Panel ID="Panel1" runat="server">
<table width="600" align="center">
<tr><td>原密码：</td><td><asp:TextBox ID="OldPassText" runat="server" TextMode="Password" MaxLength="20" /></td></tr>
<tr><td>新密码：</td><td><asp:TextBox ID="NewPass1Text" runat="server" TextMode="Password" MaxLength="20" /> 6-20位</td></tr>
<tr><td>确认新密码：</td><td><asp:TextBox ID="NewPass2Text" runat="server" TextMode="Password" MaxLength="20" /></td></tr>
<tr><td></td><td><asp:Button ID="EditPassBtn" runat="server" Text="修改密码" OnClick="EditPassBtn_Click" />
<asp:Label ID="ErrPassLabel" runat="server" ForeColor="Red" /></td></tr>
</table>
</asp:Panel>
<asp:Panel ID="Panel2" runat="server">
<table width="600" align="center">
<tr><td>原安全码：</td><td><asp:TextBox ID="OldJiaoYiText" runat="server" TextMode="Password" MaxLength="20" /></td></tr>
<tr><td>新安全码：</td><td><asp:TextBox ID="NewJiaoYi1Text" runat="server" TextMode="Password" MaxLength="20" /> 6-20位</td></tr>
<tr><td>确认新安全码：</td><td><asp:TextBox ID="NewJiaoYi2Text" runat="server" TextMode="Password" MaxLength="20" /></td></tr>
<tr><td></td><td><asp:Button ID="EditJiaoYiBtn" runat="server" Text="修改安全码" OnClick="EditJiaoYiBtn_Click" />
<asp:Label ID="ErrJiaoYiLabel" runat="server" ForeColor="Red" /></td></tr>
</table>
</asp:Panel>
<asp:Panel ID="Panel3" runat="server">
<table width="600" align="center">
<tr><td>注册邮箱：</td><td><asp:TextBox ID="UserMailText" runat="server" MaxLength="50" /> 重置安全码的链接将发到此邮箱</td></tr>
<tr><td></td><td><asp:Button ID="FaMailBtn" runat="server" Text="发送邮件" OnClick="FaMailBtn_Click" />
<asp:Label ID="ErrMailLabel" runat="server" ForeColor="Red" /></td></tr>
</table>
</asp:Panel>
<asp:Panel ID="Panel4" runat="server">
<table width="600" align="center">
<tr><td>密保问题：</td><td><asp:DropDownList ID="WenTiList" runat="server">
<asp:ListItem>我的出生地是？</asp:ListItem><asp:ListItem>我母亲的名字是？</asp:ListItem><asp:ListItem>我的小学校名是？</asp:ListItem>
<asp:ListItem>我最喜欢的电影是？</asp:ListItem><asp:ListItem>我的宠物名字是？</asp:ListItem></asp:DropDownList></td></tr>
<tr><td>答案：</td><td><asp:TextBox ID="DaAnText" runat="server" MaxLength="50" /></td></tr>
<tr><td>安全码：</td><td><asp:TextBox ID="AnQuanText" runat="server" TextMode="Password" MaxLength="20" /></td></tr>
<tr><td></td><td><asp:Button ID="EditDaAnBtn" runat="server" Text="保存" OnClick="EditDaAnBtn_Click" />
<asp:Label ID="ErrDaAnLabel" runat="server" ForeColor="Red" /></td></tr>
</table>
</asp:Panel>
<uc1:Footer1 ID="Footer11" runat="server" />
</form>
</body>
</html>
