<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.ArtiInfo.Modi" %>
<%=action%>
<%=id%>
<%=FieldType%>
<%=Type%>
<%=ClassID%>
<%=Title%>
<%=Url%>
<form method="post">
<input name="action" />
<input name="FieldType" />
<input name="View" />
<input name="Type" />
<input name="ClassID" />
<input name="id" />
<input name="MType" />
<input name="MClassID" />
<input name="Title" />
<input name="Url" />
<input type="submit" />
</form>
