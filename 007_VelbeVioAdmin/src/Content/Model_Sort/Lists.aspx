<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Content.Model_Sort.Lists" %>
<%=action%>
<%=modelID%>
<%=modelName%>
<%=new Web.UI.Admin.Content.Model_Sort().View(modelID)%>
<form method="post">
<input name="modelID" />
<input name="action" />
<input type="submit" />
</form>
