<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.WebIIS.Lists" %>
<%=page%>
<%=action%>
<%=webname%>
<%=domainname%>
<%=path%>
<%=new Web.UI.Admin.WebIIS.DoMain().ViewList(webname, domainname, path)%>
<form method="post" onsubmit="var f=this;['webname'].forEach(function(n){f[n].value=encodeURIComponent(f[n].value);});">
<input name="action" />
<input name="webname" />
<input name="domainname" />
<input name="path" />
<input name="page" />
<input type="submit" />
</form>
