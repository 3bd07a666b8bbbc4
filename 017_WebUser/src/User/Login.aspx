<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebUser.User.Login" %>
<%=threeLogin%>
<form method="post" action="Ajax/Load.aspx">
<input type="hidden" name="action" value="login" />
<input type="hidden" name="refurl" value="<%=refurl%>" />
<input name="username" />
<input type="password" name="password" />
<input name="verifycode" /><img src="CheckCode.aspx" alt="<%=IsOpenLoginCode%>" />
<input type="submit" />
</form>
