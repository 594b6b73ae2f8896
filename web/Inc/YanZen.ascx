<%@ Control Language="C#" Inherits="Inc_YanZen" %>
