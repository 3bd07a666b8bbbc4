<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Sys.WebFile.Modi" %>
<%=action%>
<%=del%>
<%=timecontent%>
<form method="post">
<input name="action" />
<%=DirList%>
<input name="AutoTime" />
<input name="delday" />
<input type="submit" />
</form>
