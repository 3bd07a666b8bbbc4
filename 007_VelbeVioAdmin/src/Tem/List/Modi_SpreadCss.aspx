<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Tem.List.Modi_SpreadCss" %>
<%=id%>
<%=action%>
<%=csscontent%>
<form method="post">
<input name="action" />
<input name="id" value="<%: id %>" />
<input name="csscontent" value="<%: csscontent %>" />
<input type="submit" />
</form>
