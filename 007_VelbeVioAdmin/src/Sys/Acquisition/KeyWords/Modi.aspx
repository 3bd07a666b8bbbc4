<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Sys.Acquisition.KeyWords.Modi" %>
<%=OldTitle%>
<%=NewTitle%>
<%=OrderID%>
<form method="post">
<input name="action" />
<input name="ID" />
<input name="OldTitle" />
<input name="NewTitle" />
<input name="OrderID" />
<input type="submit" />
</form>
