<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Sys.DataBase.Modi_Restore" %>
<%=action%>
<%=mdbname%>
<form method="post">
<input name="action" />
<input name="mdbname" value="<%: mdbname %>" />
<input name="FileName" />
<input name="type" />
<input type="submit" />
</form>
