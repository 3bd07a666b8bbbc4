<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebUser.User.MyInfo" %>
<form method="post" action="Ajax/Load.aspx">
<input type="hidden" name="action" value="modiinfo" />
<%=uModel.UserName%>
<input name="tbDisplayName" value="<%: uModel.Name %>" />
<input name="tbEmail" value="<%: uModel.UserEmail %>" /> <%=EmailStr%>
<input name="ddlSex" value="<%: uModel.UserSex %>" />
<%=System.Text.RegularExpressions.Regex.Replace(UserTypeString, "</?form[^>]*>|<input type=\"hidden\" name=\"(action|modelID|id)\"[^>]*>", "")%>
<input type="submit" />
</form>
