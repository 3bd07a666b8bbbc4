<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebUser.Admin.User.Operate" %>
<form method="post">
<input name="ID" />
<input type="submit" />
</form>
