<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Content.Model.Modi_System" %>
<%=action%>
<%=filename%>
<%=modelID%>
<form method="post">
<input name="action" />
<input name="filename" value="<%: filename %>" />
<input type="submit" />
</form>
