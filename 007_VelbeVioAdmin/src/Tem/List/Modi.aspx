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
<input name="action" />
<input name="id" value="<%: id %>" />
<input name="Title" value="<%: Title %>" />
<input name="ListID" />
<input name="FileName" />
<input type="submit" />
</form>
