<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.ArtiInfo.Add" %>
<%=action%>
<%=FieldType%>
<%=Type%>
<%=ClassID%>
<form method="post">
<input name="action" />
<input name="FieldType" />
<input name="Type" />
<input name="ClassID" />
<input name="View" />
<input name="Title" />
<input name="Url" />
<input type="submit" />
</form>
