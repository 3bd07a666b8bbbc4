<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Manager.Roles.Lists" %>
<%=page%>
<%=action%>
<%=RoleName%>
<form method="post">
<input name="page" />
<input name="action" />
<input name="RoleName" />
<input type="submit" />
</form>
