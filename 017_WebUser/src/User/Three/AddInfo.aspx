<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebUser.User.Three.AddInfo" %>
<%=IsActive%>
<%=IsActiveReturn%>
<%=UserTypeString%>
