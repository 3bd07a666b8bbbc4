<%@ Page Language="C#" AutoEventWireup="true" Inherits="Admin_System_Task_Del" %>
<form method="post">
<input name="id" />
<input type="submit" />
</form>
