<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Arti.Modi_AddUser" %>
<%=ID%>
<form method="post">
<input name="action" />
<input name="Type" />
<input name="ClassID" />
<input name="ID" value="<%: ID %>" />
<input name="AddUserId" />
<input type="submit" />
</form>
