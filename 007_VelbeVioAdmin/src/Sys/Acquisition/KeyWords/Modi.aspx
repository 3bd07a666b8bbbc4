<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Sys.Acquisition.KeyWords.Modi" %>
<%=OldTitle%>
<%=NewTitle%>
<%=OrderID%>
<form method="post">
<input name="action" />
<input name="ID" />
<input name="OldTitle" value="<%: OldTitle %>" />
<input name="NewTitle" value="<%: NewTitle %>" />
<input name="OrderID" value="<%: OrderID %>" />
<input type="submit" />
</form>
