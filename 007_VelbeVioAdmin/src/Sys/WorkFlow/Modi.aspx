<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Sys.WorkFlow.Modi" %>
<%=id%>
<%=Title%>
<%=Content%>
<%=AuditLevel%>
<%=AuditType%>
<%=IsOpen%>
<form method="post">
<input type="hidden" name="id" value="<%: id %>" />
<input type="hidden" name="action" value="save" />
<input name="Title" value="<%: Title %>" />
<input name="Content" value="<%: Content %>" />
<input name="AuditLevel" value="<%: AuditLevel %>" />
<input name="AuditType" value="<%: AuditType %>" />
<input name="IsOpen" value="<%: IsOpen %>" />
<%=StepUsers%>
<input type="submit" />
</form>
