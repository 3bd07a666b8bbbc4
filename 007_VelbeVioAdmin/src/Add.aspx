<%@ Page Language="C#" AutoEventWireup="true" Inherits="Admin_System_Task_Add" %>
<%=timecontent%>
<form method="post">
<input name="action" />
<input name="rwList" />
<input name="AutoTime" />
<input type="submit" />
</form>
