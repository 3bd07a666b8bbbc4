<%@ Page Language="C#" AutoEventWireup="true" Inherits="Admin_System_Files_Modi_AutoTask" %>
<%=action%>
<%=timecontent%>
<form method="post">
<input name="action" />
<input name="AutoTime" />
<input type="submit" />
</form>
