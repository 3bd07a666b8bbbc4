<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebUser.Admin.User.Three.Modi" %>
<form method="post">
<input name="action" />
<input name="id" />
<input name="title" />
<input name="openid" />
<input name="openkey" />
<input type="submit" />
</form>
