<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebUser.User.MyInfo" %>
<form method="post" action="Ajax/Load.aspx">
<input type="hidden" name="action" value="modiinfo" />
<%=uModel.UserName%>
<input name="tbDisplayName" value="<%: uModel.Name %>" />
<input name="tbEmail" value="<%: uModel.UserEmail %>" /> <%=EmailStr%>
<input name="ddlSex" value="<%: uModel.UserSex %>" />
<%=UserTypeString%>
<input type="submit" />
</form>
