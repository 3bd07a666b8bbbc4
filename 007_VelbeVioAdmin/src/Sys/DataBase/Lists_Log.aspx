<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Sys.DataBase.Lists_Log" %>
<%=page%>
<%=action%>
<%=MdbName%>
<form method="post">
<input name="MdbName" />
<input name="page" />
<input name="action" />
<input type="submit" />
</form>
