<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebUser.Admin.User.Modi_Info" %>
<form method="post">
<input name="ID" value="<%: uModel.UserID %>" />
<input type="hidden" name="action" value="save" />
<input name="UserName" value="<%: uModel.UserName %>" />
<input name="Name" value="<%: uModel.Name %>" />
<input name="PassWord" />
<input name="UserEmail" value="<%: uModel.UserEmail %>" />
<input name="UserSex" value="<%: uModel.UserSex %>" />
<%=UserTypeString%>
<input type="submit" />
</form>
