<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Sys.Acquisition.Lists" %>
<%=action%>
<%=page%>
<%=acqID%>
<form method="post">
<input name="action" />
<input name="page" />
<input name="acqID" />
<input type="submit" />
</form>
