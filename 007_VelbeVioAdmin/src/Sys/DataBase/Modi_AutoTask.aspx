<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Sys.DataBase.Modi_AutoTask" %>
<%=action%>
<%=del%>
<%=timecontent%>
<%=baktype%>
<form method="post">
<input type="hidden" name="action" value="save" />
<input type="hidden" name="MdbLink" value="VelbeVio" />
<%=MdbLink%>
<input name="AutoTime" value="<%: timecontent %>" />
<input name="delday" value="<%: del %>" />
<input name="baktype" value="<%: baktype %>" />
<input type="submit" />
</form>
