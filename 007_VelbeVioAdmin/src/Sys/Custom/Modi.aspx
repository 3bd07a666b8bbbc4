<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Sys.Custom.Modi" %>
<%=action%>
<%=Title%>
<%=UserRoleID%>
<form method="post">
<input type="hidden" name="id" value="<%: Base.Fun.Fetch.getpost("id") %>" />
<input type="hidden" name="action" value="save" />
<input name="Title" value="<%: Title %>" />
<select name="UserRoleID"><option value="0"></option><%=Rolestr%></select>
<input type="submit" />
</form>
