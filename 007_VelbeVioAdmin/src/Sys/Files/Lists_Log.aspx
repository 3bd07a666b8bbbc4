<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Sys.Files.Lists_Log" %>
<%=id%>
<%=Web.UI.Admin.Arti_Pic.ViewLog(id)%>
<form method="post">
<input name="id" />
<input type="submit" />
</form>
