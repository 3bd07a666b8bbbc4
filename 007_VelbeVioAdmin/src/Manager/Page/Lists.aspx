<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Manager.Page.Lists" %>
<%=page%>
<%=action%>
<%=new Web.UI.Admin.Manager.Page().View()%>
<form method="post">
<input name="action" />
<input name="page" />
<input type="submit" />
</form>
