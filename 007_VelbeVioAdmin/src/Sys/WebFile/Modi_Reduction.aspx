<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Sys.WebFile.Modi_Reduction" %>
<%=action%>
<form method="post">
<input name="action" />
<input name="WebFile" />
<input name="MdbName" />
<input type="submit" />
</form>
