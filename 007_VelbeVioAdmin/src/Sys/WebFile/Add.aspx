<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Sys.WebFile.Add" %>
<%=action%>
<%=DirList%>
<form method="post">
<input name="action" />
<input name="DirList" />
<input type="submit" />
</form>
