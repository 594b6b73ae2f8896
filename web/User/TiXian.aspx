<%@ Page Language="C#" AutoEventWireup="true" Inherits="User_TiXian" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title><%= WebTitle %></title><%= WebKeyWords %><%= WebDescription %></head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="ScriptManager1" runat="server" />
<uc1:YanZen ID="YanZen1" runat="server" />
<uc1:Header1 ID="Header11" runat="server" />
<uc1:Menu ID="Menu1" runat="server" />
<table width="960" align="center">
<tr><td><b>提现申请</b> 账户余额：<asp:Label ID="MyMoneyLabel" runat="server" /> 元
<a href="/User/TiXian.aspx">申请提现</a> | <a href="/User/TiXian.aspx?k=list">提现记录</a></td></tr>
<tr><td>
<asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate>
<asp:Panel ID="TiXianPanel" runat="server">
<table>
<tr><td>提现方式：</td><td><asp:RadioButtonList ID="TiXianKindList" runat="server" RepeatDirection="Horizontal" AutoPostBack="true"
 OnSelectedIndexChanged="TiXianKindList_SelectedIndexChanged">
<asp:ListItem Value="alipay" Selected="True">支付宝</asp:ListItem><asp:ListItem Value="tenpay">财付通</asp:ListItem><asp:ListItem Value="bank">银行</asp:ListItem>
</asp:RadioButtonList>
<asp:DropDownList ID="BankList" runat="server">
<asp:ListItem Value="">请选择银行</asp:ListItem><asp:ListItem>中国工商银行</asp:ListItem><asp:ListItem>中国建设银行</asp:ListItem>
<asp:ListItem>中国农业银行</asp:ListItem><asp:ListItem>中国银行</asp:ListItem><asp:ListItem>招商银行</asp:ListItem>
</asp:DropDownList>
<asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="BankList" ErrorMessage="请选择银行" /></td></tr>
<tr><td><asp:Label ID="TiXianKindNameLabel" runat="server" /></td><td><asp:TextBox ID="ZanHaoText" runat="server" MaxLength="50" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="ZanHaoText" ErrorMessage="*" /></td></tr>
<tr><td>账户姓名：</td><td><asp:TextBox ID="ZanHaoNameText" runat="server" MaxLength="20" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator5" runat="server" ControlToValidate="ZanHaoNameText" ErrorMessage="*" /></td></tr>
<tr><td>提现金额：</td><td><asp:TextBox ID="TiMoneyText" runat="server" MaxLength="10" /> 元
<cc1:FilteredTextBoxExtender ID="TiMoneyText_FilteredTextBoxExtender" runat="server" TargetControlID="TiMoneyText" FilterType="Custom, Numbers" ValidChars="." />
<asp:RequiredFieldValidator ID="RequiredFieldValidator3" runat="server" ControlToValidate="TiMoneyText" ErrorMessage="*" /></td></tr>
<tr><td>安全码：</td><td><asp:TextBox ID="AnQuanPassText" runat="server" TextMode="Password" MaxLength="20" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator4" runat="server" ControlToValidate="AnQuanPassText" ErrorMessage="*" /></td></tr>
<tr><td></td><td><asp:Button ID="TiBtn" runat="server" Text="申请提现" OnClick="TiBtn_Click" />
<asp:Label ID="Label1" runat="server" ForeColor="Red" /></td></tr>
</table>
</asp:Panel>
<asp:Label ID="TiXianOkLabel" runat="server" Text="提现申请已提交，请等待处理！" />
</ContentTemplate></asp:UpdatePanel>
<asp:GridView ID="TiXianGridView" runat="server" AutoGenerateColumns="false" Visible="false" EmptyDataText="暂无提现记录" Width="100%">
<Columns>
<asp:BoundField DataField="TiXianCode" HeaderText="编号" />
<asp:BoundField DataField="TiXianZanHao" HeaderText="提现账号" />
<asp:BoundField DataField="TiXianMoney" HeaderText="金额" />
<asp:BoundField DataField="InDate" HeaderText="申请时间" />
<asp:BoundField DataField="StateText" HeaderText="状态" HtmlEncode="false" />
</Columns>
</asp:GridView>
</td></tr>
</table>
<uc1:Footer1 ID="Footer11" runat="server" />
</form>
</body>
</html>
