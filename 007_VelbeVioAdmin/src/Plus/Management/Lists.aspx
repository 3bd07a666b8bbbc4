<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Plus.Management.Lists" %>
<%=action%>
<%=IsType%>
<%=page%>
<%=Title%>
<%=new Web.UI.Admin.Plus.Management().View(Title, IsType)%>
<form method="post" onsubmit="var f=this;['Title'].forEach(function(n){f[n].value=encodeURIComponent(f[n].value);});">
<input name="action" />
<input name="IsType" />
<input name="page" />
<input name="Title" />
<input type="submit" />
</form>
