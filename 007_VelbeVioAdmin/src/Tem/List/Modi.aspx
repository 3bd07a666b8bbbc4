<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Tem.List.Modi" %>
<%=action%>
<%=Title%>
<%=id%>
<%=classid%>
<%=listid%>
<%=listClassId%>
<%=filename%>
<%=mdbid%>
<form method="post">
<input type="hidden" name="action" value="save" />
<input type="hidden" name="id" value="<%: id %>" />
<input name="Title" value="<%: Title %>" />
<input name="ListID" value="<%: listid %>" />
<input name="FileName" value="<%: filename %>" />
<input type="submit" />
</form>
