<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebUser.Admin.User.Modi" %>
<%=UserName%>
<%=UserEmail%>
<%=ID%>
<form method="post">
<input name="ID" value="<%: ID %>" />
<input type="hidden" name="action" value="save" />
<input name="PassWord" />
<input type="submit" />
</form>
