<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Main" %>
<%=userName%>
<%=groupName%>
<%=LastLoginTime%>
<%=LoginTimes%>
<%=LoginIp%>
