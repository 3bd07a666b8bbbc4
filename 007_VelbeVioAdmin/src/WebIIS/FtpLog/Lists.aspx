<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.WebIIS.FtpLog.Lists" %>
<%=page%>
<%=action%>
<%=FileUrl%>
<%=Web.UI.Admin.WebIIS.FtpLog.View(FileUrl)%>
<form method="post" onsubmit="var f=this;['FileUrl'].forEach(function(n){f[n].value=encodeURIComponent(f[n].value);});">
<input name="action" />
<input name="FileUrl" />
<input name="page" />
<input type="submit" />
</form>
