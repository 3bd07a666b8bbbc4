<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebUser.User.logout" %>
<form method="post">
<input name="surl" />
<input type="submit" />
</form>
