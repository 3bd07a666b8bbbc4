<%@ Control Language="C#" AutoEventWireup="true" Inherits="WebUser.User.BottomControl" %>
<%=CopyRight%>
