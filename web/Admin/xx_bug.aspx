<%@ Page Language="C#" AutoEventWireup="true" CodeFile="xx_bug.aspx.cs" Inherits="Admin_xx_bug" %>
<%@ Register Src="~/Admin/YanZen.ascx" TagName="YanZen" TagPrefix="uc2" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>xx_bug</title></head>
<body>
<form id="form1" runat="server">
<uc2:YanZen ID="YanZen1" runat="server" />
<a href="/Admin/">管理首页</a>
<p>xx_bug</p>
</form>
</body>
</html>
