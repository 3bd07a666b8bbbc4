<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Manager.Roles.Lists" %>
<%=page%>
<%=action%>
<%=RoleName%>
<%=new Web.UI.Admin.Manager.Roles().ViewList(RoleName)%>
<form method="post">
<input name="page" />
<input name="action" />
<input name="RoleName" />
<input type="submit" />
</form>
