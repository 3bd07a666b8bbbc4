<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebUser.Admin.User.Rank.Del" %>
<form method="post">
<input name="id" />
<input type="submit" />
</form>
