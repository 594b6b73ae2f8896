<%@ Control Language="C#" Inherits="Inc_Ads1" %>
<a href="<%= XmlClass.GetSystemSet("WebBannerLink") %>"><img src="<%= XmlClass.GetSystemSet("WebBannerFileName") %>" alt="banner" /></a>
