<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Manager.Log.Del_Log" %>
<%=action%>
<%=del%>
<%=timecontent%>
<form method="post">
<input type="hidden" name="action" value="save" />
<input type="hidden" name="Type" value="<%: Base.Fun.Fetch.getpost("Type") %>" />
<input name="AutoTime" value="<%: timecontent %>" />
<input name="delday" value="<%: del %>" />
<input type="submit" />
</form>
