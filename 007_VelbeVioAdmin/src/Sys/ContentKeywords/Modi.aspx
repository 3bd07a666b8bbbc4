<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Sys.ContentKeywords.Modi" %>
<%=Id%>
<%=Title%>
<%=ReplaceCount%>
<%=Type%>
<%=Url%>
<%=Target%>
<%=IsSys%>
<form method="post">
<input type="hidden" name="action" value="save" />
<input type="hidden" name="id" value="<%: Id %>" />
<input name="Title" value="<%: Title %>" />
<input name="ReplaceCount" value="<%: ReplaceCount %>" />
<input name="Type" value="<%: Type %>" />
<input name="Url" value="<%: Url %>" />
<input name="Target" value="<%: Target %>" />
<input type="submit" />
</form>
