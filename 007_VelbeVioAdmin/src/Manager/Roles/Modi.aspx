<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Manager.Roles.Modi" %>
<%=action%>
<%=roleName%>
<%=id%>
<%=roleDescription%>
<form method="post">
<input name="action" />
<input name="id" value="<%: id %>" />
<input name="roleName" value="<%: roleName %>" />
<input name="roleDescription" value="<%: roleDescription %>" />
<input type="submit" />
</form>
