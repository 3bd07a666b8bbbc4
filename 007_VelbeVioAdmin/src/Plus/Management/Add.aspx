<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Plus.Management.Add" %>
<%=action%>
<%=IsType%>
<form method="post">
<input name="action" />
<input name="PlusFile" />
<input type="submit" />
</form>
