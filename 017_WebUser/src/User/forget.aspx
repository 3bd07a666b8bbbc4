<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebUser.User.forget" %>
<form method="post">
<input name="UserID" />
<input name="PassCode" />
<input type="submit" />
</form>
<%=isgo%>
<form method="post" action="Ajax/Load.aspx">
<input type="hidden" name="action" value="<%=(PassCode.Length > 0 ? "forgetpass" : "forget")%>" />
<input type="hidden" name="UserID" value="<%=UserID%>" />
<input type="hidden" name="passcode" value="<%=PassCode%>" />
<input name="username" />
<input name="verifycode" /><img src="CheckCode.aspx" alt="" />
<input type="password" name="userpass" />
<input type="submit" />
</form>
