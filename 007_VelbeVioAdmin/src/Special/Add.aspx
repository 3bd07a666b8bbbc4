<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Special.Add" %>
<%=ParentId%>
<%=modelID%>
<form method="post">
<input name="parentid" />
<input type="submit" />
</form>
