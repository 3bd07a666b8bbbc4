<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.ArtiList.Lists_AuditWorkFlow" %>
<%=Type%>
<%=modelID%>
<%=ID%>
<form method="post">
<input name="Type" />
<input name="modelID" />
<input name="ID" />
<input name="action" />
<input name="Step" />
<input name="NoContent" />
<input name="ok" />
<input type="submit" />
</form>
