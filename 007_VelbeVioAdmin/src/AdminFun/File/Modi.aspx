<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.AdminFun.File.Modi" %>
<%=FileContent%>
<form method="post" onsubmit="var f=this;['FileContent'].forEach(function(n){f[n].value=encodeURIComponent(f[n].value);});">
<input type="hidden" name="action" value="save" />
<textarea name="FileContent">
<%=FileContent%></textarea>
<input type="submit" />
</form>
