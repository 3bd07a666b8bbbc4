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
<input name="FieldType" value="<%: FieldType %>" />
<input name="View" />
<input name="Type" value="<%: Type %>" />
<input name="ClassID" value="<%: ClassID %>" />
<input name="id" value="<%: id %>" />
<input name="MType" />
<input name="MClassID" />
<input name="Title" value="<%: Title %>" />
<input name="Url" value="<%: Url %>" />
<input type="submit" />
</form>
