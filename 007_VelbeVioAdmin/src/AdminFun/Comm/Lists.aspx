<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.AdminFun.Comm.Lists" %>
<%=page%>
<%=action%>
<%=OrderID%>
<%=Sql%>
<form method="post">
<input name="OrderID" />
<input name="page" />
<input name="action" />
<input type="submit" />
</form>
