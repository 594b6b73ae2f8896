<%@ Page Language="C#" AutoEventWireup="true" CodeFile="MySms.aspx.cs" Inherits="User_MySms" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title><%= WebTitle %></title><%= WebKeyWords %><%= WebDescription %></head>
<body>
<form id="form1" runat="server">
<uc1:YanZen ID="YanZen1" runat="server" />
<uc1:Header1 ID="Header11" runat="server" />
<uc1:Menu ID="Menu1" runat="server" />
<table width="960" align="center">
<tr><td><asp:ImageButton ID="SmsShouBtn" runat="server" AlternateText="收件箱" OnClick="SmsShouBtn_Click" />
<asp:ImageButton ID="SmsFaBtn" runat="server" AlternateText="发件箱" OnClick="SmsFaBtn_Click" />
<asp:Button ID="FaBtn" runat="server" Text="写短信" OnClick="FaBtn_Click" /></td></tr>
<tr><td><asp:Panel ID="FaSmsPanel" runat="server">
<table>
<tr><td>收信人ID：</td><td><asp:TextBox ID="ToLoginIDText" runat="server" MaxLength="50" /></td></tr>
<tr><td>内容：</td><td><asp:TextBox ID="SmsText" runat="server" TextMode="MultiLine" Rows="5" Columns="60" /></td></tr>
<tr><td></td><td><asp:Button ID="GoBtn" runat="server" Text="发送" OnClick="GoBtn_Click" />
<asp:Button ID="CancelBtn" runat="server" Text="取消" OnClick="CancelBtn_Click" /></td></tr>
</table>
</asp:Panel>
<asp:Label ID="GoErrorLabel" runat="server" ForeColor="Red" /></td></tr>
<tr><td>
<asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" DataKeyNames="SmsID" OnRowDeleting="GridView1_RowDeleting" Width="100%">
<Columns>
<asp:BoundField DataField="LoginID" HeaderText="发信人" />
<asp:BoundField DataField="SmsInfo" HeaderText="内容" HtmlEncode="false" />
<asp:BoundField DataField="InDate" HeaderText="时间" />
<asp:CommandField ShowDeleteButton="true" DeleteText="标为已读" />
</Columns>
</asp:GridView>
<asp:GridView ID="GridView2" runat="server" AutoGenerateColumns="false" Width="100%">
<Columns>
<asp:BoundField DataField="ToLoginID" HeaderText="收信人" />
<asp:BoundField DataField="SmsInfo" HeaderText="内容" HtmlEncode="false" />
<asp:BoundField DataField="InDate" HeaderText="时间" />
</Columns>
</asp:GridView>
<asp:Label ID="NoSmsLabel" runat="server" />
</td></tr>
</table>
<uc1:Footer1 ID="Footer11" runat="server" />
</form>
</body>
</html>
