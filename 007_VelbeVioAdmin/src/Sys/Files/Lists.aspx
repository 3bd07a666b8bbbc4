<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Sys.Files.Lists" %>
<%=page%>
<%=action%>
<%=UploadUrl%>
<%=UploadWebUrl%>
<%=picCutUrl%>
<%=FileUrl%>
<%=AutoTaskPlay%>
<%=Web.UI.Admin.Arti_Pic.View(FileUrl)%>
<form method="post">
<input name="action" />
<input name="FileUrl" />
<input name="page" />
<input type="submit" />
</form>
