<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebUser.Admin.User.Modi_Info" %>
<%=UserTypeString%>
<form method="post">
<input name="ID" />
<input name="action" />
<input name="UserName" />
<input name="Name" />
<input name="PassWord" />
<input name="UserEmail" />
<input name="UserSex" />
<input type="submit" />
</form>
