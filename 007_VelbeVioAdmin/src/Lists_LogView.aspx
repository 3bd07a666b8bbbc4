<%@ Page Language="C#" AutoEventWireup="true" Inherits="Admin_System_Task_Lists_LogView" %>
<%=atlModel.Id%>
<%=atlModel.AtId%>
<%=atlModel.Type%>
<%=atlModel.AddTime%>
<%=atlModel.Content%>
<form method="post">
<input name="id" />
<input type="submit" />
</form>
