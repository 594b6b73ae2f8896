<%@ Control Language="C#" Inherits="Inc_Menu" %>
<table width="960" align="center"><tr><td>
<a href="/"<%= Mark("1") %>>首页</a> | <a href="/Platform/TaoBaoShopHao.aspx"<%= Mark("7") %>>店铺绑定</a> |
<a href="/User/"<%= Mark("8") %>>会员中心</a>
</td></tr>
<% if (MenuClassID == "8") { %><tr><td>
<a href="/User/">会员首页</a> | <a href="/User/ChongZhi.aspx">充值</a> | <a href="/User/TiXian.aspx">提现</a> |
<a href="/User/TiXian.aspx?k=list">提现记录</a> | <a href="/User/VIP.aspx">VIP</a> | <a href="/User/MyInfo.aspx">个人资料</a> |
<a href="/User/MyPass.aspx">密码管理</a> | <a href="/User/MySms.aspx">站内短信</a> | <a href="/User/MyBlackList.aspx">黑名单</a> |
<a href="/User/TuiGuan.aspx">推广</a> | <a href="/User/YanZhen.aspx">邮箱验证</a> | <a href="/User/MyJiaoYi.aspx">交易中心</a> |
<a href="/Platform/TaoBaoShopHao.aspx">店铺绑定</a>
</td></tr><% } %>
</table>
