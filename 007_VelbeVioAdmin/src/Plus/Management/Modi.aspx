<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Plus.Management.Modi" %>
<%=FileContent%>
<%=Path%>
<%=Dir%>
<form method="post">
<input name="Path" value="<%: Path %>" />
<input name="Dir" value="<%: Dir %>" />
<input name="action" />
<input name="FileContent" value="<%: FileContent %>" />
<input type="submit" />
</form>
