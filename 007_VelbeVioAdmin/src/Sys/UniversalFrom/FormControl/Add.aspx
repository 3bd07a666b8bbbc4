<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Sys.UniversalFrom.FormControl.Add" %>
<%=action%>
<%=modelID%>
<form method="post">
<input name="modelID" />
<input name="action" />
<input type="submit" />
</form>
