<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Sys.Custom.Item.Add" %>
<%=ParentName%>
<form method="post">
<input name="ParentID" />
<input name="GroupID" />
<input name="action" />
<input name="Title" />
<input name="OrderID" />
<input type="submit" />
</form>
