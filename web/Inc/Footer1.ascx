<%@ Control Language="C#" Inherits="Inc_Footer1" %>
<div style="text-align:center"><%= FooterText %><br />当前在线：<%= Application["CurrentUsrs"] %> 人</div>
