<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebUser.Admin.User.Lists" %>
<%=page%>
<%=action%>
<%=username%>
<%=useremail%>
<%=status%>
<%=new WebLogin.DAL.User().View(15, username, useremail, status)%>
<form method="post" onsubmit="var f=this;['username','useremail'].forEach(function(n){f[n].value=encodeURIComponent(f[n].value);});">
<input name="action" />
<input name="username" />
<input name="useremail" />
<input name="status" />
<input name="page" />
<input type="submit" />
</form>
