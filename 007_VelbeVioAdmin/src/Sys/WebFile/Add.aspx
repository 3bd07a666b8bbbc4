<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Sys.WebFile.Add" %>
<%=action%>
<form method="post">
<input name="action" />
<%=DirList%>
<input type="submit" />
</form>
