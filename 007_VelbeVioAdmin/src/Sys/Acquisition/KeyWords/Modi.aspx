<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Sys.Acquisition.KeyWords.Modi" %>
<%=OldTitle%>
<%=NewTitle%>
<%=OrderID%>
<form method="post">
<input type="hidden" name="action" value="save" />
<input type="hidden" name="ID" value="<%: Base.Fun.Fetch.getpost("ID") %>" />
<input name="OldTitle" value="<%: OldTitle %>" />
<input name="NewTitle" value="<%: NewTitle %>" />
<input name="OrderID" value="<%: OrderID %>" />
<input type="submit" />
</form>
