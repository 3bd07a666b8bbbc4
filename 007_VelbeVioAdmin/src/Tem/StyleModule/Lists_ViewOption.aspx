<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Tem.StyleModule.Lists_ViewOption" %>
<%=id%>
<%=action%>
<%=MdbId%>
<form method="post">
<input name="id" />
<input name="action" />
<input type="submit" />
</form>
