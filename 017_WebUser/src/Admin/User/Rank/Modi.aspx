<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebUser.Admin.User.Rank.Modi" %>
<form method="post">
<input name="action" />
<input name="id" />
<input name="rankname" />
<input name="rankpic" />
<input type="submit" />
</form>
