<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Install.Default" %>
<%=SetupVelbeVio%>
<a href="Setup1.aspx">Setup1.aspx</a>
