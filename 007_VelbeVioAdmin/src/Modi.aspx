<%@ Page Language="C#" AutoEventWireup="true" Inherits="Admin_System_Task_Modi" %>
<form method="post">
<input name="id" />
<input name="action" />
<input name="AutoTime" />
<input type="submit" />
</form>
