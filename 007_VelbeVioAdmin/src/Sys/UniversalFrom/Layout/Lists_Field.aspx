<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Sys.UniversalFrom.Layout.Lists_Field" %>
<%=modelID%>
<form method="post" onsubmit="var f=this;['content'].forEach(function(n){f[n].value=encodeURIComponent(f[n].value);});">
<input name="modelID" />
<input name="action" />
<input name="layoutId" />
<input name="content" />
<input name="width" />
<input type="submit" />
</form>
