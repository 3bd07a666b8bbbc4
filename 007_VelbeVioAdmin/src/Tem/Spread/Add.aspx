<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Tem.Spread.Add" %>
<%=action%>
<%=id%>
<form method="post">
<input name="action" />
<input name="waction" />
<input name="id" />
<input name="CssParent" />
<input name="Type" />
<input name="CssName" />
<input name="CssContent" />
<input type="submit" />
</form>
