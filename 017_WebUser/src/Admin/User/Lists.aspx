<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebUser.Admin.User.Lists" %>
<%=page%>
<%=action%>
<%=username%>
<%=useremail%>
<%=status%>
<%=new WebLogin.DAL.User().View(15, username, useremail, status)%>
<form method="post">
<input name="action" />
<input name="username" />
<input name="useremail" />
<input name="status" />
<input name="page" />
<input type="submit" />
</form>
