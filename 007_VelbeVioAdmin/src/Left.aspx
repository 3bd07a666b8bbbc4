<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Left" %>
<%=id%>
<form method="post">
<input name="id" />
<input type="submit" />
</form>
