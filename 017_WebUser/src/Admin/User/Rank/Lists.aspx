<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebUser.Admin.User.Rank.Lists" %>
<form method="post">
<input name="action" />
<input type="submit" />
</form>
