<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebUser.Admin.User.Three.Lists" %>
<%=new WebLogin.DAL.ThreeLogin().View(15)%>
<form method="post">
<input name="action" />
<input type="submit" />
</form>
