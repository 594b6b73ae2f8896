<%@ Control Language="C#" Inherits="Inc_Header1" %>
<table width="960" align="center"><tr>
<td><a href="/"><img src="<%= XmlClass.GetSystemSet("WebLogoFileName") %>" alt="<%= XmlClass.GetSystemSet("WebTitle") %>" /></a></td>
<td align="right"><a href="/">首页</a> | <a href="/Help/Default.html">帮助中心</a> | <a href="/User/">会员中心</a> |
<% if (LoginID == "") { %><a href="/User/Login.aspx">登录</a> | <a href="/User/Registration.aspx">注册</a><% } else { %>您好，<%= LoginID %><% } %>
</td></tr></table>
