<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.UserMess" %>
<%=DisplayRun%>
<%=groupName%>
<%=userName%>
