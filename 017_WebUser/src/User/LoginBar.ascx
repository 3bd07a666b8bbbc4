<%@ Control Language="C#" AutoEventWireup="true" Inherits="WebUser.User.LoginBar" %>
<form method="post">
<input name="isurl" />
<input name="viewdiv" />
<input type="submit" />
</form>
