<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Tem.List.Modi_Css" %>
<%=action%>
<%=csscontent%>
<%=id%>
<form method="post">
<input type="hidden" name="action" value="save" />
<input name="winview" />
<input type="hidden" name="id" value="<%: id %>" />
<textarea name="csscontent"><%: csscontent %></textarea>
<input type="submit" />
</form>
