<%@ Page Language="C#" AutoEventWireup="true" Inherits="Admin_System_Task_Lists_View" %>
<%=page%>
<%=action%>
<%=AtId%>
<%=Web.UI.Admin.System.AutoTak_Log.View(int.Parse(page), AtId)%>
<form method="post">
<input name="action" />
<input name="Id" />
<input name="page" />
<input type="submit" />
</form>
