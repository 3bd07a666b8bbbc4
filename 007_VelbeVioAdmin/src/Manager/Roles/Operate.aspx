<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Manager.Roles.Operate" %>
<%=roleid%>
<%=action%>
<form method="post">
<input name="id" />
<input name="action" />
<input name="chk_3" />
<input type="submit" />
</form>
