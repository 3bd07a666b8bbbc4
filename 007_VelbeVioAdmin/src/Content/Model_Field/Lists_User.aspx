<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Content.Model_Field.Lists_User" %>
<%=modelID%>
<%=FieldID%>
<form method="post">
<input name="action" />
<input name="modelID" />
<input name="ID" />
<input type="submit" />
</form>
