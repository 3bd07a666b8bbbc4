<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Category.Add_Fast" %>
<%=ParentId%>
<%=modelID%>
<%=CateType%>
<form method="post">
<input name="parentid" />
<input name="action" />
<input name="CateType" />
<input name="modelID" />
<input name="CategoryName" />
<input name="SchemeClassID" />
<input type="submit" />
</form>
