<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Sys.UniversalFrom.Lists" %>
<%=page%>
<%=action%>
<%=type%>
<%=modelID%>
<form method="post">
<input name="action" />
<input name="page" />
<input name="modelID" />
<input type="submit" />
</form>
