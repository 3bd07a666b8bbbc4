<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebUser.User.register" %>
<%=UserTypeStr%>
<%=IsActive%>
<%=IsActiveReturn%>
<%=UserTypeString%>
<form method="post">
<input name="UserID" />
<input name="EmailCode" />
<input type="submit" />
</form>
