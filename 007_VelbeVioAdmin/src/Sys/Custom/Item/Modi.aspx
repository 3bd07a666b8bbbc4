<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Sys.Custom.Item.Modi" %>
<%=OrderID%>
<%=Title%>
<%=ParentName%>
<form method="post">
<input name="id" />
<input name="action" />
<input name="Title" value="<%: Title %>" />
<input name="OrderID" value="<%: OrderID %>" />
<input type="submit" />
</form>
