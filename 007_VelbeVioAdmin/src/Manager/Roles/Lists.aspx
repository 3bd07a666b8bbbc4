<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Manager.Roles.Lists" %>
<%=page%>
<%=action%>
<%=RoleName%>
<%=new Web.UI.Admin.Manager.Roles().ViewList(RoleName)%>
<form method="post" onsubmit="var f=this;['RoleName'].forEach(function(n){f[n].value=encodeURIComponent(f[n].value);});">
<input name="page" />
<input name="action" />
<input name="RoleName" />
<input type="submit" />
</form>
