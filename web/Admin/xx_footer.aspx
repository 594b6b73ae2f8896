<%@ Page Language="C#" AutoEventWireup="true" CodeFile="xx_footer.aspx.cs" Inherits="Admin_xx_footer" ValidateRequest="false" %>
<%@ Register Src="~/Admin/YanZen.ascx" TagName="YanZen" TagPrefix="uc2" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>底部信息</title></head>
<body>
<form id="form1" runat="server">
<uc2:YanZen ID="YanZen1" runat="server" />
<a href="/Admin/">管理首页</a>
<p><textarea id="Editor1" runat="server" rows="12" cols="100"></textarea></p>
<p><asp:Button ID="EditBtn" runat="server" Text="保存" OnClick="EditBtn_Click" />
<asp:Label ID="ErrorLabel" runat="server" ForeColor="Red" /></p>
</form>
</body>
</html>
