<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Tem.Mdb.Modi" %>
<%=action%>
<%=Title%>
<%=id%>
<%=issetup%>
<form method="post">
<input type="hidden" name="action" value="save" />
<input type="hidden" name="id" value="<%: id %>" />
<input name="Title" value="<%: Title %>" />
<input name="issetup" value="<%: issetup %>" />
<input type="submit" />
</form>
