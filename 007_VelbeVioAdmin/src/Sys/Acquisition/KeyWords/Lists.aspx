<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Sys.Acquisition.KeyWords.Lists" %>
<%=action%>
<form method="post">
<input name="action" />
<input type="submit" />
</form>
