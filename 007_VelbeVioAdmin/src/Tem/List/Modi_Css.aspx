<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Tem.List.Modi_Css" %>
<%=action%>
<%=csscontent%>
<%=id%>
<form method="post">
<input name="action" />
<input name="winview" />
<input name="id" value="<%: id %>" />
<input name="csscontent" value="<%: csscontent %>" />
<input type="submit" />
</form>
