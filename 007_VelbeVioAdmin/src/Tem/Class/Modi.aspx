<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Tem.Class.Modi" %>
<%=action%>
<%=Title%>
<%=id%>
<%=mdbid%>
<form method="post">
<input name="action" />
<input name="id" />
<input name="mdbid" />
<input name="Title" />
<input type="submit" />
</form>
