<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Sys.Custom.Item.Lists" %>
<%=action%>
<%=page%>
<%=GroupID%>
<%=ParentID%>
<%=ItemID%>
<%=SelectID%>
<form method="post">
<input name="GroupID" />
<input name="ParentID" />
<input name="SelectID" />
<input name="action" />
<input name="page" />
<input type="submit" />
</form>
