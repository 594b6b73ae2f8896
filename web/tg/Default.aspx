<%@ Page Language="C#" %>
<% Response.Redirect("/User/Registration.aspx?n=" + Server.UrlEncode(Request["n"])); %>
