<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Sys.WebFile.Modi" %>
<%=action%>
<%=del%>
<%=timecontent%>
<form method="post">
<input type="hidden" name="action" value="save" />
<%=DirList%>
<input name="AutoTime" value="<%: timecontent %>" />
<input name="delday" value="<%: del %>" />
<input type="submit" />
</form>
