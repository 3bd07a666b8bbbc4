<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Tem.StyleModule.Lists" %>
<%=page%>
<%=action%>
<%=MdbId%>
<%=TableName%>
<form method="post">
<input name="page" />
<input name="action" />
<input name="MdbId" />
<input type="submit" />
</form>
