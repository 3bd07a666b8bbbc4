<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebUser.Admin.User.LoadUserModel" %>
<form method="post">
<input name="ModelID" />
<input type="submit" />
</form>
