<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Content.Model_Sort.Add" %>
<%=FieldList%>
<%=FieldList2%>
<%=action%>
<%=modelID%>
<form method="post">
<input name="action" />
<input name="Name" />
<input name="Field1" />
<input name="Field2" />
<input name="Order_" />
<input type="submit" />
</form>
