<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.WebIIS.FtpLog.Lists" %>
<%=page%>
<%=action%>
<%=FileUrl%>
<%=Web.UI.Admin.WebIIS.FtpLog.View(FileUrl)%>
<form method="post">
<input name="action" />
<input name="FileUrl" />
<input name="page" />
<input type="submit" />
</form>
