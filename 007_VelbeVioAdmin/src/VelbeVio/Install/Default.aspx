<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Install.Default" %>
<%=SetupVelbeVio%>
