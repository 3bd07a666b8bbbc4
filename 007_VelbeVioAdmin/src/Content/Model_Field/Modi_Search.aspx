<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Content.Model_Field.Modi_Search" %>
<%=str%>
<%=strn%>
<form method="post">
<input name="modelID" />
<input name="action" />
<input name="ObjSelect" />
<input type="submit" />
</form>
