<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Sys.DataBase.Lists" %>
<%=page%>
<%=action%>
<%=AutoTaskPlay%>
<form method="post">
<input name="page" />
<input name="action" />
<input type="submit" />
</form>
