<%@ Page Language="C#" AutoEventWireup="true" Inherits="Admin_System_Task_Modi" %>
<form method="post">
<input type="hidden" name="id" value="<%: atModel.ID %>" />
<input type="hidden" name="action" value="save" />
<input name="AutoTime" value="<%: atModel.AutoTime %>" />
<input type="submit" />
</form>
