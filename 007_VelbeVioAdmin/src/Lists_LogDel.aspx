<%@ Page Language="C#" AutoEventWireup="true" Inherits="Admin_System_Task_Lists_LogDel" %>
<form method="post">
<input name="id" />
<input type="submit" />
</form>
