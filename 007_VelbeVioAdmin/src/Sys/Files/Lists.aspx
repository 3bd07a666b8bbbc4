<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Sys.Files.Lists" %>
<%=page%>
<%=action%>
<%=UploadUrl%>
<%=UploadWebUrl%>
<%=picCutUrl%>
<%=FileUrl%>
<%=AutoTaskPlay%>
<%=Web.UI.Admin.Arti_Pic.View(FileUrl)%>
<form method="post" onsubmit="var f=this;['FileUrl'].forEach(function(n){f[n].value=encodeURIComponent(f[n].value);});">
<input name="action" />
<input name="FileUrl" />
<input name="page" />
<input type="submit" />
</form>
