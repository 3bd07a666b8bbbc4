<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Manager.Users.Lists" %>
<%=page%>
<%=action%>
<%=UserName%>
<%=new Web.UI.Admin.Manager.Users().ViewList(UserName)%>
<form method="post" onsubmit="var f=this;['UserName'].forEach(function(n){f[n].value=encodeURIComponent(f[n].value);});">
<input name="page" />
<input name="action" />
<input name="UserName" />
<input type="submit" />
</form>
