<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Manager.Roles.Add" %>
<%=action%>
<form method="post">
<input type="hidden" name="action" value="save" />
<input name="roleName" />
<input name="roleDescription" />
<input type="submit" />
</form>
