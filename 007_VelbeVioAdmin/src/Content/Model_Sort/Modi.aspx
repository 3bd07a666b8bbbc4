<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Content.Model_Sort.Modi" %>
<%=FieldList%>
<%=FieldList2%>
<%=ID%>
<%=action%>
<%=name%>
<%=Field1%>
<%=Field2%>
<form method="post">
<input name="id" />
<input name="action" />
<input name="Name" />
<input name="Field1" />
<input name="Field2" />
<input name="Order_" />
<input type="submit" />
</form>
