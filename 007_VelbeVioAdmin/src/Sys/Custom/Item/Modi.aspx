<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Sys.Custom.Item.Modi" %>
<%=OrderID%>
<%=Title%>
<%=ParentName%>
<form method="post">
<input type="hidden" name="id" value="<%: Base.Fun.Fetch.getpost("id") %>" />
<input type="hidden" name="action" value="save" />
<input name="Title" value="<%: Title %>" />
<input name="OrderID" value="<%: OrderID %>" />
<input type="submit" />
</form>
