<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Content.Model_Field.Lists" %>
<%=page%>
<%=action%>
<%=modelID%>
<%=modelName%>
<%=OrderID%>
<%=Sql%>
<%=IsOpen%>
<%=SortIsView%>
<%=new Web.UI.Admin.Content.Model_Field().ShowPageLists(modelID)%>
<form method="post">
<input name="modelID" />
<input name="action" />
<input name="OrderID" />
<input name="page" />
<input type="submit" />
</form>
