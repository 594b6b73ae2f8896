<%@ Page Language="C#" AutoEventWireup="true" Inherits="Admin_xx_userjiqi" %>
<%@ Register Src="~/Admin/YanZen.ascx" TagName="YanZen" TagPrefix="uc2" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>机器人会员</title></head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="ScriptManager1" runat="server" />
<uc2:YanZen ID="YanZen1" runat="server" />
<a href="/Admin/">管理首页</a>
<p>会员ID：<asp:TextBox ID="LoginIDText" runat="server" MaxLength="20" />
<asp:CheckBox ID="VIPCheck" runat="server" Text="VIP" />
<asp:Button ID="AddBtn" runat="server" Text="添加" OnClick="AddBtn_Click" />
机器人会员共 <asp:Label ID="CountLabel" runat="server" /> 个</p>
<asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" DataKeyNames="UserID">
<Columns>
<asp:TemplateField><ItemTemplate><asp:CheckBox ID="DelCheck" runat="server" /></ItemTemplate></asp:TemplateField>
<asp:BoundField DataField="UserID" HeaderText="编号" />
<asp:BoundField DataField="LoginID" HeaderText="会员ID" />
<asp:BoundField DataField="JiFen" HeaderText="积分" />
<asp:BoundField DataField="InDate" HeaderText="添加时间" />
</Columns>
</asp:GridView>
<asp:Label ID="NoDataLabel" runat="server" Text="暂无机器人会员" />
<p><asp:Button ID="PiDelBtn" runat="server" Text="删除选中" OnClick="PiDelBtn_Click" OnClientClick="return confirm('确定删除选中的会员?');" /></p>
<webdiyer:AspNetPager ID="AspNetPager1" runat="server" PageSize="20" OnPageChanging="AspNetPager1_PageChanging" />
</form>
</body>
</html>
