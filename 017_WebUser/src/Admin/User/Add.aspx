<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebUser.Admin.User.Add" %>
<%=UserTypeStr%>
<%=UserTypeString%>
<form method="post">
<input name="action" />
<input name="UserName" />
<input name="Name" />
<input name="PassWord" />
<input name="UserEmail" />
<input name="UserType" />
<input name="UserSex" />
<input type="submit" />
</form>
