<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebUser.User.MyInfo" %>
<%=EmailStr%>
<%=UserTypeString%>
