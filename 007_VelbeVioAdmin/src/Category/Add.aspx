<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Category.Add" %>
<%=ParentId%>
<%=modelID%>
<%=CateType%>
<form method="post">
<input name="parentid" />
<input name="CateType" />
<input type="submit" />
</form>
