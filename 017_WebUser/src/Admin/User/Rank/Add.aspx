<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebUser.Admin.User.Rank.Add" %>
<%=action%>
<form method="post">
<input name="action" />
<input name="rankname" />
<input name="rankpic" />
<input type="submit" />
</form>
