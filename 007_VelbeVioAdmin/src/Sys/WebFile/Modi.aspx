<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Sys.WebFile.Modi" %>
<%=action%>
<%=DirList%>
<%=del%>
<%=timecontent%>
<form method="post">
<input name="action" />
<input name="DirList" />
<input name="AutoTime" />
<input name="delday" />
<input type="submit" />
</form>
