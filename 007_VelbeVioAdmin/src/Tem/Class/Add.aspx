<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Tem.Class.Add" %>
<%=action%>
<%=mdbid%>
<form method="post">
<input name="action" />
<input name="mdbid" />
<input name="Title" />
<input name="Path" />
<input type="submit" />
</form>
