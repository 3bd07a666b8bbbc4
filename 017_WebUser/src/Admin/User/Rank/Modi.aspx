<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebUser.Admin.User.Rank.Modi" %>
<form method="post">
<input type="hidden" name="action" value="save" />
<input name="id" value="<%=id%>" />
<input name="rankname" value="<%: urModel.rankName %>" />
<input name="rankpic" value="<%: urModel.rankPic %>" />
<% foreach (WebLogin.Model.UserMenu m in new WebLogin.DAL.UserMenu().ReadList("2")) { %>
<input type="checkbox" name="menuid" value="<%=m.id%>"<%=(new WebLogin.DAL.RankJurisdiction().ReadList(id).Exists(rj => rj.menuID == m.id) ? " checked=\"checked\"" : "")%> />&nbsp;<%=m.title%>
<% } %>
<input type="submit" />
</form>
