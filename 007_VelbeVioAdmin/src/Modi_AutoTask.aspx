<%@ Page Language="C#" AutoEventWireup="true" Inherits="Admin_System_Files_Modi_AutoTask" %>
<%=action%>
<%=timecontent%>
<form method="post">
<input type="hidden" name="action" value="save" />
<input name="AutoTime" value="<%: timecontent %>" />
<input type="submit" />
</form>
