<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebUser.User.MyPassWord" %>
<form method="post" action="Ajax/Load.aspx">
<input type="hidden" name="action" value="modipass" />
<input type="password" name="tbOldPassword" />
<input type="password" name="tbPassword" />
<input type="submit" />
</form>
