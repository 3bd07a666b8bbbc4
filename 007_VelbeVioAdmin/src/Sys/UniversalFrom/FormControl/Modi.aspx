<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Sys.UniversalFrom.FormControl.Modi" %>
<%=action%>
<%=ID%>
<%=modelID%>
<form method="post">
<input name="modelID" value="<%: modelID %>" />
<input name="id" />
<input name="action" />
<input type="submit" />
</form>
