<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Sys.Custom.Lists" %>
<%=page%>
<%=action%>
<form method="post">
<input name="action" />
<input name="page" />
<input type="submit" />
</form>
