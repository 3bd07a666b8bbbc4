<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Manager.MenuClass.Lists" %>
<%=Web.UI.Admin.Manager.MenuClass.ViewList()%>
<form method="post" action="Order.aspx">
<input name="OrderID_M" />
<input name="OrderID" />
<input type="submit" />
</form>
