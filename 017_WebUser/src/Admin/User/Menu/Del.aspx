<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebUser.Admin.User.Menu.Del" %>
<form method="post">
<input name="ID" />
<input type="submit" />
</form>
