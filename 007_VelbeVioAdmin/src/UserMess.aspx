<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.UserMess" %>
<%=createCate%>
<%=DisplayRun%>
<%=groupName%>
<%=userName%>
