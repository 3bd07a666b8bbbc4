<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Arti.Modi_AddUser" %>
<%=ID%>
<form method="post">
<input type="hidden" name="action" value="save" />
<input type="hidden" name="Type" value="<%: Base.Fun.Fetch.getpost("Type") %>" />
<input type="hidden" name="ClassID" value="<%: Base.Fun.Fetch.getpost("ClassID") %>" />
<input type="hidden" name="ID" value="<%: ID %>" />
<input name="AddUserId" />
<input type="submit" />
</form>
