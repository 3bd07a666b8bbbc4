<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebUser.Admin.User.Three.Lists" %>
<form method="post">
<input name="action" />
<input type="submit" />
</form>
