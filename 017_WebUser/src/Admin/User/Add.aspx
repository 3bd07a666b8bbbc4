<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebUser.Admin.User.Add" %>
<form method="post">
<input name="action" />
<input name="UserName" />
<input name="Name" />
<input name="PassWord" />
<input name="UserEmail" />
<%=UserTypeStr%>
<input name="UserSex" />
<input type="submit" />
</form>
