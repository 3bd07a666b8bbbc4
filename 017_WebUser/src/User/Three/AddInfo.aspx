<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebUser.User.Three.AddInfo" %>
<%=IsActive%>
<%=IsActiveReturn%>
<form method="post" action="../Ajax/Load.aspx">
<input type="hidden" name="action" value="threereg" />
<%=UserTypeStr%>
<input type="submit" />
</form>
