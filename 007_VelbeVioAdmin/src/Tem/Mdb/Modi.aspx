<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Tem.Mdb.Modi" %>
<%=action%>
<%=Title%>
<%=id%>
<%=issetup%>
<form method="post">
<input name="action" />
<input name="id" />
<input name="Title" />
<input name="issetup" />
<input type="submit" />
</form>
