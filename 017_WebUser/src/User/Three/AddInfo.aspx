<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebUser.User.Three.AddInfo" %>
<%=IsActive%>
<%=IsActiveReturn%>
<form method="post" action="../Ajax/Load.aspx">
<input type="hidden" name="action" value="threereg" />
<%=UserTypeStr%>
<%=System.Text.RegularExpressions.Regex.Replace(UserTypeString, "</?form[^>]*>|<input type=\"hidden\" name=\"(action|modelID|id)\"[^>]*>", "")%>
<input type="submit" />
</form>
