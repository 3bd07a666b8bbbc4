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
<input type="hidden" name="id" value="<%: id %>" />
<input type="hidden" name="action" value="save" />
<input type="hidden" name="MoId" value="<%: styleid %>" />
<%=Yhtml%>
<input type="submit" />
</form>
