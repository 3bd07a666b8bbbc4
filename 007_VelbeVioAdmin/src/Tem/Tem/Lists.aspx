<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Tem.Tem.Lists" %>
<%=page%>
<%=action%>
<%=listid%>
<%=classid%>
<%=classname%>
<%=listname%>
<%=TableName%>
<form method="post">
<input name="id" />
<input name="page" />
<input name="action" />
<input type="submit" />
</form>
