<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Sys.Custom.Add" %>
<%=action%>
<form method="post">
<input name="action" />
<input name="Title" />
<select name="UserRoleID"><option value="0"></option><%=Rolestr%></select>
<input type="submit" />
</form>
