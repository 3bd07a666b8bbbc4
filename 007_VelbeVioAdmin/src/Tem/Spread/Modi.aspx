<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Tem.Spread.Modi" %>
<%=action%>
<%=id%>
<%=CssName%>
<%=CssContent%>
<%=bid%>
<%=listid%>
<%=styleid%>
<%=mdbid%>
<form method="post">
<input name="id" value="<%: id %>" />
<input name="action" />
<input name="MoId" />
<input name="CssName" value="<%: CssName %>" />
<input name="CssContent" value="<%: CssContent %>" />
<input type="submit" />
</form>
