<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Content.Model.Modi_System" %>
<%=action%>
<%=filename%>
<%=modelID%>
<form method="post">
<input type="hidden" name="ID" value="<%: modelID %>" />
<input type="hidden" name="action" value="save" />
<input name="filename" value="<%: filename %>" />
<input type="submit" />
</form>
