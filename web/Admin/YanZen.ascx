<%@ Control Language="C#" Inherits="Admin_YanZen" %>
