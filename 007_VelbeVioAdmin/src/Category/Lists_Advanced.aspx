<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Category.Lists_Advanced" %>
<%=CateFieldStr%>
<%=FieldStr%>
<%=TableName%>
<%=Type%>
<form method="post">
<input name="ModelID" />
<input name="Type" />
<input type="submit" />
</form>
