<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Sys.Acquisition.Content.Lists" %>
<%=IsExist%>
<%=action%>
<%=AcqID%>
<form method="post">
<input name="action" />
<input name="AcqID" />
<input type="submit" />
</form>
