<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Sys.DataBase.Modi_AutoTask" %>
<%=action%>
<%=del%>
<%=timecontent%>
<%=baktype%>
<form method="post">
<input name="action" />
<%=MdbLink%>
<input name="AutoTime" />
<input name="delday" />
<input name="baktype" />
<input type="submit" />
</form>
