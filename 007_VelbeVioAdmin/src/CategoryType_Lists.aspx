<%@ Page Language="C#" AutoEventWireup="true" Inherits="Admin_CategoryType_Lists" %>
<%=action%>
<%=pageIndex%>
<%=Web.UI.Admin.CategoryType.View(pageIndex)%>
<form method="post">
<input name="action" />
<input name="pageIndex" />
<input type="submit" />
</form>
