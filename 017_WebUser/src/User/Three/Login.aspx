<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebUser.User.Three.Login" %>
<form method="post">
<input name="action" />
<input name="reurl" />
<input type="submit" />
</form>
