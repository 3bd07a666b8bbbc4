<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Plus.Management.Modi" %>
<%=FileContent%>
<%=Path%>
<%=Dir%>
<form method="post">
<input type="hidden" name="Path" value="<%: Path %>" />
<input type="hidden" name="Dir" value="<%: Dir %>" />
<input type="hidden" name="action" value="save" />
<textarea name="FileContent"><%: FileContent %></textarea>
<input type="submit" />
</form>
