<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Sys.Custom.Add" %>
<%=action%>
<form method="post">
<input name="action" />
<input name="Title" />
<input name="UserRoleID" />
<input type="submit" />
</form>
