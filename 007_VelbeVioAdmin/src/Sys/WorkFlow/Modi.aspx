<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Sys.WorkFlow.Modi" %>
<%=id%>
<%=Title%>
<%=Content%>
<%=AuditLevel%>
<%=AuditType%>
<%=IsOpen%>
<form method="post">
<input name="id" />
<input name="action" />
<input name="Title" />
<input name="Content" />
<input name="AuditLevel" />
<input name="AuditType" />
<input name="IsOpen" />
<input name="RoleID_0_" />
<input name="UsersID_0_" />
<input name="RoleID_1" />
<input name="UsersID_1" />
<input type="submit" />
</form>
