<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Tem.List.Modiy_Html" %>
<%=action%>
<%=htmlcontent%>
<%=id%>
<form method="post" onsubmit="var f=this;['htmlcontent'].forEach(function(n){f[n].value=encodeURIComponent(f[n].value);});">
<input type="hidden" name="action" value="save" />
<input name="id" value="<%: id %>" />
<textarea name="htmlcontent">
<%=htmlcontent%></textarea>
<input type="submit" />
</form>
