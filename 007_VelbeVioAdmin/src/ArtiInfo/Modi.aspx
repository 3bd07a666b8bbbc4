<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.ArtiInfo.Modi" %>
<%=action%>
<%=id%>
<%=FieldType%>
<%=Type%>
<%=ClassID%>
<%=Title%>
<%=Url%>
<form method="post">
<input type="hidden" name="action" value="save" />
<input name="FieldType" value="<%: FieldType %>" />
<input name="View" value="<%: Base.Fun.Fetch.getpost("View") %>" />
<input name="Type" value="<%: Type %>" />
<input name="ClassID" value="<%: ClassID %>" />
<input name="id" value="<%: id %>" />
<input name="MType" value="<%: Type %>" />
<input name="MClassID" value="<%: ClassID %>" />
<input name="Title" value="<%: Title %>" />
<input name="Url" value="<%: Url %>" />
<input type="submit" />
</form>
