<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Tem.List.Modi_shape" %>
<%=id%>
<%=Html%>
<%=action%>
<form method="post">
<input name="id" value="<%: id %>" />
<input name="action" />
<input name="winview" />
<input name="html" />
<input type="submit" />
</form>
