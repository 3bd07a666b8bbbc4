<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Manager.Users.Lists" %>
<%=page%>
<%=action%>
<%=UserName%>
<form method="post">
<input name="page" />
<input name="action" />
<input name="UserName" />
<input type="submit" />
</form>
