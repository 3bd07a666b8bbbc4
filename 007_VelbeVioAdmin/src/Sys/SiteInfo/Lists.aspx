<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Sys.SiteInfo.Lists" %>
<%=action%>
<%=keyName%>
<form method="post">
<input name="action" />
<input name="keyname" />
<input type="submit" />
</form>
