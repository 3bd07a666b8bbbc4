<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebUser.User.register" %>
<%=IsActive%>
<%=IsActiveReturn%>
<form method="post">
<input name="UserID" />
<input name="EmailCode" />
<input type="submit" />
</form>
<form method="post" action="Ajax/Load.aspx">
<input type="hidden" name="action" value="reg" />
<input name="UserName" />
<input name="Name" />
<input type="password" name="Password" />
<input name="Email" />
<%=UserTypeStr%>
<input name="ValidateCode" /><img src="CheckCode.aspx" alt="" />
<input type="submit" />
</form>
