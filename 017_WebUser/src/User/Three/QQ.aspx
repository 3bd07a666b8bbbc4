<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebUser.User.Three.QQ" %>
<form method="post">
<input name="code" />
<input name="state" />
<input type="submit" />
</form>
