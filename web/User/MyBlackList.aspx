<%@ Page Language="C#" AutoEventWireup="true" CodeFile="MyBlackList.aspx.cs" Inherits="User_MyBlackList" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title><%= WebTitle %></title><%= WebKeyWords %><%= WebDescription %></head>
<body>
<form id="form1" runat="server">
<uc1:YanZen ID="YanZen1" runat="server" />
<uc1:Header1 ID="Header11" runat="server" />
<uc1:Menu ID="Menu1" runat="server" />
<table width="960" align="center">
<tr><td><asp:ImageButton ID="BlackAddViewBtn" runat="server" ImageUrl="/images/b_black_10.gif" AlternateText="添加黑名单" OnClick="BlackAddViewBtn_Click" />
<asp:ImageButton ID="BlackListViewBtn" runat="server" ImageUrl="/images/b_black_21.gif" AlternateText="我的黑名单" OnClick="BlackListViewBtn_Click" /></td></tr>
<tr><td>
<asp:Panel ID="AddBlackPanel" runat="server">
<table>
<tr><td>要屏蔽的会员ID：</td><td><asp:TextBox ID="BlackLoginIDText" runat="server" MaxLength="50" />
<asp:Label ID="Error1Label" runat="server" ForeColor="Red" /></td></tr>
<tr><td>屏蔽原因：</td><td><asp:TextBox ID="YuanYinText" runat="server" MaxLength="200" Width="300" /></td></tr>
<tr><td></td><td><asp:CheckBox ID="JieRenWuCheck" runat="server" Text="禁止他接我发布的任务" /></td></tr>
<tr><td>安全码：</td><td><asp:TextBox ID="AnQuanPassText" runat="server" TextMode="Password" MaxLength="20" />
<asp:Label ID="Error2Label" runat="server" ForeColor="Red" /></td></tr>
<tr><td></td><td><asp:Button ID="AddBtn" runat="server" Text="加入黑名单" OnClick="AddBtn_Click" />
<asp:Label ID="AddBlackLabel" runat="server" ForeColor="Green" Visible="false" /></td></tr>
</table>
</asp:Panel>
<asp:Panel ID="MyBlackPanel" runat="server" Visible="false">
<asp:GridView ID="MyBlackGridView" runat="server" AutoGenerateColumns="false" DataKeyNames="BlackID" OnRowDeleting="MyBlackGridView_RowDeleting"
 EmptyDataText="黑名单中暂无会员" Width="100%">
<Columns>
<asp:BoundField DataField="BlackLoginID" HeaderText="会员ID" />
<asp:BoundField DataField="YuanYin" HeaderText="原因" />
<asp:BoundField DataField="JieRenWu" HeaderText="禁止接任务(1是)" />
<asp:BoundField DataField="InDate" HeaderText="加入时间" />
<asp:CommandField ShowDeleteButton="true" DeleteText="删除" />
</Columns>
</asp:GridView>
</asp:Panel>
<asp:Panel ID="BlackTopPanel" runat="server" Visible="false" />
</td></tr>
</table>
<uc1:Footer1 ID="Footer11" runat="server" />
</form>
</body>
</html>
