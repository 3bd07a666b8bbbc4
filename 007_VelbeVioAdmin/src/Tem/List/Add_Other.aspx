<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Tem.List.Add_Other" %>
<%=action%>
<%=Title%>
<%=Path%>
<%=id%>
<form method="post">
<input name="action" />
<input name="id" />
<input name="Title" />
<input name="Path" />
<input type="submit" />
</form>
