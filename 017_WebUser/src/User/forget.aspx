<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebUser.User.forget" %>
<form method="post">
<input name="UserID" />
<input name="PassCode" />
<input type="submit" />
</form>
