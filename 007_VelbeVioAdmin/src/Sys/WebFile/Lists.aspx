<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Sys.WebFile.Lists" %>
<%=AutoTaskPlay%>
<table><%=Web.UI.Admin.NoTable.WebFile.WebBakList(IsDel, IsModi, IsOperate)%></table>
