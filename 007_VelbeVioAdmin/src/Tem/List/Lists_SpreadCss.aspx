<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Tem.List.Lists_SpreadCss" %>
<%=id%>
<%=cssname%>
<%=csscontent%>
<form method="post">
<input name="cssname" />
<input name="id" />
<input type="submit" />
</form>
