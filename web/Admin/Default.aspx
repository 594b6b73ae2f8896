<%@ Page Language="C#" %>
<%@ Register Src="~/Admin/YanZen.ascx" TagName="YanZen" TagPrefix="uc2" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>管理首页</title></head>
<body>
<form id="form1" runat="server">
<uc2:YanZen ID="YanZen1" runat="server" />
<h3>管理首页（<%= Session["Admin"] %>）</h3>
<ul>
<li><a href="xx_userlist.aspx">会员列表</a></li>
<li><a href="xx_userjiqi.aspx">机器人会员</a></li>
<li><a href="xx_userchong.aspx">充值管理</a></li>
<li><a href="xx_usertixian.aspx">提现管理</a></li>
<li><a href="xx_helplist.aspx">帮助文章</a> | <a href="xx_helpadd.aspx">添加文章</a> | <a href="xx_helpkind.aspx">帮助分类</a></li>
<li><a href="xx_systemset.aspx">系统设置</a> | <a href="xx_agreement.aspx">注册协议</a> | <a href="xx_footer.aspx">页脚</a></li>
<li><a href="xx_admin.aspx">管理员</a> | <a href="select.aspx">SQL 查询</a> | <a href="xx_bug.aspx">xx_bug</a></li>
</ul>
</form>
</body>
</html>
