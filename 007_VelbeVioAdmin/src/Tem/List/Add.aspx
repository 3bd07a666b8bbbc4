<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Tem.List.Add" %>
<%=action%>
<%=classid%>
<%=classname%>
<%=mdbid%>
<form method="post">
<input name="action" />
<input name="classid" />
<input name="Title" />
<input name="Path" />
<input name="Listid" />
<input name="FileName" />
<input type="submit" />
</form>
