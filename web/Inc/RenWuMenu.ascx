<%@ Control Language="C#" Inherits="Inc_RenWuMenu" %>
<div><a href="/User/">会员中心</a><br /><a href="/Platform/TaoBaoShopHao.aspx">店铺绑定</a><br /><a href="/Help/Default.html">帮助中心</a></div>
