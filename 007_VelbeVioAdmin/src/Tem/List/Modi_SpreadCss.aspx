<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Tem.List.Modi_SpreadCss" %>
<%=id%>
<%=action%>
<%=csscontent%>
<form method="post">
<input type="hidden" name="action" value="save" />
<input type="hidden" name="id" value="<%: id %>" />
<textarea name="csscontent"><%: csscontent %></textarea>
<input type="submit" />
</form>
