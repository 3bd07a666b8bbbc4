<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Sys.Task.Lists" %>
<%=page%>
<%=action%>
<%=ClassName%>
<%=isAutoTask%>
<%=Web.UI.Admin.System.AutoTask.View(int.Parse(page))%>
<form method="post">
<input name="action" />
<input name="ClassName" />
<input name="page" />
<input type="submit" />
</form>
