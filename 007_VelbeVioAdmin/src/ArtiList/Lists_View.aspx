<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.ArtiList.Lists_View" %>
<%=Type%>
<%=modelID%>
<%=action%>
<%=id%>
<form method="post">
<input name="modelID" />
<input name="Type" />
<input name="action" />
<input name="id" />
<input type="submit" />
</form>
