<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebUser.User.Login" %>
<form method="post">
<input name="refurl" />
<input type="submit" />
</form>
