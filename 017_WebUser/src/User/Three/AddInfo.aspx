<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebUser.User.Three.AddInfo" %>
<%=UserTypeStr%>
<%=IsActive%>
<%=IsActiveReturn%>
<%=UserTypeString%>
