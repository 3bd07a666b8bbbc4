<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Sys.Custom.Modi" %>
<%=action%>
<%=Title%>
<%=UserRoleID%>
<form method="post">
<input name="id" />
<input name="action" />
<input name="Title" value="<%: Title %>" />
<select name="UserRoleID"><option value="0"></option><%=Rolestr%></select>
<input type="submit" />
</form>
