<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebUser.User.Default" %>
<%=oneMenu%>
<%=twoMenu%>
