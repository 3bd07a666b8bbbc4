<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebUser.Admin.User.Rank.Lists" %>
<%=new WebLogin.DAL.UserRank().View(15)%>
<form method="post">
<input name="action" />
<input type="submit" />
</form>
