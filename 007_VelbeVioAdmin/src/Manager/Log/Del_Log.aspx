<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Manager.Log.Del_Log" %>
<%=action%>
<%=del%>
<%=timecontent%>
<form method="post">
<input name="action" />
<input name="Type" />
<input name="AutoTime" />
<input name="delday" />
<input type="submit" />
</form>
