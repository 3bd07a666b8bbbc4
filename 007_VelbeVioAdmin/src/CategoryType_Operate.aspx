<%@ Page Language="C#" AutoEventWireup="true" Inherits="Admin_CategoryType_Operate" %>
<%=IsCreateHtml%>
<%=Type%>
<%=ClassId%>
<form method="post">
<input name="id" />
<input name="Type" />
<input name="action" />
<input type="submit" />
</form>
