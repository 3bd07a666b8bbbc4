<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Manager.Roles.Modi" %>
<%=action%>
<%=roleName%>
<%=id%>
<%=roleDescription%>
<form method="post">
<input name="action" />
<input name="id" />
<input name="roleName" />
<input name="roleDescription" />
<input type="submit" />
</form>
