<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Content.Model_Sort.Lists" %>
<%=action%>
<%=modelID%>
<%=modelName%>
<form method="post">
<input name="modelID" />
<input name="action" />
<input type="submit" />
</form>
