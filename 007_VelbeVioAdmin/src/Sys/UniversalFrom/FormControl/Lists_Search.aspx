<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Sys.UniversalFrom.FormControl.Lists_Search" %>
<%=SearchStrAll%>
<%=ModelID%>
<form method="post">
<input name="modelID" />
<input type="submit" />
</form>
