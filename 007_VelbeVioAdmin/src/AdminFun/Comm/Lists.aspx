<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.AdminFun.Comm.Lists" %>
<%=page%>
<%=action%>
<%=OrderID%>
<%=Sql%>
<%=new Web.UI.Admin.Manager.FastBar().ShowPageLists()%>
<form method="post">
<input name="OrderID" />
<input name="page" />
<input name="action" />
<input type="submit" />
</form>
