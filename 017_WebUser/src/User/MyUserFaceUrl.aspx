<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebUser.User.MyUserFaceUrl" %>
<%=Large%>
<%=Middle%>
<%=Small%>
