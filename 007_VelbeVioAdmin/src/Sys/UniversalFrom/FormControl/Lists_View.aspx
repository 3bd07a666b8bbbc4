<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Sys.UniversalFrom.FormControl.Lists_View" %>
<%=ID%>
<%=modelID%>
<form method="post">
<input name="modelID" />
<input name="id" />
<input type="submit" />
</form>
