<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Sys.WorkFlow.Lists" %>
<%=action%>
<%=page%>
<%=new Web.UI.Admin.System.Workflow().View()%>
<form method="post">
<input name="action" />
<input name="page" />
<input type="submit" />
</form>
