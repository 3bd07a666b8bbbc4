<%@ Page Language="C#" AutoEventWireup="true" Inherits="Admin_System_Task_Add" %>
<%=timecontent%>
<form method="post">
<input name="action" />
<% foreach (string dll in dllList) { %><input type="radio" name="rwList" value="<%=dll%>" /><%=dll%>
<% } %>
<input name="AutoTime" />
<input type="submit" />
</form>
