<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Sys.WebFile.Modi_Reduction" %>
<%=action%>
<form method="post">
<input name="action" value="one" />
<input name="WebFile" />
<input type="submit" />
</form>
<form method="post">
<input name="action" value="two" />
<input type="submit" />
</form>
<form method="post" action="Modi_Reduction.aspx?action=three">
<%=str%>
<input type="submit" />
</form>
