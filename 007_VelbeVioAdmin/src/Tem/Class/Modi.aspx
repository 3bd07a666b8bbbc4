<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Tem.Class.Modi" %>
<%=action%>
<%=Title%>
<%=id%>
<%=mdbid%>
<form method="post">
<input type="hidden" name="action" value="save" />
<input type="hidden" name="id" value="<%: id %>" />
<input name="mdbid" value="<%: mdbid %>" />
<input name="Title" value="<%: Title %>" />
<input type="submit" />
</form>
