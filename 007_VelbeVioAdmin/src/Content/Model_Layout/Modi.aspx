<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Content.Model_Layout.Modi" %>
<%=action%>
<%=layoutid%>
<form method="post">
<input name="action" />
<input name="layoutid" value="<%: layoutid %>" />
<input name="view" />
<input type="submit" />
</form>
