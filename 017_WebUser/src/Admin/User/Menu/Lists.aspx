<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebUser.Admin.User.Menu.Lists" %>
<ul>
<% foreach (string d in new string[] { "0", "1", "2" }) foreach (WebLogin.Model.UserMenu m in new WebLogin.DAL.UserMenu().ReadList(d)) { %>
<li id="menu_<%=m.id%>" data-depth="<%=m.depth%>" data-parent="<%=m.parentID%>"><%=m.title%> <%=m.url%></li>
<% } %>
</ul>
