<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Plus.Management.Modi" %>
<%=FileContent%>
<%=Path%>
<%=Dir%>
<form method="post">
<input name="Path" />
<input name="Dir" />
<input name="action" />
<input name="FileContent" />
<input type="submit" />
</form>
