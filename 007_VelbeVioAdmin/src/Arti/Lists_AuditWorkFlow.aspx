<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Arti.Lists_AuditWorkFlow" %>
<%=Type%>
<%=ClassID%>
<%=ID%>
<form method="post">
<input name="Type" />
<input name="ClassID" />
<input name="ID" />
<input name="action" />
<input name="Step" />
<input name="NoContent" />
<input name="ok" />
<input type="submit" />
</form>
