<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Sys.Task.Lists" %>
<%=page%>
<%=action%>
<%=ClassName%>
<%=isAutoTask%>
<%=Web.UI.Admin.System.AutoTask.View(int.Parse(page))%>
<form method="post" onsubmit="var f=this;['ClassName'].forEach(function(n){f[n].value=encodeURIComponent(f[n].value);});">
<input name="action" />
<input name="ClassName" />
<input name="page" />
<input type="submit" />
</form>
