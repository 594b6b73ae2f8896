<%@ Page Language="C#" AutoEventWireup="true" Inherits="User_Registration" %>
<script runat="server">
    // 推广链接 /tg/?n=ID 转到这里，推荐人ID预先填好
    protected override void OnLoadComplete(EventArgs e)
    {
        base.OnLoadComplete(e);
        if (!IsPostBack && Request["n"] != null) TuiJianText.Text = Request["n"];
    }
</script>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title><%= WebTitle %></title><%= WebKeyWords %><%= WebDescription %></head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="ScriptManager1" runat="server" />
<uc1:Header1 ID="Header11" runat="server" />
<uc1:Menu ID="Menu1" runat="server" />
<asp:Label ID="EnabledRegLabel" runat="server" Text="网站暂停注册！" />
<asp:Label ID="RegOkLabel" runat="server" />
<asp:LinkButton ID="RepeatSendLink" runat="server" OnClick="RepeatSendLink_Click">重新发送验证邮件</asp:LinkButton>
<asp:Panel ID="RegFormPanel" runat="server">
<table width="600" align="center">
<tr><td colspan="2"><b>注册 <%= WebName %> 会员</b></td></tr>
<tr><td>会员ID：</td><td><asp:TextBox ID="LoginIDText" runat="server" MaxLength="20" /> 6-20位英文或数字
<asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="LoginIDText" ErrorMessage="*" /></td></tr>
<tr><td>密码：</td><td><asp:TextBox ID="Pass1Text" runat="server" TextMode="Password" MaxLength="20" /> 6位以上
<asp:RequiredFieldValidator ID="RequiredFieldValidator3" runat="server" ControlToValidate="Pass1Text" ErrorMessage="*" /></td></tr>
<tr><td>确认密码：</td><td><asp:TextBox ID="Pass2Text" runat="server" TextMode="Password" MaxLength="20" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator4" runat="server" ControlToValidate="Pass2Text" ErrorMessage="*" /></td></tr>
<tr><td>安全码：</td><td><asp:TextBox ID="AnQuanText" runat="server" TextMode="Password" MaxLength="20" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator5" runat="server" ControlToValidate="AnQuanText" ErrorMessage="*" /></td></tr>
<tr><td>姓名：</td><td><asp:TextBox ID="NameText" runat="server" MaxLength="20" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator6" runat="server" ControlToValidate="NameText" ErrorMessage="*" /></td></tr>
<tr><td>性别：</td><td><asp:RadioButtonList ID="XinBieList" runat="server" RepeatDirection="Horizontal">
<asp:ListItem Selected="True">男士</asp:ListItem><asp:ListItem>女士</asp:ListItem></asp:RadioButtonList></td></tr>
<tr><td>QQ：</td><td><asp:TextBox ID="QQText" runat="server" MaxLength="15" />
<cc1:FilteredTextBoxExtender ID="QQText_FilteredTextBoxExtender" runat="server" TargetControlID="QQText" FilterType="Numbers" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator7" runat="server" ControlToValidate="QQText" ErrorMessage="*" /></td></tr>
<tr><td>E-mail：</td><td><asp:TextBox ID="EmailText" runat="server" MaxLength="50" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="EmailText" ErrorMessage="*" />
<asp:RegularExpressionValidator ID="RegularExpressionValidator1" runat="server" ControlToValidate="EmailText" ErrorMessage="邮件格式不正确"
 ValidationExpression="\w+([-+.']\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*" /></td></tr>
<tr><td>手机：</td><td><asp:TextBox ID="MobileText" runat="server" MaxLength="15" />
<cc1:FilteredTextBoxExtender ID="MobileText_FilteredTextBoxExtender" runat="server" TargetControlID="MobileText" FilterType="Numbers" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator8" runat="server" ControlToValidate="MobileText" ErrorMessage="*" /></td></tr>
<tr><td>推荐人ID：</td><td><asp:TextBox ID="TuiJianText" runat="server" MaxLength="20" /> 可不填</td></tr>
<tr><td>验证码：</td><td><asp:TextBox ID="CodeText" runat="server" MaxLength="4" Width="50" />
<asp:Image ID="Image1" runat="server" ImageUrl="~/Inc/ValiCode.aspx" AlternateText="验证码" onclick="this.src='/Inc/ValiCode.aspx?'+Math.random()" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator9" runat="server" ControlToValidate="CodeText" ErrorMessage="*" /></td></tr>
<tr><td>注册协议：</td><td><div style="height:120px;overflow:auto;border:1px solid #ccc"><asp:Label ID="XieYiLabel" runat="server" /></div></td></tr>
<tr><td></td><td><asp:Button ID="Button1" runat="server" Text="同意协议并注册" OnClick="Button1_Click" /></td></tr>
</table>
</asp:Panel>
<uc1:Footer1 ID="Footer11" runat="server" />
</form>
</body>
</html>
