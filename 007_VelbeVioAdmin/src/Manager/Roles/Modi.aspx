<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Manager.Roles.Modi" %>
<%=action%>
<%=roleName%>
<%=id%>
<%=roleDescription%>
<form method="post">
<input type="hidden" name="action" value="save" />
<input type="hidden" name="id" value="<%: id %>" />
<input name="roleName" value="<%: roleName %>" />
<input name="roleDescription" value="<%: roleDescription %>" />
<input type="submit" />
</form>
