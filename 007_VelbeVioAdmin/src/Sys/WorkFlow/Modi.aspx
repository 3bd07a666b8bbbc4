<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Sys.WorkFlow.Modi" %>
<%=id%>
<%=Title%>
<%=Content%>
<%=AuditLevel%>
<%=AuditType%>
<%=IsOpen%>
<form method="post">
<input name="id" value="<%: id %>" />
<input name="action" />
<input name="Title" value="<%: Title %>" />
<input name="Content" value="<%: Content %>" />
<input name="AuditLevel" value="<%: AuditLevel %>" />
<input name="AuditType" value="<%: AuditType %>" />
<input name="IsOpen" value="<%: IsOpen %>" />
<input name="RoleID_0_" />
<input name="UsersID_0_" />
<input name="RoleID_1" />
<input name="UsersID_1" />
<input type="submit" />
</form>
