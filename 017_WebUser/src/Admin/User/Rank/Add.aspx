<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebUser.Admin.User.Rank.Add" %>
<%=action%>
<form method="post">
<input name="action" />
<input name="rankname" />
<input name="rankpic" />
<% foreach (WebLogin.Model.UserMenu m in new WebLogin.DAL.UserMenu().ReadList("2")) { %>
<input type="checkbox" name="menuid" value="<%=m.id%>" />&nbsp;<%=m.title%>
<% } %>
<input type="submit" />
</form>
