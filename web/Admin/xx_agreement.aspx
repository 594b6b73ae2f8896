<%@ Page Language="C#" AutoEventWireup="true" CodeFile="xx_agreement.aspx.cs" Inherits="Admin_xx_agreement" ValidateRequest="false" %>
<%@ Register Src="~/Admin/YanZen.ascx" TagName="YanZen" TagPrefix="uc2" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>注册协议</title></head>
<body>
<form id="form1" runat="server">
<uc2:YanZen ID="YanZen1" runat="server" />
<a href="/Admin/">管理首页</a>
<p>查找：<asp:TextBox ID="OldText" runat="server" /> 替换为：<asp:TextBox ID="NewText" runat="server" />
<asp:Button ID="Button1" runat="server" Text="替换" OnClick="Button1_Click" /></p>
<p><textarea id="Editor1" runat="server" rows="20" cols="100"></textarea></p>
<p><asp:Button ID="EditBtn" runat="server" Text="保存协议" OnClick="EditBtn_Click" />
<asp:Label ID="ErrorLabel" runat="server" ForeColor="Red" /></p>
</form>
</body>
</html>
