<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Tem.List.Modiy_Html" %>
<%=action%>
<%=htmlcontent%>
<%=id%>
<form method="post">
<input name="action" />
<input name="id" value="<%: id %>" />
<input name="htmlcontent" />
<input type="submit" />
</form>
