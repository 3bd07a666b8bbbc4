<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Sys.Custom.Modi" %>
<%=action%>
<%=Title%>
<%=UserRoleID%>
<form method="post">
<input name="id" />
<input name="action" />
<input name="Title" />
<input name="UserRoleID" />
<input type="submit" />
</form>
